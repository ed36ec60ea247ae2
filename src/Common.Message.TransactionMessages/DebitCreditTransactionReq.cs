/*
 * Describes one debit or credit: bank, amount, currency code, optional action, reason, merchant
 * and terminal.
 */
using System.Runtime.Serialization;
using Framework.Definitions.Transform;
using SOLRANEX.Utilities;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class DebitCreditTransactionReq : TransformRequestBase
    {
        [DataMember]
        public long BankId { get; set; }

        [DataMember]
        public decimal AmountTxn { get; set; }

        [DataMember]
        public short CurrencyCode { get; set; }

        [DataMember]
        public TransactionAction? TransactionAction { get; set; }

        [DataMember]
        public string Reason { get; set; }

        /// <summary>
        /// This is an int, whereas FetchMerchantBalanceReq uses long for MerchantRefId, so ids
        /// beyond int range can't pass through this message.
        /// </summary>
        [DataMember]
        public int MerchantRefId { get; set; }

        [DataMember]
        public int TerminalNodeId { get; set; }
    }
}
