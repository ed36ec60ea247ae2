/*
 * A QR reply that leaves out the image, width and ISOQR text when they are null. TxnId is always
 * written, even when it is null.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PWMS
{
    [DataContract]
    public class GenerateQRRes : PWMSResponseBase
    {
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string QRImage { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Width { get; set; }

        [DataMember]
        public string TxnId { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ISOQR { get; set; }
    }
}
