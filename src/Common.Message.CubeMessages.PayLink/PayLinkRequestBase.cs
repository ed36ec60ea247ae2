/*
 * Common request members for PayLink messages: terminal and merchant IDs, secure hash, local
 * transaction time, client ID, SDK flag, and optional location. Derived requests inherit all of
 * these, and their own members are written after the base members.
 */
using System.Runtime.Serialization;
using Framework.Definitions;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class PayLinkRequestBase : RequestBase
    {
        [DataMember]
        public string TerminalId { get; set; }

        [DataMember]
        public string MerchantId { get; set; }

        [DataMember]
        public string SecureHash { get; set; }

        [DataMember]
        public string DateTimeLocalTrxn { get; set; }

        /// <summary>
        /// A long with the default EmitDefaultValue, so 0 is written when the client ID was never
        /// set.
        /// </summary>
        [DataMember]
        public long ClientId { get; set; }

        /// <summary>
        /// Always written, so false is sent explicitly.
        /// </summary>
        [DataMember]
        public bool IsMobileSDK { get; set; }

        /// <summary>
        /// Latitude and Longitude are the only members here left out of the output when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string Latitude { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Longitude { get; set; }
    }
}
