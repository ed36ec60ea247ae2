/*
 * Request attaching a document to a pay-link order, giving the long OrderId, the file's name and
 * stored path, and a description.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages.InvoiceCloudMessages
{
    [DataContract]
    public class SavePayLinkOrderDocumentReq : TransformRequestBase
    {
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
