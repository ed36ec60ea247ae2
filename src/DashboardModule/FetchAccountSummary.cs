/*
 * Builds a one-month account summary for the dashboard, splitting transaction totals into wallet,
 * POS and e-commerce buckets. Execute first reads the decimal fraction of the bank's default
 * currency. It then searches transactions from one month ago up to now with response code 0,
 * optionally narrowed to one merchant and branch. Transactions whose type is on channel 2 in the
 * cached type list count as wallet, and the rest are split by whether their method id is zero.
 */
using Common.Message.DasboardMessages;
using Common.Message.TransactionMessages;
using Framework.Core;
using Framework.Manager;
using SOLRANEX.DBHelper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DashboardModule
{
    public class FetchAccountSummary : FetchAccountSummary<FetchAccountSummaryReq, FetchAccountSummaryRes>
    {
    }

    public class FetchAccountSummary<T, R> : TransformOperationBase<T, R>
        where T : FetchAccountSummaryReq, new()
        where R : FetchAccountSummaryRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // profile.BankId.Value throws InvalidOperationException when the profile carries no
            // bank id.
            int DecimalFraction = CurrencyManagement.GetDecimalFraction(Convert.ToInt32(SysConfigurationManager.GetDefaultCurrency(profile.BankId.Value).ParamValue));
            responseParameter.DecimalFraction = DecimalFraction;

            // A DisplayLength of int.MaxValue starting at 0 turns off paging, so every matching
            // transaction in the window comes back.
            var searchObj = new SearchTransactionForDashBoardReq
            {
                DisplayLength = int.MaxValue,
                DisplayStart = 0,
                startDate = DateTime.Now.AddMonths(-1),
                endDate = DateTime.Now,
                ResponseCode = 0
            };

            // Ids of zero or less leave the filter unset, so the search spans all merchants or
            // branches.
            if (requestParameter.MerchantRefId > 0)
            {
                searchObj.MerchantRefID = (int?)requestParameter.MerchantRefId;
            }

            if (requestParameter.MerchantBranchId > 0)
            {
                searchObj.MerchantBranchId = (int?)requestParameter.MerchantBranchId;
            }


            var transactions = TransactionDBHelper.SearchTransactionsForDashBoard(searchObj);
            // When the search returns null, the three totals keep their default values.
            if (transactions != null)
            {
                var walletType = CacheManager.Instance.TransactionTypesList
                            .Where(x => x.TransactionChannel == 2)
                            .Select(x => x.TransactionTypeId)
                            .ToList();

                var wallet = transactions
                            .Where(t => walletType.Contains(t.TxnTypeId))
                            .ToList();
                // Sum over nullable values skips nulls, and Amount + TipAmount is null if either
                // is null, so such rows add nothing; an empty list sums to 0.
                var walletTotal = wallet.Sum(t => t.Amount + t.TipAmount);

                // Non-wallet rows split on TransactionMethodId: nonzero counts as POS and zero as
                // e-commerce, so each returned row lands in exactly one bucket.
                var posQR = transactions
                            .Where(t => !walletType.Contains(t.TxnTypeId) && t.TransactionMethodId != 0)
                            .ToList();
                var posQrTotal = posQR.Sum(t => t.Amount + t.TipAmount);

                var ecommQR = transactions
                            .Where(t => !walletType.Contains(t.TxnTypeId) && t.TransactionMethodId == 0)
                            .ToList();
                var ecommQrTotal = ecommQR.Sum(t => t.Amount + t.TipAmount);

                responseParameter.WalletTotal = walletTotal.GetValueOrDefault();
                responseParameter.POSTotal = posQrTotal.GetValueOrDefault();
                responseParameter.EcommerceTotal = ecommQrTotal.GetValueOrDefault();
            }

        }
    }
}
