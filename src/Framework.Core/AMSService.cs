using System;
using Common.DbPropertyLayer;
using Common.Message.Framework.core;
using Framework.Manager;
using SOLRANEX.DBHelper;
using SOLRANEX.Utilities;

namespace Framework.Core
{
    public class AMSService : AMSService<AMSReq, AMSRes>
    {
    }

    /// <summary>The account management of merchant balances (table AMSBalances, amounts in piasters).</summary>
    public class AMSService<T, R> : SOLRANEXOperationBase<T, R>
        where T : AMSReq, new()
        where R : AMSRes, new()
    {
        /// <summary>Sets the highest balance the merchant's account may hold (0: no limit), opening the account where it has none.</summary>
        public void UpdateMaxBalanceLimit(int merchantRefId, long? bankId, decimal maxBalanceLimit)
        {
            int? currency = null;
            ConfParameter currencyParameter = SysConfigurationManager.GetDefaultCurrency(bankId.GetValueOrDefault());
            if (currencyParameter != null && !string.IsNullOrWhiteSpace(currencyParameter.ParamValue))
                currency = Convert.ToInt32(currencyParameter.ParamValue);
            decimal limit = AmountConverter.ConvertToPiaster(maxBalanceLimit, CurrencyManagement.GetDecimalFraction(currency));

            AMSBalance balance = AMSBalanceDBHelper.GetMerchantAMSBalance(merchantRefId)
                ?? new AMSBalance { MerchantRefID = merchantRefId };
            balance.MaxBalanceLimit = limit;
            balance.LastUpdateDate = DateTime.Now;
            AMSBalanceDBHelper.SaveAMSBalance(balance, null);
        }
    }
}
