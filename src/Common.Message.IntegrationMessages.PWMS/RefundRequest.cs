/*
 * Refund confirmation contract: the request carries source, MID, TID, original and converted
 * decimal amounts, receiver number, reason and refund options; the reply returns transaction ids,
 * a date and receiver details.
 */
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.PWMS
{
    public class ConfirmRefundTransferReq : PWMSIntegrationRequestBase
    {
        public string From { get; set; }
        public string MID { get; set; }
        public string TID { get; set; }
        public decimal Amount { get; set; }
        public string TahweelTxnId { get; set; }
        public string VerificationCode { get; set; }
        public decimal ConvertedAmount { get; set; }
        public string RecieverNumber { get; set; }
        public string RefundReason { get; set; }
        public bool EnableMultiRefundPerBank { get; set; }
        public int RefundSource { get; set; }
        /// <summary>
        /// RefundSource is a plain int while this is a nullable int, so an absent creator stays
        /// null rather than 0.
        /// </summary>
        public int? RefundUserCreatorId { get; set; }
    }
    public class ConfirmRefundTransferRes : PWMSIntegrationResponseBase
    {
        [DataMember]
        public int PwmsTxnId { get; set; }
        [DataMember]
        public string ExternalTxnId { get; set; }
        /// <summary>
        /// A string, so no date format is enforced by this type.
        /// </summary>
        [DataMember]
        public string TxnDate { get; set; }
        [DataMember]
        public string ReceiverAccountNumber { get; set; }
        [DataMember]
        public string ReceiverName { get; set; }
        [DataMember]
        public string ReceiverScheme { get; set; }
    }
}
