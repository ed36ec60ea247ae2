/*
 * Data-contract request naming a bank and a SystemPrefrence for the inactive-terminal table. Only
 * members marked [DataMember] are serialized.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.DasboardMessages
{
    [DataContract]
    public class FetchInactiveTerminalTableReq : TransformRequestBase
    {
        [DataMember]
        public SystemPrefrence RequestPref { get; set; }

        [DataMember]
        public long BankId { get; set; }
}
}
