/*
 * Request and response pair on the transform bases. The request carries three host keys,
 * HostRefId, HostId and HostName, and the response returns one Host together with a HostBINs list.
 * Nothing here says which key is used or whether the three must agree.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Common.DbPropertyLayer;
using Framework.Definitions;

namespace Common.Message.HostMessages
{
    using Framework = global::Framework;
    #region FetchHost

    [DataContract]
    public class FetchHostReq :Framework.Definitions.Transform.TransformRequestBase
    {
        [DataMember]
        public int HostRefId { get; set; }

        [DataMember]
        public Int32 HostId { get; set; }

        [DataMember]
        public String HostName { get; set; }
    }

    [DataContract]
    public class FetchHostRes : Framework.Definitions.Transform.TransformResponseBase
    {
        [DataMember]
        public Host Host { get; set; }

        [DataMember]
        public List<HostBINs> HostBINsList { get; set; }
    }
    #endregion

}
