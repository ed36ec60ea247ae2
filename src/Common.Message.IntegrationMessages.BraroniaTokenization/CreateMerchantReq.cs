/*
 * Request that creates a merchant from a name, MID, TID, an active flag, a GtSecretKey and an
 * integer Currency; only the [DataMember] properties are serialized, and Currency defaults to 0
 * when unset.
 */
using Common.Message.IntegrationMessages.Tokenization;
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.BraroniaTokenization
{
    [DataContract]
    public class CreateMerchantReq : BraroniaTokenizationIntegrationRequestBase
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string MID { get; set; }
        [DataMember]
        public string TID { get; set; }
        [DataMember]
        public bool Active { get; set; }
        [DataMember]
        public string GtSecretKey { get; set; }
        [DataMember]
        public int Currency { get; set; }

    }
}
