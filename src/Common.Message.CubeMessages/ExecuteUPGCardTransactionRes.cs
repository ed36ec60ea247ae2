/*
 * Response contract for a card transaction. Success, ActionCode, AuthCode and the MW fields report
 * the outcome, and RefNumber, NetworkReference, SystemReference and TransactionNo identify it. The
 * remaining members carry what a client needs for a 3-D Secure step: ChallengeRequired,
 * ThreeDSUrl, AcsUrl, PaReq, and fingerprint and challenge-provider settings.
 */
using Common.Message.IntegrationMessages;
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages
{
    public class ExecuteUPGCardTransactionRes : ExternalResponseBase
    {
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public bool Success { get; set; }
        [DataMember]
        public string ActionCode { get; set; }
        [DataMember]
        public string AuthCode { get; set; }
        [DataMember]
        public string MWActionCode { get; set; }
        [DataMember]
        public string MWMessage { get; set; }
        [DataMember]
        public string MerchantReference { get; set; }
        [DataMember]
        public string NetworkReference { get; set; }
        [DataMember]
        public string ReceiptNumber { get; set; }
        [DataMember]
        public string RefNumber { get; set; }
        [DataMember]
        public Int32 SystemReference { get; set; }
        [DataMember]
        public string TransactionNo { get; set; }
        /// <summary>
        /// Like the other challenge flags below, this defaults to false, so a response built
        /// without setting it reports no challenge step.
        /// </summary>
        [DataMember]
        public bool ChallengeRequired { get; set; }
        [DataMember]
        public string ThreeDSUrl { get; set; }

        [DataMember]
        public bool CardinalChallengeComplete { get; set; }
        [DataMember]
        public bool CardinalChallengeRequiredWithoutCardinalSDK { get; set; }
        [DataMember]
        public string CardinalCruiseJWT { get; set; }
        [DataMember]
        public bool CardinalNotChallengeRequired { get; set; }
        [DataMember]
        public string CyberSourceFingerPrintOrgId { get; set; }
        [DataMember]
        public string CyberSourceFingerPrintReference { get; set; }
        [DataMember]
        public string CyberSourceMerchantId { get; set; }
        [DataMember]
        public string CyberSourceOrgUnitId { get; set; }
        [DataMember]
        public string DisplayData { get; set; }
        [DataMember]
        public string FingerPrintServerUrl { get; set; }
        [DataMember]
        public string GatewayType { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string PaReq { get; set; }
        [DataMember]
        public bool PreChallengeRequired { get; set; }
        [DataMember]
        public string ResponseURL { get; set; }
        [DataMember]
        public string ReturnURL { get; set; }
        [DataMember]
        public string ThreeDSTxnId { get; set; }
        /// <summary>
        /// The leading underscore is needed because a C# identifier cannot start with a digit, and
        /// the member serializes under this exact name.
        /// </summary>
        [DataMember]
        public string _3dHostCardinalJSUrl { get; set; }
        [DataMember]
        public string authenticationTransactionId { get; set; }
        [DataMember]
        public string AcsUrl { get; set; }

        /// <summary>
        /// Returns Json.NET output for the whole response. It includes every public property, so
        /// unset 3-D Secure strings still appear as null entries under default settings.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
