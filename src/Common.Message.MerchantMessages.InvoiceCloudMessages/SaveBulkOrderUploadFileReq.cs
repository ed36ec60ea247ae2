/*
 * Request recording an uploaded bulk order file: its name, stored path, description, merchant
 * reference and the number of orders it holds.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages.InvoiceCloudMessages
{
    public class SaveBulkOrderUploadFileReq : TransformRequestBase
    {
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string FilePath { get; set; }
        /// <summary>
        /// Spelled MerchantRefID here, while the other messages spell it MerchantRefId.
        /// </summary>
        [DataMember]
        public int MerchantRefID { get; set; }
        [DataMember]
        public string FileDescription { get; set; }
        [DataMember]
        public int TotalNumberOfOrders { get; set; }
    }
}
