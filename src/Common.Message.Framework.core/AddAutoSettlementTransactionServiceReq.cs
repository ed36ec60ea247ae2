/*
 * Data-contract request naming a merchant and a transaction by long ids, plus a commission amount
 * for auto-settlement. The amount is a decimal, not a long.
 */
using Framework.Definitions;
using System.Runtime.Serialization;

namespace Common.Message.Framework.core
{
    [DataContract]
    public class AddAutoSettlementTransactionServiceReq : RequestBase
    {
        [DataMember]
        public long MerchantRefId { get; set; }

        [DataMember]
        public long TransactionId { get; set; }

        [DataMember]
        public decimal MomoPayCommissionAmount { get; set; }
    }
}
