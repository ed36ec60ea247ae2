/*
 * Request contract for a 3-D Secure check, carrying the amount, currency, card fields, a setup
 * token and a response URL. Every property is a DataMember under its own name, and
 * FingerPrintReference is left out of the output when it is null.
 */
using Common.Message.CubeMessages;
using Common.Message.CubeMessages.PayLink;
using System;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages
{
    [DataContract]

    public class Check3DSReq : PayLinkRequestBase
    {
        [DataMember]
        public Int64 TotalAmount { get; set; }
        [DataMember]
        public string ResponseUrl { get; set; }
        [DataMember]
        public string Setup3DSToken { get; set; }
        [DataMember]
        public string MD { get; set; }
        [DataMember]
        public string PAN { get; set; }
        [DataMember]
        public Int32 CurrencyCodeTrxn { get; set; }
        [DataMember]
        public string Expiry { get; set; }
        [DataMember]
        public string STAN { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string FingerPrintReference { get; set; }
        [DataMember]
        public string CardHolderName { get; set; }
        [DataMember]
        public string Email { get; set; }


    }



}
