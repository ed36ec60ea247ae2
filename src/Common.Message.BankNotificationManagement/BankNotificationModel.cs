/*
 * Plain property bag of strings plus one DateTime, with no serialization attributes or behavior,
 * so serializers and mappers see it only by its public property names.
 */
using System;

namespace Common.Message.BankNotificationManagement
{
    public class BankNotificationModel
    {
        public string MerchantName { get; set; }

        public string MerchantId { get; set; }

        public string TerminalId { get; set; }

        public string Action { get; set; }

        public string TransactionAmount { get; set; }

        public string HostRefId { get; set; }

        public string MerchantRefId { get; set; }

        public string TerminalNodeId { get; set; }

        public string ExternalReceiptNo { get; set; }

        public string TransactionId { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string MaskCard { get; set; }

        /// <summary>
        /// A non-nullable DateTime, so an unset instance holds DateTime.MinValue rather than null.
        /// </summary>
        public DateTime TransactionDateTime { get; set; }

        public string CardHolderName { get; set; }

        public string PayLinkUrl { get; set; }

        public string SupportTicketMessage { get; set; }

        public string PayerName { get; set; }

        public string MerchantMessage { get; set; }

        public string GeneratedOtp { get; set; }
    }
}
