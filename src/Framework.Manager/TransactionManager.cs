using Common.DbPropertyLayer;

namespace Framework.Manager
{
    public static class TransactionManager
    {
        /// <summary>
        /// What a transaction leaves to its merchant (minor units): its amount and tip, less its fee and the charge of the
        /// acquirer: the bank's acquirer fees where the bank takes exceptional MDRs (its configuration parameter
        /// IsMDRExceptional), else the merchant's MDR.
        /// </summary>
        public static decimal? CalcNetSettlement(int transactionTypeId, decimal amount, decimal? feeAmount = null, decimal? tipAmount = null,
            decimal? acquirerFee = null, decimal? mdr = null, long bankId = 0)
        {
            ConfParameter mdrExceptional = SysConfigurationManager.GetBankMDRExp(bankId);
            bool isMDRExceptional;
            // TryParse leaves the flag false when the parameter is missing or is not
            // "true"/"false", so the merchant's MDR is charged by default.
            bool.TryParse(mdrExceptional?.ParamValue, out isMDRExceptional);
            decimal charge = (isMDRExceptional ? acquirerFee : mdr) ?? 0;
            // Null tip, fee or charge count as zero, e.g. amount 10000 + tip 500 - fee 200 -
            // charge 150 = 10150.
            return amount + tipAmount.GetValueOrDefault() - feeAmount.GetValueOrDefault() - charge;
        }
    }
}
