/*
 * Declares the merchant-management WCF contract, with every message type written in full under
 * Common.Message.MerchantMessages. This means same-named types in other message namespaces, such
 * as SaveMerchantReq, cannot be bound by mistake. Operation names default to the method names, so
 * renaming a method changes the name clients call.
 */
using System.ServiceModel;

namespace SOLRANEX.Services.Interfaces.Transform
{
    [ServiceContract]
    public interface IMerchantManagement
    {
        [OperationContract]
        Common.Message.MerchantMessages.SaveMerchantRes SaveMerchant(Common.Message.MerchantMessages.SaveMerchantReq request);

        /// <summary>
        /// Bulk merchant, bulk R2P and bulk refund each have validate, save and stop-save
        /// operations, and every one has its own request and response types.
        /// </summary>
        [OperationContract]
        Common.Message.MerchantMessages.ValidateBulkMerchantRes ValidateBulkMerchant(Common.Message.MerchantMessages.ValidateBulkMerchantReq request);

        [OperationContract]
        Common.Message.MerchantMessages.SaveBulkMerchantRes SaveBulkMerchant(Common.Message.MerchantMessages.SaveBulkMerchantReq request);

        [OperationContract]
        Common.Message.MerchantMessages.StopSaveBulkMerchantRes StopSaveBulkMerchant(Common.Message.MerchantMessages.StopSaveBulkMerchantReq request);

        [OperationContract]
        Common.Message.MerchantMessages.ValidateBulkR2PRes ValidateBulkR2P(Common.Message.MerchantMessages.ValidateBulkR2PReq request);

        [OperationContract]
        Common.Message.MerchantMessages.SaveBulkR2PRes SaveBulkR2P(Common.Message.MerchantMessages.SaveBulkR2PReq request);

        [OperationContract]
        Common.Message.MerchantMessages.StopSaveBulkR2PRes StopSaveBulkR2P(Common.Message.MerchantMessages.StopSaveBulkR2PReq request);

        /// <summary>
        /// Only the R2P family has a details search and a separate SendR2P operation.
        /// </summary>
        [OperationContract]
        Common.Message.MerchantMessages.SearchBulkR2PDetailsRes SearchBulkR2PDetails(Common.Message.MerchantMessages.SearchBulkR2PDetailsReq request);

        [OperationContract]
        Common.Message.MerchantMessages.SendR2PRes SendR2P(Common.Message.MerchantMessages.SendR2PReq request);

        [OperationContract]
        Common.Message.MerchantMessages.ValidateBulkRefundRes ValidateBulkRefund(Common.Message.MerchantMessages.ValidateBulkRefundReq request);

        [OperationContract]
        Common.Message.MerchantMessages.SaveBulkRefundRes SaveBulkRefund(Common.Message.MerchantMessages.SaveBulkRefundReq request);

        [OperationContract]
        Common.Message.MerchantMessages.StopSaveBulkRefundRes StopSaveBulkRefund(Common.Message.MerchantMessages.StopSaveBulkRefundReq request);

        /// <summary>
        /// CheckWalletNumber, the two GetBraroNiaCode operations and mVisaAccount each have their
        /// own message types and stand outside the bulk families.
        /// </summary>
        [OperationContract]
        Common.Message.MerchantMessages.CheckWalletNumberRes CheckWalletNumber(Common.Message.MerchantMessages.CheckWalletNumberReq request);

        [OperationContract]
        Common.Message.MerchantMessages.GetBraroNiaCodeRes GetBraroNiaCode(Common.Message.MerchantMessages.GetBraroNiaCodeReq request);

        [OperationContract]
        Common.Message.MerchantMessages.GetBraroNiaCodeRedUPGRes GetBraroNiaCodeRedUPG(Common.Message.MerchantMessages.GetBraroNiaCodeRedUPGReq request);

        [OperationContract]
        Common.Message.MerchantMessages.mVisaAccountRes mVisaAccount(Common.Message.MerchantMessages.mVisaAccountReq request);

        /// <summary>
        /// FetchAllMerchantByAggregatorId and FetchChildMerchant both take FetchMerchantReq but
        /// return different response types, so one request shape serves both lookups.
        /// </summary>
        [OperationContract]
        Common.Message.MerchantMessages.FetchAllMerchantRes FetchAllMerchantByAggregatorId(Common.Message.MerchantMessages.FetchMerchantReq request);

        [OperationContract]
        Common.Message.MerchantMessages.FetchChildMerchantRes FetchChildMerchant(Common.Message.MerchantMessages.FetchMerchantReq request);

        /// <summary>
        /// Takes FetchAllMerchantReq but returns FetchAllCustomMerchantRes, so the response name
        /// does not follow the request name.
        /// </summary>
        [OperationContract]
        Common.Message.MerchantMessages.FetchAllCustomMerchantRes FetchAllCustomMerchant(Common.Message.MerchantMessages.FetchAllMerchantReq request);

        /// <summary>
        /// FetchMerchantBatch takes its own batch request type, separate from the fetch operations
        /// above.
        /// </summary>
        [OperationContract]
        Common.Message.MerchantMessages.FetchMerchantBatchRes FetchMerchantBatch(Common.Message.MerchantMessages.FetchMerchantBatchReq request);

        /// <summary>
        /// The positive and negative balance searches are separate operations with separate message
        /// types.
        /// </summary>
        [OperationContract]
        Common.Message.MerchantMessages.SearchMerchantBalanceRes SearchMerchantBalance(Common.Message.MerchantMessages.SearchMerchantBalanceReq request);

        [OperationContract]
        Common.Message.MerchantMessages.SearchMerchantNegativeBalanceRes SearchMerchantNegativeBalance(Common.Message.MerchantMessages.SearchMerchantNegativeBalanceReq request);

        /// <summary>
        /// The bulk order upload types come from the InvoiceCloudMessages sub-namespace of
        /// MerchantMessages.
        /// </summary>
        [OperationContract]
        Common.Message.MerchantMessages.InvoiceCloudMessages.SaveBulkOrderUploadFileRes SaveBulkOrderUploadFile(Common.Message.MerchantMessages.InvoiceCloudMessages.SaveBulkOrderUploadFileReq request);

        [OperationContract]
        Common.Message.MerchantMessages.InvoiceCloudMessages.SearchBulkOrderUploadFileRes SearchBulkOrderUploadFile(Common.Message.MerchantMessages.InvoiceCloudMessages.SearchBulkOrderUploadFileReq request);
    }
}
