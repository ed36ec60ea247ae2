/*
 * Shadow balance request data contract with the merchant ref id, transaction amounts, action,
 * method, type and terminal, plus flags for checking balance with withdrawal and for excluding the
 * balance limit.
 */
using System.Runtime.Serialization;
using Framework.Definitions;

namespace Common.Message.Framework.core
{
    [DataContract]
    public class ShadowBalanceReq : RequestBase
    {
        [DataMember]
        public int MerchantRefId { get; set; }

        [DataMember]
        public decimal TrxnAmount { get; set; }

        [DataMember]
        public decimal? TrxnNetAmount { get; set; }

        [DataMember]
        public int TrxnAction { get; set; }

        [DataMember]
        public int MethodId { get; set; }

        [DataMember]
        public long? TrxnId { get; set; }

        [DataMember]
        public int TransactionType { get; set; }

        [DataMember]
        public string TerminalId { get; set; }

        [DataMember]
        public bool CheckBalanceWithWithdrawal { get; set; }

        [DataMember]
        public bool ExcludeBalanceLimit { get; set; }

        /// <summary>
        /// Nullable, so a missing original amount stays distinct from zero on the wire.
        /// </summary>
        [DataMember]
        public decimal? OriginalTrxnAmount { get; set; }

        [DataMember]
        public int? CurrencyId { get; set; }

        /// <summary>
        /// DecimalPlace and BankId carry no [DataMember], so the data contract serializer skips
        /// them, and a deserialized copy keeps their defaults.
        /// </summary>
        public int DecimalPlace { get; set; }
        public long? BankId { get; set; }
    }
}
