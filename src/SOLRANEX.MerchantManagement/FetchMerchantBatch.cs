/*
 * Looks up a terminal merchant batch by the request id and, when it exists, copies the bank id of
 * the merchant that owns it into the response. The non-generic class only fixes the request and
 * response types of the generic operation.
 */
using Common.DbPropertyLayer;
using Common.Message.MerchantMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.DBHelper;

namespace SOLRANEX.MerchantManagement
{
    public class FetchMerchantBatch : FetchMerchantBatch<FetchMerchantBatchReq, FetchMerchantBatchRes>
    {
    }


    public class FetchMerchantBatch<T, R> : TransformOperationBase<T, R>
        where T : FetchMerchantBatchReq, new()
        where R : FetchMerchantBatchRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // Ids of zero or below skip every lookup, so the response carries no batch but still
            // reports success.
            if (requestParameter.Id > 0)
            {
                responseParameter.TerminalMerchantBatch = TerminalMerchantBatchDBHelper.GetTerminalMerchantBatch(requestParameter.Id);
                if (responseParameter.TerminalMerchantBatch != null)
                {
                    var merchant = MerchantDBHelper.GetMerchant(responseParameter.TerminalMerchantBatch.MerchantRefId);

                    if (merchant != null)
                    {
                        responseParameter.BankId = merchant.BankId;
                    }
                }
            }

            responseParameter.Success = SuccessEnum.Success;
        }
    }
}
