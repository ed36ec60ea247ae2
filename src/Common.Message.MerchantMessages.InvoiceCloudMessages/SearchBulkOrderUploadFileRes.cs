/*
 * Search result holding a list of BulkOrdersUploadFileSearch rows and a separate TotalCount.
 */
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages.InvoiceCloudMessages
{
    public class SearchBulkOrderUploadFileRes : TransformResponseBase
    {
        [DataMember]
        public List<BulkOrdersUploadFileSearch> BulkOrdersUpload { get; set; }

        /// <summary>
        /// Set independently of the list, so it need not equal BulkOrdersUpload.Count.
        /// </summary>
        [DataMember]
        public int TotalCount { get; set; }
    }
}
