/*
 * Shared bases for external integration messages. ExternalRequestBase is empty, and
 * ExternalResponseBase adds only RoutingResult; NotifyPaymentReq and NotifyPaymentRes build on
 * them for payment notifications. ExternalUPGRequestBase and ExternalUPGResponseBase stand apart
 * from those two bases and override ToString to serialize the whole object with Json.NET. The UPG
 * response base is one flat record covering payment outcome, QR and receiver details, pipeline
 * approval state, errors, export links and 3-D Secure data.
 */
namespace Common.Message.IntegrationMessages {

    using Common.Constants;
    using Newtonsoft.Json;
    using SOLRANEX.Utilities;
    using System;
    using System.Collections.Generic;
    using global::Framework.Definitions;
    using Common.Message.IntegrationMessages.ThreeDSServer;

    public class ExternalUPGRequestBase
    {
        public string ServiceURl { get; set; }

        /// <summary>
        ///  convert to json object
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Serializes the runtime type, so properties of derived requests appear alongside
            // ServiceURl, and nothing is removed from the output.
            return JsonConvert.SerializeObject(this);
        }
    }

    public class ExternalUPGResponseBase
    {
        /// <summary>
        ///  CACHED, SUCCESS, FAILED
        /// </summary>
        public RoutingResult RoutingResult { get; set; }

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

        public string GatewayType { get; set; }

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

        /// <summary>
        /// AmountTrxn is an int while Amount is a string, so moving between the two forms of the
        /// amount needs a conversion.
        /// </summary>
        public int AmountTrxn { get; set; }

        public string SystemTxnId { get; set; }

        public bool IsReachedMaxNumOfPayment { get; set; }

        public bool IsAlreadyPaid { get; set; }

        public bool IsCancelled { get; set; }

        public bool InActiveMerchantOrTerminal { get; set; }

        public string AuthCode { get; set; }

        public string RefNumber { get; set; }

        public string ReceiptNumber { get; set; }

        public string ReceiverAccountNumber { get; set; }

        public string ReceiverName { get; set; }

        public string ReceiverScheme { get; set; }

        public bool IsEnableRefund { get; set; }

        /// <summary>
        ///  errors from fspipeline service
        /// </summary>
        public List<string> Errors { get; set; }

        // error ticket from error ticket service for logging
        public string ErrorTicket { get; set; }

        /// <summary>
        /// PipelineId, IsSubmittedForApproval and IsLockForPipelineApproval report
        /// approval-pipeline state alongside the payment fields.
        /// </summary>
        public long? PipelineId { get; set; }

        public bool IsSubmittedForApproval { get; set; }

        public bool IsLockForPipelineApproval { get; set; }

        public string ExportFileUrl { get; set; }

        public string TransactionNo { get; set; }

        public string MWMessage { get; set; }

        public string MWActionCode { get; set; }

        /// <summary>
        /// ToString writes ThreeDSTrxn as a nested JSON object, while the 3-D Secure id and URLs
        /// below sit at the top level.
        /// </summary>
        public ThreeDSTrxn ThreeDSTrxn { get; set; }

        public string ThreeDSTxnId { get; set; }
        public string ResponseURL { get; set; }
        public string ThreeDSUrl { get; set; }
        public string ReturnURL { get; set; }
        public bool ChallengeRequired { get; set; }


        /// <summary>
        ///  convert to json object
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // With Json.NET's default settings, unset strings, Errors and ThreeDSTrxn are written
            // as null rather than omitted, and a filled Errors list becomes a JSON array.
            return JsonConvert.SerializeObject(this);
        }
    }

    /// <summary>
    /// Success here is a bool, while ExternalUPGResponseBase.Success is a string.
    /// </summary>
    public class NotifyPaymentRes : ExternalResponseBase
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }

    public class ExternalRequestBase
    {
    }

    /// <summary>
    /// Every response deriving from this type, including the YellowBird, notification and MiGS
    /// replies, shares RoutingResult.
    /// </summary>
    public class ExternalResponseBase
    {
        /// <summary>
        /// SUCCESS, CACHED, FAILED
        /// </summary>
        public RoutingResult RoutingResult { get; set; }
    }

    public class NotifyPaymentReq : ExternalRequestBase
    {
        public string MerchantId { get; set; }
        public string TerminalId { get; set; }
        public string DateTimeLocalTrxn { get; set; }
        public string AuthorizationDateTime { get; set; }
        public string SecureHash { get; set; }
        /// <summary>
        /// TxnType and MomoRefundStatus are enums, which Json.NET writes as numbers unless a string
        /// converter is configured. The other fields are strings or a nullable int, so amounts, tip
        /// and fees arrive as text.
        /// </summary>
        public TransactionTypeLookup TxnType { get; set; }
        public string Message { get; set; }
        public string PaidThrough { get; set; }
        public string SystemReference { get; set; }
        public string NetworkReference { get; set; }
        public string MerchantReference { get; set; }
        public string Amount { get; set; }
        public string Tip { get; set; }
        public string Currency { get; set; }
        public string PayerAccount { get; set; }
        public string PayerName { get; set; }
        public string ActionCode { get; set; }
        public int? SID { get; set; }
        public string Token { get; set; }
        public string Email { get; set; }
        public string Status { get; set; }
        public string CustomerMobile { get; set; }
        public string MessageCustomer { get; set; }
        public string MerchantCustomerId { get; set; }
        public string CurrencyTwo { get; set; }
        public string CurrencyTwoValue { get; set; }
        public string AdditionalFees { get; set; }
        public string OriginalTxnId { get; set; }
        public string SubMerchantId { get; set; }
        public string SubTerminalId { get; set; }
        public string ReferenceId { get; set; }

        public MOMOPayConstants.MomoRefundStatus MomoRefundStatus { get; set; }
    }

}
