/*
 * Loads approval batch rows for a comma-separated list of ids and returns them with their total
 * count.
 */
using Common.Message.ApprovalPipelineMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.DBHelper;
using System;
using System.Linq;
using System.Data;

namespace SOLRANEX.ApprovalPipelineManagement
{
    public class SearchBulkBatchDetails<T, R> : TransformOperationBase<T, R>
        where T : SearchBulkBatchDetailsReq, new()
        where R : SearchBulkBatchDetailsRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            Int32 totalCount = 0;

            DataTable _MerchantIDList = new DataTable("MerchantIDList");
            _MerchantIDList.Columns.Add("ID", typeof(long));
            // For example, "12,15" becomes two rows. Each piece goes through Convert.ToInt32, so
            // an empty piece as in "12,,15" throws FormatException, and a value beyond int range
            // throws OverflowException.
            foreach (string strId in requestParameter.Ids.Split(','))
            {
                _MerchantIDList.Rows.Add(Convert.ToInt32(strId));
            }

            responseParameter.BulkApprovalDetails = ApprovalBatchDBHelper.GetApprovalBatchByIds(_MerchantIDList);

            // The total count comes from the first row, and it is 0 when nothing matched.
            if (responseParameter.BulkApprovalDetails.Count > 0)
            {
                totalCount = responseParameter.BulkApprovalDetails.First().TotalCount;
            }

            responseParameter.TotalCount = totalCount;
            responseParameter.Success = SuccessEnum.Yes;
        }
    }
}
