/*
 * Data-contract refund request naming merchant and terminal, with the refund amount and
 * transaction details.
 */
using Framework.Definitions;
using System.Runtime.Serialization;

namespace Common.Message.MoMoPayManagement
{
    [DataContract]
    public class CubeRefundReq : RequestBase
    {
        [DataMember]
        public long MerchantId { get; set; }
        [DataMember]
        public long TerminalId { get; set; }
        /// <summary>
        /// Amount is a decimal, while TransactionAmount below is a long; the two are separate
        /// fields.
        /// </summary>
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public long TransactionAmount { get; set; }
        /// <summary>
        /// The transaction id and master transaction id are both nullable, so either may be
        /// missing.
        /// </summary>
        [DataMember]
        public long? TransactionId { get; set; }

        [DataMember]
        public long? MasterTransactionId { get; set; }

        [DataMember]
        public long? TransactionDeliveryAmount { get; set; }

        /// <summary>
        /// A plain bool that defaults to false when it is not sent.
        /// </summary>
        [DataMember]
        public bool IsMaster { get; set; }

        [DataMember]
        public long? TransactionLogisticFees { get; set; }


    }
}
