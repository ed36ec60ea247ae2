using System;
using System.Linq;
using Common.Constants;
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

        /// <summary>
        /// The MDR of a transaction, in its amount's units (minor units of its currency): the merchant's MDR for the
        /// type of the transaction's terminal (MerchantMDRs of the merchant's settlement); null where it has none.
        /// </summary>
        public decimal? GetMDRValue(long transactionId)
        {
            Transaction transaction = TransactionDBHelper.GetTransaction(transactionId);
            Merchant merchant = transaction?.MerchantRefId == null ? null : MerchantDBHelper.GetMerchant(transaction.MerchantRefId.Value);
            Terminal terminal = transaction?.TerminalNodeId == null ? null : TerminalDBHelper.GetTerminal(transaction.TerminalNodeId.Value);
            if (merchant?.SettlementId == null || terminal?.TerminalTypeId == null)
                return null;
            MerchantMDR mdr = MerchantMDRDBHelper.GetMerchantMDRByMerchantSettlementId(merchant.SettlementId.Value, terminal.TerminalTypeId).FirstOrDefault();
            if (mdr == null)
                return null;
            int decimalFraction = CurrencyManagement.GetDecimalFraction(transaction.CurrencyId);
            bool isFixed = mdr.MDRType == (int)MDRTypes.FixedMDR || mdr.MDRType == (int)MDRTypes.FixedMDRValueAddedTax;
            decimal value = isFixed ? AmountConverter.ConvertToPiaster(mdr.MDRValue, decimalFraction) : transaction.Amount.GetValueOrDefault() * mdr.MDRValue / 100;
            return Fee(value, mdr.MDRFlat, mdr.MinMDRLimits, mdr.MaxMDRLimits, decimalFraction);
        }

        /// <summary>
        /// The acquirer's fees on an amount (minor units of the currency): the rule of the bank's MDR template of the
        /// merchant (BankMDRExceptionals) whose amount range holds the amount; null where none does.
        /// </summary>
        public decimal? GetAcquirerFees(decimal amount, int merchantRefId, long bankId, int transactionTypeId, int currencyId)
        {
            Merchant merchant = MerchantDBHelper.GetMerchant(merchantRefId);
            if (merchant?.BankMDRTemplateId == null)
                return null;
            int decimalFraction = CurrencyManagement.GetDecimalFraction(currencyId);
            decimal majorAmount = AmountConverter.ConvertFromPiaster(amount, decimalFraction);
            var rule = BankMDRExceptionalDBHelper.GetBankMDRExceptionalByBankMDRTemplateId(merchant.BankMDRTemplateId.Value, bankId)
                .FirstOrDefault(r => (r.AmountFrom == null || majorAmount >= r.AmountFrom) && (r.AmountTo == null || majorAmount <= r.AmountTo));
            return rule == null ? (decimal?)null : Fee(amount * rule.MDRValue / 100, rule.MDRFlat, rule.MinMDRLimits, rule.MaxMDRLimits, decimalFraction);
        }

        /// <summary>A fee with its flat part, kept within its limits (flat part and limits in major units, none where 0).</summary>
        private static decimal Fee(decimal value, decimal flat, decimal min, decimal max, int decimalFraction)
        {
            decimal fee = value + AmountConverter.ConvertToPiaster(flat, decimalFraction);
            if (min > 0)
                fee = Math.Max(fee, AmountConverter.ConvertToPiaster(min, decimalFraction));
            if (max > 0)
                fee = Math.Min(fee, AmountConverter.ConvertToPiaster(max, decimalFraction));
            return Math.Round(fee, 0, MidpointRounding.AwayFromZero);
        }
    }
}
