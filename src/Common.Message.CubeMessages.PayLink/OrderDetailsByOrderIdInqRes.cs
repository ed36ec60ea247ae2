/*
 * Full order view layered on PayLinkResponseBase. It covers identifiers, merchant and payer
 * details, amount and currency, payment and notification settings, status flags, terms, a download
 * file, dates and installment bins. Coded values such as Currency, PaymentMethod,
 * NotificationMethod and OrderStatus arrive as plain ints, and every date is a string.
 * Interpreting them is left to the code that reads this message.
 */
using Framework.Definitions.Cube;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.Constants;

namespace Common.Message.CubeMessages.PayLink
{
    public class OrderDetailsByOrderIdInqRes : PayLinkResponseBase
    {
        [DataMember]
        public long Id { get; set; }
        [DataMember]
        public string TerminalId { get; set; }
        [DataMember]
        public string MerchantId { get; set; }
        [DataMember]
        public string MerchantName { get; set; }
        [DataMember]
        public string MerchantAddress { get; set; }
        [DataMember]
        public string PayerName { get; set; }
        [DataMember]
        public string BillerRefNumber { get; set; }
        /// <summary>
        /// Amount is a decimal here, while PushOrderStatusRes and PayByCashReq carry AmountTrxn as
        /// a long.
        /// </summary>
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public int Currency { get; set; }
        [DataMember]
        public int PaymentMethod { get; set; }
        [DataMember]
        public int NotificationMethod { get; set; }
        [DataMember]
        public string NotificationValue { get; set; }
        /// <summary>
        /// IsPaid and the other bool flags in this class read as false when absent from the
        /// payload.
        /// </summary>
        [DataMember]
        public bool IsPaid { get; set; }
        [DataMember]
        public string CallBackURL { get; set; }
        [DataMember]
        public string TerminalPublicKey { get; set; }
        [DataMember]
        public int OrderStatus { get; set; }
        [DataMember]
        public bool Is3DS { get; set; }
        [DataMember]
        public int MaxNumberOfPayment { get; set; }
        [DataMember]
        public bool IsmVisa { get; set; }
        [DataMember]
        public bool IsTahweel { get; set; }
        /// <summary>
        /// PreferredDate, ExpiryDateTime and CreationTime are all strings, so this type enforces no
        /// date format.
        /// </summary>
        [DataMember]
        public string PreferredDate { get; set; }
        [DataMember]
        public string PayerAddress { get; set; }
        [DataMember]
        public bool IsPayOnDelivery { get; set; }
        [DataMember]
        public string TermsAndConditions { get; set; }
        [DataMember]
        public bool TermsAndConditionsEnabled { get; set; }
        [DataMember]
        public string DownloadFilePath { get; set; }
        [DataMember]
        public string DownloadFileName { get; set; }
        [DataMember]
        public string DownloadFileDescription { get; set; }
        [DataMember]
        public string MerchantLogo { get; set; }
        [DataMember]
        public string ExpiryDateTime { get; set; }
        [DataMember]
        public string CreationTime { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool ForceSendEmailToConsumer { get; set; }
        [DataMember]
        public bool IsPresentment { get; set; }
        [DataMember]
        public bool PrivoraPay { get; set; }
        [DataMember]
        public string PrivoraCode { get; set; }
        /// <summary>
        /// InstallmentBinList is null when unset, and a null list is distinct from an empty one.
        /// </summary>
        [DataMember]
        public List<string> InstallmentBinList { get; set; }
        [DataMember]
        public bool IsBenefit { get; set; }
    }
}
