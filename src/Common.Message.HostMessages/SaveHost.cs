/*
 * Holds two message pairs. SaveHost sends a Host with its HostBINs list and gets back an int
 * HostId. SearchHost returns a list of SearchHost rows with a TotalCount that is set separately
 * from the list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Common.DbPropertyLayer;

namespace Common.Message.HostMessages
{
    using Framework = global::Framework;
    #region SaveHost

    [DataContract]
    public class SaveHostReq : Framework.Definitions.Transform.TransformRequestBase
    {
        [DataMember]
        public Host Host { get; set; }

        [DataMember]
        public List<HostBINs> HostBINs { get; set; }
    }

    [DataContract]
    public class SaveHostRes : Framework.Definitions.Transform.TransformResponseBase
    {
        [DataMember]
        public int HostId { get; set; }

    }
    #endregion

	#region Search
	[DataContract]
	public class SearchHostRes : Framework.Definitions.Transform.TransformResponseBase
	{
		[DataMember]
        public List<SearchHost> Hosts { get; set; }

		[DataMember]
		public int TotalCount { get; set; }
	}

	/// <summary>
	/// Built on SearchRequestBase rather than the transform base, and carries no data-contract
	/// attributes. Both filters are nullable, so either can be left unset.
	/// </summary>
	public class SearchHostReq : SearchRequestBase
	{
		public Int64? BankId { get; set; }

		public Boolean? IsGetway { get; set; }
	}
	#endregion

}
