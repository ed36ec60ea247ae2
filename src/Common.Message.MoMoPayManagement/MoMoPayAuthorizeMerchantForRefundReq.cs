/*
 * Data-contract request to authorize a merchant for a refund. It passes whole Merchant and
 * Terminal entities with the bank, the transaction and its amount, master-transaction details, a
 * base URL and optional delivery and logistic amounts.
 */
using Common.DbPropertyLayer;
using Framework.Definitions;
using System.Runtime.Serialization;

namespace Common.Message.MoMoPayManagement
{
    [DataContract]
    public class MoMoPayAuthorizeMerchantForRefundReq : RequestBase
    {
        /// <summary>
        /// Full entities rather than ids, so the whole object graph is serialized with the request.
        /// </summary>
        [DataMember]
        public Merchant Merchant { get; set; }

        [DataMember]
        public Terminal Terminal { get; set; }

        [DataMember]
        public long BankId { get; set; }

        [DataMember]
        public long TransactionId { get; set; }

        [DataMember]
        public long TransactionAmount { get; set; }

        /// <summary>
        /// IsMomo and IsMaster are plain bools and default to false when unset.
        /// </summary>
        [DataMember]
        public bool IsMomo { get; set; }

        [DataMember]
        public long? MasterTransactionId { get; set; }

        [DataMember]
        public bool IsMaster { get; set; }

        [DataMember]
        public long? TransactionDeliveryAmount { get; set; }

        [DataMember]
        public string BaseURL { get; set; }

        [DataMember]
        public long? TransactionLogisticFees { get; set; }
    }
}
