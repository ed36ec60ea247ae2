/*
 * Request and response pair on the transform bases. The request carries a BankId as a long, and
 * the response returns a HostId as an int.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Framework.Definitions;

namespace Common.Message.HostMessages
{
    using Framework = global::Framework;
    #region GetNewHostId

    [DataContract]
    public class GetNewHostIdReq : Framework.Definitions.Transform.TransformRequestBase
    {
        [DataMember]
        public long BankId { get; set; }
    }

    [DataContract]
    public class GetNewHostIdRes : Framework.Definitions.Transform.TransformResponseBase
    {
        [DataMember]
        public int HostId { get; set; }

    }
    #endregion
}
