/*
 * Request and response pair on the transform bases. The request carries a BankId and a
 * SystemPrefrence value, and the response returns a list of DashBoardValues under data-contract
 * serialization.
 */
using Common.DbPropertyLayer;
using Framework.Definitions;
using Common.Message.DasboardMessages.Dashboard;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.DasboardMessages
{
    using Framework = global::Framework;
	#region FetchActiveTerminals

	[DataContract]
	public class FetchActiveTerminalsRes : Framework.Definitions.Transform.TransformResponseBase
	{
		[DataMember]
		public List<DashBoardValues> Result { get; set; }
	}

    [DataContract]
    public class FetchActiveTerminalsReq : Framework.Definitions.Transform.TransformRequestBase
    {
        [DataMember]
        public long BankId { get; set; }

        [DataMember]
        public SystemPrefrence RequestPref { get; set; }
    }
	#endregion
}
