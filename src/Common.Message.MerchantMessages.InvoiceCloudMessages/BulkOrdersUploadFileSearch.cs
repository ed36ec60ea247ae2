/*
 * Extends BulkOrderFile with a TotalCount, forming the row type that SearchBulkOrderUploadFileRes
 * returns in its list.
 */
using Common.DbPropertyLayer;

namespace Common.Message.MerchantMessages.InvoiceCloudMessages
{
    public class BulkOrdersUploadFileSearch : BulkOrderFile
    {
        public int TotalCount { get; set; }
    }
}
