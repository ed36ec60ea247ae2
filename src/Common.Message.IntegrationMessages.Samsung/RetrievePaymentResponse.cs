/*
 * Payment-data reply shapes: RetrievePaymentDataRes extends SharedRes with result, card, 3DS and
 * certificate members, and SamsungPay3DSResponse is an unattributed shape holding amount,
 * cryptogram, currency, ECI and token fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.Samsung
{
    /// <summary>
    /// Lower-case members are the wire names as written, since only _3DS sets a Name.
    /// </summary>
    [DataContract]
    public class RetrievePaymentDataRes : SharedRes
    {
        [DataMember]
        public string resultCode { get; set; }
        [DataMember]
        public string resultMessage { get; set; }
        [DataMember]
        public string method { get; set; }
        [DataMember]
        public string cardBrand { get; set; }
        [DataMember]
        public string cardLast4digit { get; set; }
        /// <summary>
        /// C# names cannot start with a digit, so the property is _3DS and the DataMember Name maps
        /// it to the wire key 3DS.
        /// </summary>
        [DataMember(Name = "3DS")]
        public Samsung3DS _3DS { get; set; }
        [DataMember]
        public List<Certificate> certificates { get; set; }
    }

    [DataContract]
    public class Samsung3DS
    {
        [DataMember]
        public string type { get; set; }
        [DataMember]
        public string version { get; set; }
        [DataMember]
        public string data { get; set; }
    }

    [DataContract]
    public class Certificate
    {
        [DataMember]
        public string usage { get; set; }
        [DataMember]
        public string alias { get; set; }
        [DataMember]
        public string content { get; set; }
    }

    public class SamsungPay3DSResponse
    {
        public string amount { get; set; }
        public string cryptogram { get; set; }
        public string currency_code { get; set; }
        public string eci_indicator { get; set; }
        public string tokenPanExpiration { get; set; }
        public string utc { get; set; }
        public string tokenPAN { get; set; }
    }
}
