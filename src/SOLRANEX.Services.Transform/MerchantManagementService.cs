/*
 * Serves the merchant-management contract as a dispatcher: every method passes its request,
 * without reading or checking it, to the inherited ExecuteOperation and returns that call's
 * result. The first type argument picks the operation class that does the work. Most come from
 * SOLRANEX.MerchantManagement, SendR2P's comes from Framework.MerchantManagement, and the
 * bulk-order calls use SOLRANEX.MerchantManagement.Invoice. Three of those operation classes are
 * generic, closed over the same request and response types given to ExecuteOperation. Types are
 * written in full because only the interface namespace is imported.
 */
using SOLRANEX.Services.Interfaces.Transform;

namespace SOLRANEX.Services.Transform
{
    public class MerchantManagementService : SOLRANEXTransformServiceBase, IMerchantManagement
    {
        /// <summary>
        /// SaveMerchant saves through a single operation, while the bulk merchant flow below is
        /// split into validate, save and stop calls, each with its own operation.
        /// </summary>
        public Common.Message.MerchantMessages.SaveMerchantRes SaveMerchant(Common.Message.MerchantMessages.SaveMerchantReq request)
        {
            return ExecuteOperation<SOLRANEX.MerchantManagement.SaveMerchant, Common.Message.MerchantMessages.SaveMerchantReq, Common.Message.MerchantMessages.SaveMerchantRes>(request);
        }

        /// <summary>
        /// ValidateBulkMerchant is its own operation, and this class does not require it to run
        /// before SaveBulkMerchant.
        /// </summary>
        public Common.Message.MerchantMessages.ValidateBulkMerchantRes ValidateBulkMerchant(Common.Message.MerchantMessages.ValidateBulkMerchantReq request)
        {
            return ExecuteOperation<SOLRANEX.MerchantManagement.ValidateBulkMerchant, Common.Message.MerchantMessages.ValidateBulkMerchantReq, Common.Message.MerchantMessages.ValidateBulkMerchantRes>(request);
        }

        /// <summary>
        /// SaveBulkMerchant is generic over its request and response, and here it is closed over
        /// SaveBulkMerchantReq and SaveBulkMerchantRes, the same pair given to ExecuteOperation.
        /// </summary>
        public Common.Message.MerchantMessages.SaveBulkMerchantRes SaveBulkMerchant(Common.Message.MerchantMessages.SaveBulkMerchantReq request)
        {
            return ExecuteOperation<SOLRANEX.MerchantManagement.SaveBulkMerchant<Common.Message.MerchantMessages.SaveBulkMerchantReq, Common.Message.MerchantMessages.SaveBulkMerchantRes>, Common.Message.MerchantMessages.SaveBulkMerchantReq, Common.Message.MerchantMessages.SaveBulkMerchantRes>(request);
        }

        /// <summary>
        /// StopSaveBulkMerchant goes to a separate operation, and this class shares no state with
        /// SaveBulkMerchant.
        /// </summary>
        public Common.Message.MerchantMessages.StopSaveBulkMerchantRes StopSaveBulkMerchant(Common.Message.MerchantMessages.StopSaveBulkMerchantReq request)
        {
            return ExecuteOperation<SOLRANEX.MerchantManagement.StopSaveBulkMerchant, Common.Message.MerchantMessages.StopSaveBulkMerchantReq, Common.Message.MerchantMessages.StopSaveBulkMerchantRes>(request);
        }

        /// <summary>
        /// The R2P calls repeat the validate, save and stop pattern of the bulk merchant calls,
        /// using R2P-named operations and messages.
        /// </summary>
        public Common.Message.MerchantMessages.ValidateBulkR2PRes ValidateBulkR2P(Common.Message.MerchantMessages.ValidateBulkR2PReq request)
        {
            return ExecuteOperation<SOLRANEX.MerchantManagement.ValidateBulkR2P, Common.Message.MerchantMessages.ValidateBulkR2PReq, Common.Message.MerchantMessages.ValidateBulkR2PRes>(request);
        }

        public Common.Message.MerchantMessages.SaveBulkR2PRes SaveBulkR2P(Common.Message.MerchantMessages.SaveBulkR2PReq request)
        {
            return ExecuteOperation<SOLRANEX.MerchantManagement.SaveBulkR2P, Common.Message.MerchantMessages.SaveBulkR2PReq, Common.Message.MerchantMessages.SaveBulkR2PRes>(request);
        }

        public Common.Message.MerchantMessages.StopSaveBulkR2PRes StopSaveBulkR2P(Common.Message.MerchantMessages.StopSaveBulkR2PReq request)
        {
            return ExecuteOperation<SOLRANEX.MerchantManagement.StopSaveBulkR2P, Common.Message.MerchantMessages.StopSaveBulkR2PReq, Common.Message.MerchantMessages.StopSaveBulkR2PRes>(request);
        }

        /// <summary>
        /// SearchBulkR2PDetails is the only search in the R2P group.
        /// </summary>
        public Common.Message.MerchantMessages.SearchBulkR2PDetailsRes SearchBulkR2PDetails(Common.Message.MerchantMessages.SearchBulkR2PDetailsReq request)
        {
            return ExecuteOperation<SOLRANEX.MerchantManagement.SearchBulkR2PDetails, Common.Message.MerchantMessages.SearchBulkR2PDetailsReq, Common.Message.MerchantMessages.SearchBulkR2PDetailsRes>(request);
        }

        /// <summary>
        /// SendR2P is the only call whose operation, SendR2PService, comes from
        /// Framework.MerchantManagement instead of a SOLRANEX namespace.
        /// </summary>
        public Common.Message.MerchantMessages.SendR2PRes SendR2P(Common.Message.MerchantMessages.SendR2PReq request)
        {
            return ExecuteOperation<Framework.MerchantManagement.SendR2PService, Common.Message.MerchantMessages.SendR2PReq, Common.Message.MerchantMessages.SendR2PRes>(request);
        }

        /// <summary>
        /// Refunds follow the same validate, save and stop pattern, from ValidateBulkRefund to
        /// StopSaveBulkRefund, each with its own operation and messages.
        /// </summary>
        public Common.Message.MerchantMessages.ValidateBulkRefundRes ValidateBulkRefund(Common.Message.MerchantMessages.ValidateBulkRefundReq request)
        {
            return ExecuteOperation<SOLRANEX.MerchantManagement.ValidateBulkRefund, Common.Message.MerchantMessages.ValidateBulkRefundReq, Common.Message.MerchantMessages.ValidateBulkRefundRes>(request);
        }

        public Common.Message.MerchantMessages.SaveBulkRefundRes SaveBulkRefund(Common.Message.MerchantMessages.SaveBulkRefundReq request)
        {
            return ExecuteOperation<SOLRANEX.MerchantManagement.SaveBulkRefund, Common.Message.MerchantMessages.SaveBulkRefundReq, Common.Message.MerchantMessages.SaveBulkRefundRes>(request);
        }

        public Common.Message.MerchantMessages.StopSaveBulkRefundRes StopSaveBulkRefund(Common.Message.MerchantMessages.StopSaveBulkRefundReq request)
        {
            return ExecuteOperation<SOLRANEX.MerchantManagement.StopSaveBulkRefund, Common.Message.MerchantMessages.StopSaveBulkRefundReq, Common.Message.MerchantMessages.StopSaveBulkRefundRes>(request);
        }

        /// <summary>
        /// CheckWalletNumber pairs the CheckWalletNumber operation with its own request and
        /// response types.
        /// </summary>
        public Common.Message.MerchantMessages.CheckWalletNumberRes CheckWalletNumber(Common.Message.MerchantMessages.CheckWalletNumberReq request)
        {
            return ExecuteOperation<SOLRANEX.MerchantManagement.CheckWalletNumber, Common.Message.MerchantMessages.CheckWalletNumberReq, Common.Message.MerchantMessages.CheckWalletNumberRes>(request);
        }

        /// <summary>
        /// GetBraroNiaCode is another generic operation, closed over GetBraroNiaCodeReq and
        /// GetBraroNiaCodeRes, while the RedUPG variant in the next method is a separate,
        /// non-generic class.
        /// </summary>
        public Common.Message.MerchantMessages.GetBraroNiaCodeRes GetBraroNiaCode(Common.Message.MerchantMessages.GetBraroNiaCodeReq request)
        {
            return ExecuteOperation<SOLRANEX.MerchantManagement.GetBraroNiaCode<Common.Message.MerchantMessages.GetBraroNiaCodeReq, Common.Message.MerchantMessages.GetBraroNiaCodeRes>, Common.Message.MerchantMessages.GetBraroNiaCodeReq, Common.Message.MerchantMessages.GetBraroNiaCodeRes>(request);
        }

        public Common.Message.MerchantMessages.GetBraroNiaCodeRedUPGRes GetBraroNiaCodeRedUPG(Common.Message.MerchantMessages.GetBraroNiaCodeRedUPGReq request)
        {
            return ExecuteOperation<SOLRANEX.MerchantManagement.GetBraroNiaCodeRedUPG, Common.Message.MerchantMessages.GetBraroNiaCodeRedUPGReq, Common.Message.MerchantMessages.GetBraroNiaCodeRedUPGRes>(request);
        }

        /// <summary>
        /// mVisaAccount keeps its lower-case name for the method, the operation and both message
        /// types.
        /// </summary>
        public Common.Message.MerchantMessages.mVisaAccountRes mVisaAccount(Common.Message.MerchantMessages.mVisaAccountReq request)
        {
            return ExecuteOperation<SOLRANEX.MerchantManagement.mVisaAccount, Common.Message.MerchantMessages.mVisaAccountReq, Common.Message.MerchantMessages.mVisaAccountRes>(request);
        }

        /// <summary>
        /// FetchAllMerchantByAggregatorId and FetchChildMerchant take the same FetchMerchantReq but
        /// run different operations and return different response types, so the method the caller
        /// picks decides which one runs.
        /// </summary>
        public Common.Message.MerchantMessages.FetchAllMerchantRes FetchAllMerchantByAggregatorId(Common.Message.MerchantMessages.FetchMerchantReq request)
        {
            return ExecuteOperation<SOLRANEX.MerchantManagement.FetchAllMerchantByAggregatorId, Common.Message.MerchantMessages.FetchMerchantReq, Common.Message.MerchantMessages.FetchAllMerchantRes>(request);
        }

        public Common.Message.MerchantMessages.FetchChildMerchantRes FetchChildMerchant(Common.Message.MerchantMessages.FetchMerchantReq request)
        {
            return ExecuteOperation<SOLRANEX.MerchantManagement.FetchChildMerchant, Common.Message.MerchantMessages.FetchMerchantReq, Common.Message.MerchantMessages.FetchChildMerchantRes>(request);
        }

        /// <summary>
        /// FetchAllCustomMerchant takes FetchAllMerchantReq, not the FetchMerchantReq used by the
        /// two fetches above, and answers FetchAllCustomMerchantRes.
        /// </summary>
        public Common.Message.MerchantMessages.FetchAllCustomMerchantRes FetchAllCustomMerchant(Common.Message.MerchantMessages.FetchAllMerchantReq request)
        {
            return ExecuteOperation<SOLRANEX.MerchantManagement.FetchAllCustomMerchant, Common.Message.MerchantMessages.FetchAllMerchantReq, Common.Message.MerchantMessages.FetchAllCustomMerchantRes>(request);
        }

        /// <summary>
        /// FetchMerchantBatch pairs the FetchMerchantBatch operation with its batch request and
        /// response types.
        /// </summary>
        public Common.Message.MerchantMessages.FetchMerchantBatchRes FetchMerchantBatch(Common.Message.MerchantMessages.FetchMerchantBatchReq request)
        {
            return ExecuteOperation<SOLRANEX.MerchantManagement.FetchMerchantBatch, Common.Message.MerchantMessages.FetchMerchantBatchReq, Common.Message.MerchantMessages.FetchMerchantBatchRes>(request);
        }

        /// <summary>
        /// Balance searches use two operations, SearchMerchantBalance here and
        /// SearchMerchantNegativeBalance next, each with its own messages.
        /// </summary>
        public Common.Message.MerchantMessages.SearchMerchantBalanceRes SearchMerchantBalance(Common.Message.MerchantMessages.SearchMerchantBalanceReq request)
        {
            return ExecuteOperation<SOLRANEX.MerchantManagement.SearchMerchantBalance, Common.Message.MerchantMessages.SearchMerchantBalanceReq, Common.Message.MerchantMessages.SearchMerchantBalanceRes>(request);
        }

        public Common.Message.MerchantMessages.SearchMerchantNegativeBalanceRes SearchMerchantNegativeBalance(Common.Message.MerchantMessages.SearchMerchantNegativeBalanceReq request)
        {
            return ExecuteOperation<SOLRANEX.MerchantManagement.SearchMerchantNegativeBalance, Common.Message.MerchantMessages.SearchMerchantNegativeBalanceReq, Common.Message.MerchantMessages.SearchMerchantNegativeBalanceRes>(request);
        }

        /// <summary>
        /// The bulk-order upload uses the third generic operation, SaveBulkOrderUploadFile from the
        /// Invoice namespace, closed over the InvoiceCloudMessages request and response types.
        /// </summary>
        public Common.Message.MerchantMessages.InvoiceCloudMessages.SaveBulkOrderUploadFileRes SaveBulkOrderUploadFile(Common.Message.MerchantMessages.InvoiceCloudMessages.SaveBulkOrderUploadFileReq request)
        {
            return ExecuteOperation<SOLRANEX.MerchantManagement.Invoice.SaveBulkOrderUploadFile<Common.Message.MerchantMessages.InvoiceCloudMessages.SaveBulkOrderUploadFileReq, Common.Message.MerchantMessages.InvoiceCloudMessages.SaveBulkOrderUploadFileRes>, Common.Message.MerchantMessages.InvoiceCloudMessages.SaveBulkOrderUploadFileReq, Common.Message.MerchantMessages.InvoiceCloudMessages.SaveBulkOrderUploadFileRes>(request);
        }

        /// <summary>
        /// The search counterpart, SearchBulkOrderUploadFile, is non-generic and also lives in the
        /// Invoice namespace.
        /// </summary>
        public Common.Message.MerchantMessages.InvoiceCloudMessages.SearchBulkOrderUploadFileRes SearchBulkOrderUploadFile(Common.Message.MerchantMessages.InvoiceCloudMessages.SearchBulkOrderUploadFileReq request)
        {
            return ExecuteOperation<SOLRANEX.MerchantManagement.Invoice.SearchBulkOrderUploadFile, Common.Message.MerchantMessages.InvoiceCloudMessages.SearchBulkOrderUploadFileReq, Common.Message.MerchantMessages.InvoiceCloudMessages.SearchBulkOrderUploadFileRes>(request);
        }
    }
}
