/*
 * Request contract shared by several transaction operations. It carries QR payment inputs (two QR
 * flags, Validity, the convenience fees), refund inputs (TxnId, SystemReference, RefNumber,
 * RefundReason), card fields and 3-D Secure fields. It also holds caller context (ClientId,
 * CurrentUserId, session ids, RequestIp) and listing or export flags. No member sets
 * EmitDefaultValue = false, so each declared property is written on serialization, including nulls
 * and zeros.
 */
using Common.Message.IntegrationMessages;
using System.Runtime.Serialization;


namespace Common.Message.CubeMessages
{
    [DataContract]
    public class ExecuteUPGTransactionReq : ExternalUPGRequestBase
    {
        /// <summary>
        /// AmountTrxn and Amount are separate decimals; nothing in this class derives one from the
        /// other.
        /// </summary>
        [DataMember]
        public decimal AmountTrxn { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public int Currency { get; set; }
        [DataMember]
        public string MerchantReference { get; set; }
        [DataMember]
        public string CardAcceptorTerminalID { get; set; }
        [DataMember]
        public string CardAcceptorIDcode { get; set; }
        [DataMember]
        public bool TahweelQR { get; set; }
        [DataMember]
        public bool mVisaQR { get; set; }
        [DataMember]
        public string MerchantId { get; set; }
        [DataMember]
        public string TerminalId { get; set; }
        [DataMember]
        public string DateTimeLocalTrxn { get; set; }
        [DataMember]
        public string Validity { get; set; }
        [DataMember]
        public string ConsumerMobileNumber { get; set; }
        [DataMember]
        public string LoyaltyNumber { get; set; }
        [DataMember]
        public string CustomerLabel { get; set; }
        [DataMember]
        public string PurposeOfTransaction { get; set; }
        [DataMember]
        public string BillNumber { get; set; }
        [DataMember]
        public bool Tip { get; set; }
        /// <summary>
        /// Both fees are decimals that default to 0 when absent, so after deserialization a missing
        /// fee cannot be told apart from an explicit 0.
        /// </summary>
        [DataMember]
        public decimal ConvenienceFeeFixed { get; set; }
        [DataMember]
        public decimal ConvenienceFeePercentage { get; set; }

        [DataMember]
        public string SecureHash { get; set; }
        /// <summary>
        /// TxnId and TransactionId are separate long members with no link between them in this
        /// class.
        /// </summary>
        [DataMember]
        public long TxnId { get; set; }
        [DataMember]
        public int SystemReference { get; set; }
        [DataMember]
        public string RefNumber { get; set; }
        [DataMember]
        public string RefundReason { get; set; }
        [DataMember]
        public string PAN { get; set; }
        [DataMember]
        public string DateExpiration { get; set; }
        [DataMember]
        public string CVV2 { get; set; }
        [DataMember]
        public string NetworkReference { get; set; }
        [DataMember]
        public string CardHolderName { get; set; }
        [DataMember]
        public long ClientId { get; set; }

        /// <summary>
        /// Latitude and Longitude are strings, so no numeric format or range is enforced here.
        /// </summary>
        [DataMember]
        public bool IsMobileSDK { get; set; }
        [DataMember]
        public string Latitude { get; set; }
        [DataMember]
        public string Longitude { get; set; }

        [DataMember]
        public string SessionId { get; set; }
        [DataMember]
        public string AuditLogSessionId { get; set; }

        [DataMember]
        public string RequestIp { get; set; }

        /// <summary>
        /// Nullable, so an omitted parent id stays null rather than becoming 0. The same holds for
        /// CurrentUserId, CurrentUserBankId and MaxNumberOfPayment.
        /// </summary>
        [DataMember]
        public long? PipelineParentId { get; set; }

        [DataMember]
        public int? CurrentUserId { get; set; }
        [DataMember]
        public long? CurrentUserBankId { get; set; }
        [DataMember]
        public bool IsForExport { get; set; }

        [DataMember]
        public bool IsForPDFExport { get; set; }

        [DataMember]
        public long TransactionId { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string UserPassword { get; set; }

        /// <summary>
        /// ExpiryDate exists alongside DateExpiration; the class keeps both and does not map one to
        /// the other.
        /// </summary>
        [DataMember]
        public string ExpiryDate { get; set; }

        /// <summary>
        /// Defaults to false when the key is absent from the payload.
        /// </summary>
        [DataMember]
        public bool HasToken { get; set; }

        [DataMember]
        public string ThreeDSTxnGuid { get; set; }
        [DataMember]
        public bool IsCheck3DS { get; set; }
        [DataMember]
        public string ThreeDSTxnId { get; set; }
        [DataMember]
        public string ThreeDSResponseData { get; set; }
        [DataMember]
        public int? MaxNumberOfPayment { get; set; }
        [DataMember]
        public string MobileNumber { get; set; }
        [DataMember]
        public bool IsWebRequest { get; set; }
        [DataMember]
        public string ISOQR { get; set; }

    }
}
