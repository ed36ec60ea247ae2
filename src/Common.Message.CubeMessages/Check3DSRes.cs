/*
 * Response contract for the 3-D Secure check. CheckStatus gives the outcome, and AcsUrl, PaReq,
 * TermUrl and MD hold the challenge exchange values. cavv, xid, ecommerceIndicator, paresStatus
 * and the ucaf fields hold authentication results, while IsVersionOne and specificationVersion
 * tell protocol versions apart. The last three members are optional on input and are omitted from
 * output when null.
 */
using Common.Message.CubeMessages;
using Common.Message.CubeMessages.PayLink;
using System;
using System.Runtime.Serialization;
namespace Common.Message.CubeMessages
{
    [DataContract]

    public class Check3DSRes : PayLinkResponseBase
    {
        [DataMember]
        public Boolean CheckStatus { get; set; }
        [DataMember]
        public string TermUrl { get; set; }
        [DataMember]
        public string MD { get; set; }
        [DataMember]
        public string PaReq { get; set; }
        [DataMember]
        public string AcsUrl { get; set; }
        /// <summary>
        /// No DataMember Name is given, so lower-camel members like this one serialize under
        /// exactly the name written here.
        /// </summary>
        [DataMember]
        public string authenticationTransactionId { get; set; }
        [DataMember]
        public string token { get; set; }
        [DataMember]
        public string veresEnrolled { get; set; }
        [DataMember]
        public string GateRecommendation { get; set; }
        [DataMember]
        public string SessionId { get; set; }
        [DataMember]
        public string ThreeDSECI { get; set; }
        [DataMember]
        public string cavv { get; set; }
        [DataMember]
        public string ucafAuthenticationData { get; set; }
        [DataMember]
        public string directoryServerTransactionId { get; set; }
        [DataMember]
        public string xid { get; set; }
        [DataMember]
        public string ecommerceIndicator { get; set; }
        [DataMember]
        public string cavvAlgorithm { get; set; }
        [DataMember]
        public string paresStatus { get; set; }
        [DataMember]
        public bool IsVersionOne { get; set; }
        [DataMember]
        public string specificationVersion { get; set; }
        [DataMember]
        public string ucafCollectionIndicator { get; set; }
        /// <summary>
        /// IsRequired = false lets a payload without this key deserialize, and EmitDefaultValue =
        /// false drops the key from output while the value is null.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string MWActionCode { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string MWMessage { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }

    }



}
