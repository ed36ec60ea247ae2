using System.Linq;
using Common.Message.MerchantMessages.InvoiceCloudMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.DBHelper;

namespace SOLRANEX.MerchantManagement.Invoice
{
    /// <summary>A page of the merchant's uploaded bulk order files, with their counts of orders made and failed.</summary>
    public class SearchBulkOrderUploadFile<T, R> : TransformOperationBase<T, R>
        where T : SearchBulkOrderUploadFileReq, new()
        where R : SearchBulkOrderUploadFileRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            responseParameter.BulkOrdersUpload = BulkOrderFileDBHelper.SearchBulkOrder(requestParameter);
            // The total of all matching files is read from the first row of the page; an empty
            // page leaves TotalCount at its default value.
            responseParameter.TotalCount = responseParameter.BulkOrdersUpload.Select(f => f.TotalCount).FirstOrDefault();
            responseParameter.Success = SuccessEnum.Success;
        }
    }
}
