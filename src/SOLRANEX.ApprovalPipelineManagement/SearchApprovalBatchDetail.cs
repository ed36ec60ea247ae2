using Common.Message.ApprovalPipelineMessages;
using SOLRANEX.DBHelper;

namespace SOLRANEX.ApprovalPipelineManagement
{
    public class SearchApprovalBatchDetail : SearchApprovalBatchDetail<SearchApprovalBatchDetailReq, SearchApprovalBatchDetailRes>
    { }

#if false // stub body; the full SearchApprovalBatchDetail<T,R> is ApprovalBatchDetail.cs
    public class SearchApprovalBatchDetail<T,R> : Framework.Core.TransformOperationBase<T,R>
       where T : SearchApprovalBatchDetailReq, new()
       where R : SearchApprovalBatchDetailRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            responseParameter.ResultSet = ApprovalBatchDetailDBHelper.SearchApprovalBatchDetail(requestParameter.BatchId);
            responseParameter.Success = Framework.Definitions.SuccessEnum.Success;
        }
    }
#endif
}
