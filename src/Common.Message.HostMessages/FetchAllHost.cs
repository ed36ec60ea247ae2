/*
 * Request and response pair on the transform bases. The request carries a BankId and two boolean
 * flags. The response has two separate lists, Hosts of Host and HostsMigsMpgs of BankHostVM, and
 * either stays null if not set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Framework.Definitions;
using Common.DbPropertyLayer;

namespace Common.Message.HostMessages
{
    using Framework = global::Framework;
    #region FetchAllHost

    [DataContract]
    public class FetchAllHostReq : Framework.Definitions.Transform.TransformRequestBase
    {
        [DataMember]
        public long BankId { get; set; }

        [DataMember]
        public bool IsGetway { get; set; }

        [DataMember]
        public bool IsMIGSMPGS { get; set; }
    }

    [DataContract]
    public class FetchAllHostRes : Framework.Definitions.Transform.TransformResponseBase
    {
        [DataMember]
        public List<Host> Hosts {get; set;}

        [DataMember]
        public List<BankHostVM> HostsMigsMpgs { get; set; }
    }
    #endregion

}
