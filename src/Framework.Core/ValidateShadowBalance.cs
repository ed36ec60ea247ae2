using System;
using System.Linq;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.BalanceManagement;
using Common.Message.Framework.core;
using Framework.Manager;
using SOLRANEX.DBHelper;
using SOLRANEX.Utilities;

namespace Framework.Core
{
    /// <summary>
    /// The merchant's shadow balance around a transaction (amounts in minor units): the check holds the amount as a
    /// running credit or debit (a refund type of transaction debits) within the balance's limits; the success posts the
    /// transaction's net amount and ends the hold; the failure ends the hold alone.
    /// </summary>
    public class ValidateShadowBalance : SOLRANEXOperationBase<ValidateShadowBalanceReq, ValidateShadowBalanceRes>
    {
        private const int Hold = 1;
        private const int Complete = 2;
        private const int Release = 3;

        /// <summary>
        /// Holds the amount where the balance allows it: a credit within the balance's limit, a debit kept above zero where
        /// the withdrawal is checked (a balance may else go below zero, to be settled later).
        /// </summary>
        public ValidateShadowBalanceRes ShadowBalanceCheckLimit(ValidateShadowBalanceReq request, bool checkBalanceWithWithdrawal = false, bool excludeBalanceLimit = false)
        {
            UpdateShadowBalance balance = Update(request, Hold, checkBalanceWithWithdrawal, excludeBalanceLimit, null);
            var response = new ValidateShadowBalanceRes
            {
                Success = balance != null && balance.TrxnStatus,
                IsShadowUpdated = balance != null && balance.TrxnStatus,
                TransactionLimitStatus = balance?.TransactionLimitStatus ?? 0
            };
            if (!response.Success)
                response.ErrorMessage = string.Format(MwServerConstants.ShadowBalanceRefused, ((TransactionLimitStatus)response.TransactionLimitStatus).ToString());
            return response;
        }

        /// <summary>Posts the net amount of the transaction (its amount where none is given) and ends the hold.</summary>
        public ValidateShadowBalanceRes ShadowBalanceSuccess(ValidateShadowBalanceReq request, bool checkBalanceWithWithdrawal = false)
        {
            UpdateShadowBalance balance = Update(request, Complete, checkBalanceWithWithdrawal, true, request.NetAmount);
            return new ValidateShadowBalanceRes { Success = balance != null && balance.TrxnStatus, IsShadowUpdated = false };
        }

        /// <summary>Ends the hold of a transaction that failed, where one was taken.</summary>
        public ValidateShadowBalanceRes ShadowBalanceFail(ValidateShadowBalanceReq request)
        {
            if (request.IsShadowUpdated)
                Update(request, Release, false, true, null);
            return new ValidateShadowBalanceRes { Success = true, IsShadowUpdated = false };
        }

        private static UpdateShadowBalance Update(ValidateShadowBalanceReq request, int method, bool checkBalanceWithWithdrawal, bool excludeBalanceLimit, decimal? netAmount)
        {
            int transactionTypeId = request.TxnTypeId.GetValueOrDefault();
            bool isDebit = CacheManager.Instance.TransactionTypesList.Any(t => t.TransactionTypeId == transactionTypeId && t.IsRefund);
            return ShadowBalanceDBHelper.UpdateShadowBalance(new ShadowBalanceReq
            {
                MerchantRefId = request.CurrentMerchant.MerchantRefId,
                TrxnAmount = Convert.ToDecimal(request.TxnAmount),
                TrxnNetAmount = netAmount,
                TrxnAction = (int)(isDebit ? TransactionAction.DR : TransactionAction.CR),
                MethodId = method,
                TransactionType = transactionTypeId,
                CheckBalanceWithWithdrawal = checkBalanceWithWithdrawal,
                ExcludeBalanceLimit = excludeBalanceLimit,
                CurrencyId = request.CurrencyId,
                BankId = request.CurrentMerchant.BankId
            });
        }
    }
}
