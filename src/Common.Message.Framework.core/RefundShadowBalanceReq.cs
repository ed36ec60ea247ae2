/*
 * Request data contract naming a transaction id, a decimal refund amount and an integer method id.
 */
using System.Runtime.Serialization;
using Framework.Definitions;

namespace Common.Message.Framework.core
{
    [DataContract]
    public class RefundShadowBalanceReq : RequestBase
    {

        [DataMember]
        public long TxnId { get; set; }

        [DataMember]
        public decimal RefundTrxnAmount { get; set; }

        [DataMember]
        public int MethodId { get; set; }

    }
}
