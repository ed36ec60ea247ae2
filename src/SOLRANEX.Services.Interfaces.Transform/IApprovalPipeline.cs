/*
 * Declares the approval-pipeline WCF contract. Every message type is written with its full
 * Common.Message.ApprovalPipelineMessages namespace, so no using directive is needed and a
 * same-named type elsewhere cannot be bound instead. By name, the operations fall into three
 * groups: pipelines (fetch, save, search), bulk approvals (save, stop-save, master and detail
 * save, detail search and fetch, master search) and approval batches (save, search, detail
 * search). Each operation has its own request and response pair.
 */
using System.ServiceModel;

namespace SOLRANEX.Services.Interfaces.Transform
{
    [ServiceContract]
    public interface IApprovalPipeline
    {
        [OperationContract]
        Common.Message.ApprovalPipelineMessages.FetchApprovalPipelineRes FetchApprovalPipeline(Common.Message.ApprovalPipelineMessages.FetchApprovalPipelineReq request);

        [OperationContract]
        Common.Message.ApprovalPipelineMessages.SaveApprovalPipelineRes SaveApprovalPipeline(Common.Message.ApprovalPipelineMessages.SaveApprovalPipelineReq request);

        /// <summary>
        /// SaveBulkApprovalPipeline sends SaveBulkApprovalReq. Its operation name and message names
        /// differ, which matters when matching client proxies to messages.
        /// </summary>
        [OperationContract]
        Common.Message.ApprovalPipelineMessages.SaveBulkApprovalRes SaveBulkApprovalPipeline(Common.Message.ApprovalPipelineMessages.SaveBulkApprovalReq request);

        [OperationContract]
        Common.Message.ApprovalPipelineMessages.SaveBulkApprovalMasterDetailsRes SaveBulkApprovalMasterDetails(Common.Message.ApprovalPipelineMessages.SaveBulkApprovalMasterDetailsReq request);

        [OperationContract]
        Common.Message.ApprovalPipelineMessages.SearchBulkApprovalMasterRes SearchBulkApprovalMaster(Common.Message.ApprovalPipelineMessages.SearchBulkApprovalMasterReq request);

        [OperationContract]
        Common.Message.ApprovalPipelineMessages.SearchBulkApprovalDetailsRes SearchBulkApprovalDetails(Common.Message.ApprovalPipelineMessages.SearchBulkApprovalDetailsReq request);

        [OperationContract]
        Common.Message.ApprovalPipelineMessages.FetchBulkApprovalDetailsRes FetchBulkApprovalDetails(Common.Message.ApprovalPipelineMessages.FetchBulkApprovalDetailsReq request);

        /// <summary>
        /// StopSaveBulkApproval has its own request type, and the contract itself does not link it
        /// to any particular SaveBulkApprovalPipeline call.
        /// </summary>
        [OperationContract]
        Common.Message.ApprovalPipelineMessages.StopSaveBulkApprovalRes StopSaveBulkApproval(Common.Message.ApprovalPipelineMessages.StopSaveBulkApprovalReq request);

        [OperationContract]
        Common.Message.ApprovalPipelineMessages.SearchApprovalPipelineRes SearchApprovalPipeline(Common.Message.ApprovalPipelineMessages.SearchApprovalPipelineReq request);

        [OperationContract]
        Common.Message.ApprovalPipelineMessages.SaveApprovalBatchRes SaveApprovalBatch(Common.Message.ApprovalPipelineMessages.SaveApprovalBatchReq request);

        [OperationContract]
        Common.Message.ApprovalPipelineMessages.SearchApprovalBatchRes SearchApprovalBatch(Common.Message.ApprovalPipelineMessages.SearchApprovalBatchReq request);

        [OperationContract]
        Common.Message.ApprovalPipelineMessages.SearchApprovalBatchDetailRes SearchApprovalBatchDetail(Common.Message.ApprovalPipelineMessages.SearchApprovalBatchDetailReq request);

        /// <summary>
        /// SearchBulkBatchDetails is separate from SearchBulkApprovalDetails and
        /// SearchApprovalBatchDetail, and each of the three has its own message types.
        /// </summary>
        [OperationContract]
        Common.Message.ApprovalPipelineMessages.SearchBulkBatchDetailsRes SearchBulkBatchDetails(Common.Message.ApprovalPipelineMessages.SearchBulkBatchDetailsReq request);
    }
}
