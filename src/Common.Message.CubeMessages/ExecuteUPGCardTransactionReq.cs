/*
 * Request contract for a card transaction, carrying card data, merchant and terminal keys, return
 * and response URLs and a SecureHash. Amount and currency are strings here, unlike the decimal and
 * int in ExecuteUPGTransactionReq. Every property is a DataMember under its own name, and ToString
 * renders the object as JSON.
 */
using Common.Message.IntegrationMessages;
using Newtonsoft.Json;
using System.Runtime.Serialization;


namespace Common.Message.CubeMessages
{
    [DataContract]
    public class ExecuteUPGCardTransactionReq : ExternalRequestBase
    {
        [DataMember]
        public string PAN { get; set; }
        [DataMember]
        public string DateExpiration { get; set; }
        [DataMember]
        public string cvv2 { get; set; }
        [DataMember]
        public string AmountTrxn { get; set; }
        [DataMember]
        public string CurrencyCodeTrxn { get; set; }
        [DataMember]
        public bool IsWebRequest { get; set; }
        [DataMember]
        public string MerchantReference { get; set; }
        [DataMember]
        public string MerchantId { get; set; }
        [DataMember]
        public string TerminalId { get; set; }
        [DataMember]
        public string DateTimeLocalTrxn { get; set; }
        [DataMember]
        public string SecureHash { get; set; }
        [DataMember]
        public string ReturnURL { get; set; }
        [DataMember]
        public string ResponseURL { get; set; }
        [DataMember]
        public string CardAcceptorTerminalID { get; set; }
        [DataMember]
        public string CardAcceptorIDcode { get; set; }
        [DataMember]
        public string SystemTraceNr { get; set; }
        [DataMember]
        public string FingerPrintReference { get; set; }
        [DataMember]
        public string CardHolderName { get; set; }
        [DataMember]
        public string email { get; set; }

        /// <summary>
        /// Returns Json.NET output for this object. Because the class is marked [DataContract],
        /// Json.NET includes only [DataMember] members, and every property declared here has that
        /// tag. Under default settings, unset strings appear as null entries.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
