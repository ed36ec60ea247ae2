/*
 * Request and reply for checking a merchant's limits on a transaction. The request sends
 * transaction, fee and tip amounts as separate decimals, a merchant id, an optional terminal id, a
 * limit type, a local date-time string, a secure hash and service, method and reference
 * identifiers. The reply reports several checks as nullable booleans, so each can be true, false
 * or unset. It also carries a Success value, a middleware code and message, and a numeric limit
 * status.
 */
using Framework.Definitions;
using Framework.Definitions.Cube;
using System;
using System.Runtime.Serialization;

namespace Common.Message.PWMSMessages
{
    [DataContract]
    public class CheckMerchantLimitReq : CubeRequestBase
    {
        [DataMember]
        public decimal MerchantId { get; set; }

        /// <summary>
        /// Nullable, so a request can name only the merchant and leave the terminal unset.
        /// </summary>
        [DataMember]
        public Int64? TerminalId { get; set; }

        [DataMember]
        public decimal AmountTrxn { get; set; }

        [DataMember]
        public decimal FeeAmount { get; set; }

        [DataMember]
        public decimal TipAmount { get; set; }

        [DataMember]
        public int MerchantLimitType { get; set; }

        [DataMember]
        public string DateTimeLocalTrxn { get; set; }

        [DataMember]
        public string SecureHash { get; set; }

        [DataMember]
        public string ServiceCode { get; set; }

        [DataMember]
        public int MethodId { get; set; }

        [DataMember]
        public string RefNumber { get; set; }

        [DataMember]
        public bool SameAmount { get; set; }
    }

    [DataContract]
    public class CheckMerchantLimitRes : CubeResponseBase
    {
        /// <summary>
        /// Null means no verdict, which is not the same as false, so readers must handle all three
        /// states.
        /// </summary>
        [DataMember]
        public bool? IsValidTransactionLimit { get; set; }

        [DataMember]
        public bool IsSVAAcc { get; set; }

        [DataMember]
        public bool IsCheckBalanceBACC { get; set; }

        [DataMember]
        public bool? IsOrderValid { get; set; }

        [DataMember]
        public bool? IsValidMerchantBalanceLimit { get; set; }

        [DataMember]
        public SuccessEnum Success { get; set; }

        [DataMember]
        public string MWMessage { get; set; }

        [DataMember]
        public string MWActionCode { get; set; }

        [DataMember]
        public int TransactionLimitStatus { get; set; }

        [DataMember]
        public bool? IsValidTransaction { get; set; }

        /// <summary>
        /// A plain string here, while WalletTrxnRes uses a StringBuilder for the member with the
        /// same name.
        /// </summary>
        [DataMember]
        public string MessageToBeLogged { get; set; }
    }
}
