/*
 * Extends the 3-D Secure create-transaction request with a card number, and its response with a
 * verification status string, both as DataMember fields.
 */
namespace Common.Message.IntegrationMessages.ThreeDSServer {
    using global::Framework.Definitions;
    using Newtonsoft.Json;
    using SOLRANEX.Utilities;
    using System.Runtime.Serialization;

    [DataContract]
    public class Check3DsEnrollmentExReq : CreateThreeDSTxnReq
    {
        [DataMember]
        public string CardNumber { get; set; }
    }

    [DataContract]
    public class Check3DsEnrollmentExRes : CreateThreeDSTxnRes
    {
        [DataMember]
        public string VerificationStatus { get; set; }
    }

}
