/*
 * Serves the approval-pipeline contract as a thin dispatcher: every method hands its request to
 * the inherited ExecuteOperation and returns that call's result unchanged. The first type argument
 * names the operation class in SOLRANEX.ApprovalPipelineManagement that does the work. The other
 * two fix the request and response types, all from Common.Message.ApprovalPipelineMessages. The
 * class keeps no fields, so it imposes no order between its calls.
 */
using SOLRANEX.Services.Interfaces.Transform;

namespace SOLRANEX.Services.Transform
{
    public class ApprovalPipelineService : SOLRANEXTransformServiceBase, IApprovalPipeline
    {
        /// <summary>
        /// Types are written out in full because this file imports only the interface namespace.
        /// </summary>
        public Common.Message.ApprovalPipelineMessages.FetchApprovalPipelineRes FetchApprovalPipeline(Common.Message.ApprovalPipelineMessages.FetchApprovalPipelineReq request)
        {
            return ExecuteOperation<SOLRANEX.ApprovalPipelineManagement.FetchApprovalPipeline, Common.Message.ApprovalPipelineMessages.FetchApprovalPipelineReq, Common.Message.ApprovalPipelineMessages.FetchApprovalPipelineRes>(request);
        }

        /// <summary>
        /// SaveApprovalPipeline adds no check or mapping before the operation runs, so any
        /// validation of the request sits in that operation.
        /// </summary>
        public Common.Message.ApprovalPipelineMessages.SaveApprovalPipelineRes SaveApprovalPipeline(Common.Message.ApprovalPipelineMessages.SaveApprovalPipelineReq request)
        {
            return ExecuteOperation<SOLRANEX.ApprovalPipelineManagement.SaveApprovalPipeline, Common.Message.ApprovalPipelineMessages.SaveApprovalPipelineReq, Common.Message.ApprovalPipelineMessages.SaveApprovalPipelineRes>(request);
        }

        /// <summary>
        /// The method and operation names end in Pipeline, but the message types are
        /// SaveBulkApprovalReq and SaveBulkApprovalRes.
        /// </summary>
        public Common.Message.ApprovalPipelineMessages.SaveBulkApprovalRes SaveBulkApprovalPipeline(Common.Message.ApprovalPipelineMessages.SaveBulkApprovalReq request)
        {
            return ExecuteOperation<SOLRANEX.ApprovalPipelineManagement.SaveBulkApprovalPipeline, Common.Message.ApprovalPipelineMessages.SaveBulkApprovalReq, Common.Message.ApprovalPipelineMessages.SaveBulkApprovalRes>(request);
        }

        /// <summary>
        /// The master and details naming here matches the two bulk searches below, and each runs
        /// its own operation class.
        /// </summary>
        public Common.Message.ApprovalPipelineMessages.SaveBulkApprovalMasterDetailsRes SaveBulkApprovalMasterDetails(Common.Message.ApprovalPipelineMessages.SaveBulkApprovalMasterDetailsReq request)
        {
            return ExecuteOperation<SOLRANEX.ApprovalPipelineManagement.SaveBulkApprovalMasterDetails, Common.Message.ApprovalPipelineMessages.SaveBulkApprovalMasterDetailsReq, Common.Message.ApprovalPipelineMessages.SaveBulkApprovalMasterDetailsRes>(request);
        }

        /// <summary>
        /// Nothing in this method reads the request, so filter fields on
        /// SearchBulkApprovalMasterReq take effect only through the SearchBulkApprovalMaster
        /// operation.
        /// </summary>
        public Common.Message.ApprovalPipelineMessages.SearchBulkApprovalMasterRes SearchBulkApprovalMaster(Common.Message.ApprovalPipelineMessages.SearchBulkApprovalMasterReq request)
        {
            return ExecuteOperation<SOLRANEX.ApprovalPipelineManagement.SearchBulkApprovalMaster, Common.Message.ApprovalPipelineMessages.SearchBulkApprovalMasterReq, Common.Message.ApprovalPipelineMessages.SearchBulkApprovalMasterRes>(request);
        }

        /// <summary>
        /// The request is forwarded as received, with no null check in this method.
        /// </summary>
        public Common.Message.ApprovalPipelineMessages.SearchBulkApprovalDetailsRes SearchBulkApprovalDetails(Common.Message.ApprovalPipelineMessages.SearchBulkApprovalDetailsReq request)
        {
            return ExecuteOperation<SOLRANEX.ApprovalPipelineManagement.SearchBulkApprovalDetails, Common.Message.ApprovalPipelineMessages.SearchBulkApprovalDetailsReq, Common.Message.ApprovalPipelineMessages.SearchBulkApprovalDetailsRes>(request);
        }

        /// <summary>
        /// FetchBulkApprovalDetails is a separate operation from SearchBulkApprovalDetails above,
        /// with its own request and response types.
        /// </summary>
        public Common.Message.ApprovalPipelineMessages.FetchBulkApprovalDetailsRes FetchBulkApprovalDetails(Common.Message.ApprovalPipelineMessages.FetchBulkApprovalDetailsReq request)
        {
            return ExecuteOperation<SOLRANEX.ApprovalPipelineManagement.FetchBulkApprovalDetails, Common.Message.ApprovalPipelineMessages.FetchBulkApprovalDetailsReq, Common.Message.ApprovalPipelineMessages.FetchBulkApprovalDetailsRes>(request);
        }

        /// <summary>
        /// StopSaveBulkApproval has its own operation and messages, and this class shares no state
        /// between it and the bulk save calls above.
        /// </summary>
        public Common.Message.ApprovalPipelineMessages.StopSaveBulkApprovalRes StopSaveBulkApproval(Common.Message.ApprovalPipelineMessages.StopSaveBulkApprovalReq request)
        {
            return ExecuteOperation<SOLRANEX.ApprovalPipelineManagement.StopSaveBulkApproval, Common.Message.ApprovalPipelineMessages.StopSaveBulkApprovalReq, Common.Message.ApprovalPipelineMessages.StopSaveBulkApprovalRes>(request);
        }

        /// <summary>
        /// SearchApprovalPipeline pairs the pipeline search operation with its own search request
        /// and response types.
        /// </summary>
        public Common.Message.ApprovalPipelineMessages.SearchApprovalPipelineRes SearchApprovalPipeline(Common.Message.ApprovalPipelineMessages.SearchApprovalPipelineReq request)
        {
            return ExecuteOperation<SOLRANEX.ApprovalPipelineManagement.SearchApprovalPipeline, Common.Message.ApprovalPipelineMessages.SearchApprovalPipelineReq, Common.Message.ApprovalPipelineMessages.SearchApprovalPipelineRes>(request);
        }

        /// <summary>
        /// The batch calls form a group apart from the bulk calls: SaveApprovalBatch and the batch
        /// searches below each map to an operation of the same name.
        /// </summary>
        public Common.Message.ApprovalPipelineMessages.SaveApprovalBatchRes SaveApprovalBatch(Common.Message.ApprovalPipelineMessages.SaveApprovalBatchReq request)
        {
            return ExecuteOperation<SOLRANEX.ApprovalPipelineManagement.SaveApprovalBatch, Common.Message.ApprovalPipelineMessages.SaveApprovalBatchReq, Common.Message.ApprovalPipelineMessages.SaveApprovalBatchRes>(request);
        }

        /// <summary>
        /// SearchApprovalBatch runs the batch-level search operation.
        /// </summary>
        public Common.Message.ApprovalPipelineMessages.SearchApprovalBatchRes SearchApprovalBatch(Common.Message.ApprovalPipelineMessages.SearchApprovalBatchReq request)
        {
            return ExecuteOperation<SOLRANEX.ApprovalPipelineManagement.SearchApprovalBatch, Common.Message.ApprovalPipelineMessages.SearchApprovalBatchReq, Common.Message.ApprovalPipelineMessages.SearchApprovalBatchRes>(request);
        }

        /// <summary>
        /// SearchApprovalBatchDetail runs the detail-level search, with a response type separate
        /// from the batch-level search.
        /// </summary>
        public Common.Message.ApprovalPipelineMessages.SearchApprovalBatchDetailRes SearchApprovalBatchDetail(Common.Message.ApprovalPipelineMessages.SearchApprovalBatchDetailReq request)
        {
            return ExecuteOperation<SOLRANEX.ApprovalPipelineManagement.SearchApprovalBatchDetail, Common.Message.ApprovalPipelineMessages.SearchApprovalBatchDetailReq, Common.Message.ApprovalPipelineMessages.SearchApprovalBatchDetailRes>(request);
        }

        /// <summary>
        /// SearchBulkBatchDetails is its own operation, distinct from both
        /// SearchApprovalBatchDetail and SearchBulkApprovalDetails.
        /// </summary>
        public Common.Message.ApprovalPipelineMessages.SearchBulkBatchDetailsRes SearchBulkBatchDetails(Common.Message.ApprovalPipelineMessages.SearchBulkBatchDetailsReq request)
        {
            return ExecuteOperation<SOLRANEX.ApprovalPipelineManagement.SearchBulkBatchDetails, Common.Message.ApprovalPipelineMessages.SearchBulkBatchDetailsReq, Common.Message.ApprovalPipelineMessages.SearchBulkBatchDetailsRes>(request);
        }
    }
}
