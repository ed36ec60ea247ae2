/*
 * Request contract for creating a payment order. It carries the amount and currency, payer and
 * notification details, expiry, callback address, a payment-count limit and a status. Members are
 * plain data with no checks, and any int or decimal field missing from the payload deserializes as
 * 0.
 */
using Framework.Definitions.DataContract;
using Common.Message.IntegrationMessages.Invoice;
using Framework.Definitions.ExceptionHandling;
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class InitiateOrderReq:PayLinkRequestBase
    {
        /// <summary>
        /// Amount is a decimal while AmountTrxn is a 64-bit integer. Nothing in this class keeps
        /// the two consistent, so the code that builds or reads the order decides which one it
        /// uses.
        /// </summary>
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public Int64 AmountTrxn { get; set; }
        [DataMember]
        public string BillerRefNumber { get; set; }
        [DataMember]
        public int Currency { get; set; }
        /// <summary>
        /// ExpiryDateTime, like PreferredDate below, is a string, so its format is set by the
        /// sender and parsed elsewhere.
        /// </summary>
        [DataMember]
        public string ExpiryDateTime { get; set; }
        [DataMember]
        public int PaymentMethod { get; set; }
        [DataMember]
        public int NotificationMethod { get; set; }
        [DataMember]
        public string NotificationValue { get; set; }
        [DataMember]
        public string PayerName { get; set; }
        [DataMember]
        public string PayerAddress { get; set; }
        [DataMember]
        public string CallBackUrl { get; set; }
        [DataMember]
        public int MaxNumberOfPayment { get; set; }
        [DataMember]
        public string MerchantReference { get; set; }
        [DataMember]
        public string PreferredDate { get; set; }
        [DataMember]
        public OrderPaymentStatus OrderPaymentStatus { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public bool IsFromQRLink { get; set; }
    }
}
