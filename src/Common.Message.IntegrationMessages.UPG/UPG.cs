/*
 * Flat request and response shapes for the UPG gateway calls. UPGReq gathers every input any call
 * might need: amounts, merchant and terminal ids, QR flags, raw card data, 3-D Secure data,
 * session and audit details, and export flags. Its ToString gives compact JSON with card data and
 * the password left out. UPGRes derives from ExternalUPGResponseBase and declares again each of
 * the base's payment fields with the same name and type, so those members hide the base ones.
 */
namespace Common.Message.IntegrationMessages.UPG {
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;

    /// <summary>
    /// Common shared and used in message used C2B and B2C
    /// </summary>
    public class UPGReq : ExternalRequestBase
    {
        // Required information
        public decimal Amount { get; set; }
        /// <summary>
        /// AmountTrxn is a decimal here, while UPGRes and ExternalUPGResponseBase declare
        /// AmountTrxn as an int, so a fractional value needs an explicit conversion to move from
        /// request to response.
        /// </summary>
        public decimal AmountTrxn { get; set; }
        public int Currency { get; set; }

        /// <summary>
        /// OrderId
        /// </summary>
        public string MerchantReference { get; set; }

        public bool TahweelQR { get; set; }
        public bool mVisaQR { get; set; }
        public string MerchantId { get; set; }
        public string TerminalId { get; set; }
        public string DateTimeLocalTrxn { get; set; }
        public string Validity { get; set; }
        public string ConsumerMobileNumber { get; set; }
        public string LoyaltyNumber { get; set; }
        public string CustomerLabel { get; set; }
        public string PurposeOfTransaction { get; set; }
        public string BillNumber { get; set; }

        public bool Tip { get; set; }
        public decimal ConvenienceFeeFixed { get; set; }
        public decimal ConvenienceFeePercentage { get; set; }
        public string SecureHash { get; set; }
        public string ThreeDSResponseData { get; set; }
        public string ThreeDSTxnId { get; set; }
        /// <summary>
        /// TransactionId 
        /// </summary>
        public long TxnId { get; set; }
        public int SystemReference { get; set; }
        public string RefNumber { get; set; }
        public string RefundReason { get; set; }

        /// <summary>
        /// PAN, DateExpiration and CVV2 carry raw card data, and ToString drops each of them,
        /// matching the names without regard to case.
        /// </summary>
        public string PAN { get; set; }
        public string DateExpiration { get; set; }
        public string CVV2 { get; set; }
        public string NetworkReference { get; set; }
        public string CardHolderName { get; set; }

        public long ClientId { get;  set; }
        public bool IsMobileSDK { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string SessionId { get; set; }
        public string AuditLogSessionId { get; set; }
        public string RequestIp { get; set; }

        public long? PipelineParentId { get; set; }
        public int? CurrentUserId { get; set; }
        public long? CurrentUserBankId { get; set; }

        public bool IsForExport { get; set; }
        public bool IsForPDFExport { get; set; }

        // uri param
        public long TransactionId { get; set; }
        /// <summary>
        /// UserName travels in the request text, but UserPassword is one of the names ToString
        /// removes.
        /// </summary>
        public string UserName { get; set; }
        public string UserPassword { get; set; }
        /// <summary>
        /// ToString removes ExpiryDate just as it removes DateExpiration, so an expiry held in
        /// either field stays out of the output.
        /// </summary>
        public string ExpiryDate { get; set; }
        public bool HasToken { get; set; }
        public bool IsServiceRefund { get; set; }
        public bool IsWebRequest { get; set; }
        public string CurrencyCodeTrxn { get; set; }
        public string ThreeDSTxnGuid { get; set; }
        public string Email { get; set; }
        public string OrderId { get; set; }
        /// <summary>
        /// Serializes the object's properties into a JObject, including the properties declared
        /// below this method, then removes the card and password entries and writes the JSON on one
        /// line. For example, a request with Amount and PAN set comes out with Amount present and
        /// no PAN key.
        /// </summary>
        public override string ToString()
        {
            var json = JObject.FromObject(this);
            foreach (var name in new[] { "PAN", "DateExpiration", "ExpiryDate", "CVV2", "UserPassword" })
            {
                // GetValue returns the value token, and its Parent is the JProperty, so removing
                // the parent drops the key and the value together. A name with no entry yields
                // null, and the ?. chain skips it.
                json.GetValue(name, StringComparison.OrdinalIgnoreCase)?.Parent?.Remove();
            }
            return json.ToString(Formatting.None);
        }

        public bool? NotifyOrderPayment { get; set; }
        public bool? IsNotify { get; set; }
        public int? MaxNumberOfPayment { get; set; }
        public string MobileNumber { get; set; }

        public string ISOQR { get; set; }
        public string PayerMessage { get; set; }
        public string PayeeNote { get; set; }
    }

    public class UPGRequestBase
    {

    }

    /// <summary>
    /// Each property below has the same name and type as one in ExternalUPGResponseBase and hides
    /// it rather than overriding it. A value set through a UPGRes reference is not seen when the
    /// same object is read as ExternalUPGResponseBase, and the reverse also holds. Fields that only
    /// the base declares, such as RoutingResult, Errors and the 3-D Secure data, are reached
    /// through the base.
    /// </summary>
    public class UPGRes : ExternalUPGResponseBase
    {
        public string Message { get; set; }

        public string TxnDate { get; set; }

        public string Success { get; set; }

        public string ISOQR { get; set; }

        public string MName { get; set; }

        public int SystemReference { get; set; }

        public bool IsTahweelQR { get; set; }

        public bool IsmVisaQR { get; set; }

        public string Validity { get; set; }

        public string MerchantReference { get; set; }

        public string ReceiverCountryId { get; set; }

        public string ResCode { get; set; }

        public string TxnId { get; set; }

        public string MerchantId { get; set; }

        public string TerminalId { get; set; }

        public string AuthorizationDateTime { get; set; }

        public string SecureHash { get; set; }

        public string DateTimeLocalTrxn { get; set; }

        public string ActionCode { get; set; }

        public string TxnType { get; set; }

        public string PaidThrough { get; set; }

        public string NetworkReference { get; set; }

        public string Scheme { get; set; }

        public string Amount { get; set; }

        public string Currency { get; set; }

        public string PayerAccount { get; set; }

        public string PayerName { get; set; }

        public bool IsPaid { get; set; }

        public bool IsTahweelPaid { get; set; }

        public bool IsMVisaPaid { get; set; }

        public string ExternalTxnId { get; set; }

        public long CubeTxnId { get; set; }

        public string Reference { get; set; }

        public string Payer { get; set; }

        public DateTime? Date { get; set; }

        public int AmountTrxn { get; set; }

        public string SystemTxnId { get; set; }

        public bool IsReachedMaxNumOfPayment { get; set; }
        public bool IsAlreadyPaid { get; set; }

        public bool IsCancelled { get; set; }

        public bool InActiveMerchantOrTerminal { get; set; }
    }

}
