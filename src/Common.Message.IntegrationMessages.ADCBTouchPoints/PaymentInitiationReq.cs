/*
 * A payment initiation request to ADCB touch points: card number, expiry date, cardholder, amount
 * and request id, with the merchant and sub-merchant it is made for, all held as strings.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.ADCBTouchPoints
{
    /// <summary>An ADCB touch points request</summary>
    public class PaymentInitiationReq : ExternalRequestBase
    {
        public string cardNumber { get; set; }
        public string expiryDate { get; set; }
        public string customerName { get; set; }
        public string transactionAmount { get; set; }
        public string requestId { get; set; }
        public string merchantId { get; set; }
        public string merchantName { get; set; }
        public string subMerchantId { get; set; }
        public string subMerchantName { get; set; }
    }
}
