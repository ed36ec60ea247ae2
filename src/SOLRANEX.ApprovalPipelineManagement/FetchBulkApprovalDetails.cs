/*
 * Loads bulk approval detail records, looking them up by record Id when one is given and otherwise
 * by bulk approval master Id. ValidateRequest rejects a request that carries neither, and Execute
 * puts the lookup result on the response and marks it successful.
 */
using Common.Constants;
using Common.Exceptions;
using Common.Message.ApprovalPipelineMessages;
using Common.Message.TerminalManagementMessages;
using Framework.Core;
using SOLRANEX.DBHelper;

namespace SOLRANEX.ApprovalPipelineManagement
{
    public class FetchBulkApprovalDetails : FetchBulkApprovalDetails<FetchBulkApprovalDetailsReq, FetchBulkApprovalDetailsRes>
    {
        public FetchBulkApprovalDetails() { }
    }

    public class FetchBulkApprovalDetails<T, R> : TransformOperationBase<T, R>
        where T : FetchBulkApprovalDetailsReq, new()
        where R : FetchBulkApprovalDetailsRes, new()
    {
        protected override void ValidateRequest(T requestParameter)
        {           

            // Only the case where both are zero is rejected; a negative value passes, and then
            // neither branch in Execute runs, yet the response is still marked successful.
            if (requestParameter.Id == 0 && requestParameter.BulkApprovalMasterId == 0)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.InvalidRequest);
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {                      
            // Id takes priority: with Id 5 and BulkApprovalMasterId 9, the lookup uses Id 5 and
            // ignores the master Id.
            if (requestParameter.Id > 0)
            {
                responseParameter.BulkApprovalDetails = BulkApprovalDetailsDBHelper.GetBulkApprovalDetails(Id: requestParameter.Id);
            }
            else if (requestParameter.BulkApprovalMasterId > 0)
            {              
                responseParameter.BulkApprovalDetails = BulkApprovalDetailsDBHelper.GetBulkApprovalDetails(BulkApprovalMasterId: requestParameter.BulkApprovalMasterId);
            }
            responseParameter.Success = Framework.Definitions.SuccessEnum.SUCCESS;
        }
    }
}
