/*
 * Defines the QR generation result on top of PayLinkResponseBase: the QR payload, transaction ID
 * and date, merchant name, wallet-type flags, and status data.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class GenerateQRRes : PayLinkResponseBase
    {
        /// <summary>
        /// Holds the generated QR payload as a string.
        /// </summary>
        [DataMember]
        public string ISOQR { get; set; }

        /// <summary>
        /// A long ID separate from the inherited string TransactionId; the two are not kept in sync
        /// by this type.
        /// </summary>
        [DataMember]
        public long TxnId { get; set; }

        [DataMember]
        public string TxnDate { get; set; }

        [DataMember]
        public string MName { get; set; }

        [DataMember]
        public bool IsTahweelQR { get; set; }

        [DataMember]
        public bool IsmVisaQR { get; set; }

        [DataMember]
        public string MerchantReference { get; set; }

        [DataMember]
        public string Validity { get; set; }

        [DataMember]
        public string ResCode { get; set; }
        [DataMember]
        public int ReceiverCountryId { get; set; }
        /// <summary>
        /// SystemReference is an int, unlike the string ReferenceId inherited from the base.
        /// </summary>
        [DataMember]
        public int SystemReference { get; set; }
        [DataMember]
        public bool InActiveMerchantOrTerminal { get; set; }
    }
}
