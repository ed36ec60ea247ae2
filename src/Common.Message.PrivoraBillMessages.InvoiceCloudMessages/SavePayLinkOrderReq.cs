/*
 * Carries what is needed to create a pay-link order: merchant and node, payer and reference,
 * amount and currency, a validity window, payment and notification settings, a callback, and the
 * SMS and email sender identities. The dates are strings, so their format is left to the sender.
 */
using Framework.Definitions.PrivoraBill;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages.InvoiceCloudMessages
{
    [DataContract]
    public class SavePayLinkOrderReq : PrivoraBillRequestBase
    {
        [DataMember]
        public int NodeId { get; set; }

        [DataMember]
        public decimal MerchantId { get; set; }

        [DataMember]
        public string PayerName { get; set; }

        [DataMember]
        public string BillerRefNumber { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public int Currency { get; set; }
        [DataMember]
        public string InsertionDateTime { get; set; }
        [DataMember]
        public string ExpiryDateTime { get; set; }
        [DataMember]
        public int PaymentMethod { get; set; }
        [DataMember]
        public int NotificationMethod { get; set; }
        [DataMember]
        public string NotificationValue { get; set; }
        [DataMember]
        public string CallBackUrl { get; set; }
        /// <summary>
        /// Every member is a plain DataMember, so an unset MaxNumberOfPayment goes out as 0 rather
        /// than being omitted.
        /// </summary>
        [DataMember]
        public int MaxNumberOfPayment { get; set; }
        [DataMember]
        public string SMSSenderName { get; set; }
        [DataMember]
        public string EmailSenderAddress { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string Description { get; set; }

    }
}
