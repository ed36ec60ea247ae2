/*
 * Carries the merchant session data returned when an Apple Pay session is started, on top of the
 * common response fields.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class ApplePayStartSessionRes : PayLinkResponseBase
    {
        /// <summary>
        /// No Name is set on any DataMember here, so each property's exact lowercase spelling
        /// becomes its serialized member name.
        /// </summary>
        [DataMember]
        public long epochTimestamp { get; set; }
        [DataMember]
        public long expiresAt { get; set; }
        [DataMember]
        public string merchantSessionIdentifier { get; set; }
        [DataMember]
        public string nonce { get; set; }
        [DataMember]
        public string merchantIdentifier { get; set; }
        [DataMember]
        public string domainName { get; set; }
        [DataMember]
        public string displayName { get; set; }
        [DataMember]
        public string signature { get; set; }
        [DataMember]
        public string operationalAnalyticsIdentifier { get; set; }
        [DataMember]
        public int retries { get; set; }
    }
}
