/*
 * Response returning one BulkOrderFile, unlike the search response, which returns a list of
 * BulkOrdersUploadFileSearch rows.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages.InvoiceCloudMessages
{
    public class FetchBulkOrderUploadFileRes : TransformResponseBase
    {
        [DataMember]
        public BulkOrderFile BulkOrderFile { get; set; }
    }
}
