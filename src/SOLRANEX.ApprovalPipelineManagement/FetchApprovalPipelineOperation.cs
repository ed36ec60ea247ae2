/*
 * Fixes the generic FetchApprovalPipeline base to FetchApprovalPipelineReq and
 * FetchApprovalPipelineRes, adding no members.
 */
using Common.Constants;
using Common.Message.ApprovalPipelineMessages;
using Framework.Core.TaskManagement.Task;
using SOLRANEX.DBHelper;

namespace SOLRANEX.ApprovalPipelineManagement
{
    /// <summary>
    /// Shares its name with the generic base, so every behavior comes from that base.
    /// </summary>
    public class FetchApprovalPipeline : FetchApprovalPipeline<FetchApprovalPipelineReq, FetchApprovalPipelineRes>
    {
    }
}
