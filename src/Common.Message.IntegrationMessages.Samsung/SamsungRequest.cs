/*
 * Transaction-creation contracts: CreateTransactionReq nests PaymentDetails with service,
 * protocol, amount, merchant and allowed brands, and CreateTransactionRes returns a result code
 * and message, an id, an href and EncInfo parts.
 */
using Common.Constants;
using Newtonsoft.Json;
using System.Collections.Generic;
using static Common.Constants.SamsungConstants;

namespace Common.Message.IntegrationMessages.Samsung
{
    public class CreateTransactionRes
    {
        public string resultCode { get; set; }
        public string resultMessage { get; set; }
        public string id { get; set; }
        public string href { get; set; }
        public EncInfo encInfo { get; set; }
    }

    public class EncInfo
    {
        public string mod { get; set; }
        public string exp { get; set; }
        public string keyId { get; set; }
    }

    /// <summary>
    /// Inherits SharedReq.ToString, which omits default values: with callback null and amount.total
    /// 0, both keys vanish from the JSON, while an empty allowedBrands list is still written as [].
    /// </summary>
    public class CreateTransactionReq : SharedReq
    {
        public string callback { get; set; }
        public PaymentDetails paymentDetails { get; set; }
    }

    public class Service
    {
        public string id { get; set; }
    }

    public class Protocol
    {
        public string type { get; set; }
        public string version { get; set; }
    }

    public class Amount
    {
        public string option { get; set; }
        public string currency { get; set; }
        public decimal total { get; set; }
    }

    public class Merchant
    {
        public string name { get; set; }
    }

    public class PaymentDetails
    {
        public Service service { get; set; }
        public string recurring { get; set; }
        public Protocol protocol { get; set; }
        public Amount amount { get; set; }
        public Merchant merchant { get; set; }
        public List<string> allowedBrands { get; set; }
    }
}
