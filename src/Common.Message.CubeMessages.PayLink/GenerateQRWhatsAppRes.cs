/*
 * Response with the generated QR image, the transaction id, the system reference, and MName and
 * Validity as strings.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class GenerateQRWhatsAppRes : PayLinkResponseBase
    {
        /// <summary>
        /// QRImage is a string, so any image data has to be text-encoded to travel in it.
        /// </summary>
        [DataMember]
        public string QRImage { get; set; }
        [DataMember]
        public long TxnId { get; set; }
        [DataMember]
        public string MName { get; set; }
        [DataMember]
        public string Validity { get; set; }
        [DataMember]
        public long SystemReference { get; set; }
    }
}
