/*
 * Attaches a document to an existing pay-link order, giving its file name, stored path and
 * description; all four members are sent even when null or 0.
 */
using Framework.Definitions.PrivoraBill;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages.InvoiceCloudMessages
{
    [DataContract]
    public class SavePayLinkOrderDocumentReq : PrivoraBillRequestBase
    {
        /// <summary>
        /// sp parameters
        /// </summary>
        [DataMember]
        public long OrderId { get; set; }

        [DataMember]
        public string DocumentFileName { get; set; }

        [DataMember]
        public string DocumentFilePath { get; set; }

        [DataMember]
        public string FileDescription { get; set; }

    }
}
