/*
 * Fills the merchant counts for a bank dashboard: the total number of merchants from the entity
 * count, and the number of merchants active over the bank's preference date range. Preferences are
 * loaded by running the FetchSysPrefrence operation directly with AllowAnonymous set. When no
 * preferences come back, the active count is left unset. The response is marked successful in
 * every case.
 */
using Common.Message.DasboardMessages;
using Framework.Core;
using SOLRANEX.DBHelper;
using SysPrefrenceModule;

namespace SOLRANEX.DashboardManagement
{
    public class FetchActiveMerchant : FetchActiveMerchant<FetchActiveMerchantReq, FetchActiveMerchantRes>
    {

    }

    public class FetchActiveMerchant<T, R> : TransformOperationBase<T, R>
        where T : FetchActiveMerchantReq, new()
        where R : FetchActiveMerchantRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            var count = CountDBHelper.GetEntityCount(Framework.Definitions.CountEntities.BANKMERCHANTS, requestParameter.BankId);
            // A null count result leaves TotalMerchantsCount at its default value.
            if (count != null)
            {
                responseParameter.TotalMerchantsCount = count.Count;
            }

            FetchSysPrefrence fetchsysPrefObj = new FetchSysPrefrence
            {
                AllowAnonymous = true
            };
            var response = fetchsysPrefObj.ExecuteOperation(new Common.Message.SysPrefrencesMessages.FetchSysPrefrenceReq
            {
                BankId = requestParameter.BankId
            });

            if (response != null && response.Prefrence != null)
            {
                Common.DbPropertyLayer.SystemPrefrence pref = response.Prefrence;
                FetchActiveMerchantRes modifiableResponseParameter = (FetchActiveMerchantRes)responseParameter;
                long bankId = requestParameter.BankId;
                {
                    var vDateFrom = pref.DateFrom;
                    System.DateTime dateFrom = vDateFrom.GetValueOrDefault();
                    var vDateTo = pref.DateTo;
                    System.DateTime dateTo = vDateTo.GetValueOrDefault();
                    // Null preference dates become DateTime.MinValue, and the threshold, together
                    // with whether it applies to count or amount, is passed to the query
                    // unchanged.
                    modifiableResponseParameter.TotalActiveMerchantsCount = MerchantDBHelper.GetActiveMerchantCount(bankId, dateFrom, dateTo, pref.ActivityIsCount, pref.ActivityTransactionThreshold);
                }
            }

            responseParameter.Success = Framework.Definitions.SuccessEnum.SUCCESS;
        }
    }
}
