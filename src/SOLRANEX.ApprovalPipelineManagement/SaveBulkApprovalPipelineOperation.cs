/*
 * Declares SaveBulkApprovalPipeline as the concrete operation over SaveBulkApprovalReq and
 * SaveBulkApprovalRes; all of its behaviour comes from the generic base.
 */
using Common.Exceptions;
using Common.Message.ApprovalPipelineMessages;
using Common.DbPropertyLayer;
using Framework.Core;
using SOLRANEX.DBHelper;
using Common.Constants;

namespace SOLRANEX.ApprovalPipelineManagement
{
    public class SaveBulkApprovalPipeline : SaveBulkApprovalPipeline<SaveBulkApprovalReq, SaveBulkApprovalRes>
    {
        public SaveBulkApprovalPipeline() { }

    }
}
