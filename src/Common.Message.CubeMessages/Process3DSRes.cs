/*
 * Response contract for 3-D Secure processing. Status is always written. Every other member is
 * optional on input and left out of output when null: ECI, authentication token, PaRes and VeRes
 * statuses, xid, cavv and UCAF data, the spec version and the MW fields.
 */
using Common.Message.CubeMessages;
using Common.Message.CubeMessages.PayLink;
using System.Runtime.Serialization;
namespace Common.Message.CubeMessages
{
    [DataContract]

    public class Process3DSRes : PayLinkResponseBase
    {
        [DataMember]
        public string Status { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string AcsEci { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string AuthenticationToken { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string PaResStatus { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string VeResEnrolled { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Xid { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string directoryServerTransactionId { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ucafCollectionIndicator { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ucafAuthenticationData { get; set; }
        /// <summary>
        /// Named ThreeDScavv here but cavv in Check3DSRes, so code mapping one message to the other
        /// must pair these names by hand.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ThreeDScavv { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string cavvAlgorithm { get; set; }
        /// <summary>
        /// indicator here and ecommerceIndicator in Check3DSRes are different member names, so each
        /// serializes under its own key.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string indicator { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string specificationVersion { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string MWActionCode { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string MWMessage { get; set; }
    }



}
