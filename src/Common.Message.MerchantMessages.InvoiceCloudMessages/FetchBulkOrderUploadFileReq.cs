/*
 * Fetch request for a single bulk order upload file, chosen by an int Id and a MerchantRefId.
 */
namespace Common.Message.MerchantMessages.InvoiceCloudMessages
{
    public class FetchBulkOrderUploadFileReq : SearchRequestBase
    {
        public int Id { get; set; }
        public int MerchantRefId { get; set; }
    }
}
