/*
 * Summary row for one merchant with its acquirer id, category code, financial account, bank code
 * and name, an active-terminals flag, and active terminal counts in total and per type (DigQR,
 * mini POS or POS, e-commerce). The counts are nullable, so a missing count stays distinct from
 * zero.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class MerchantWithActiveTerminal
    {
        public virtual Nullable<decimal> MerchantId { get; set; }
        public virtual bool IsTerminalsActive { get; set; }
        public virtual string AcquirerId { get; set; }
        public virtual Nullable<int> CategoryCodeID { get; set; }
        public virtual string MerchantFinancialAccount { get; set; }
        public virtual string BankCode { get; set; }
        public virtual string BankName { get; set; }
        public virtual Nullable<int> ActiveTerminalCount { get; set; }
        public virtual Nullable<int> ActiveDigQRTerminalCount { get; set; }
        public virtual Nullable<int> ActiveMiniPOSORPOSTerminalCount { get; set; }
        public virtual Nullable<int> ActiveECommerceTerminalCount { get; set; }
        /// <summary>
        /// Paylink, MerchantApp, MobileSDK and Aggregator are plain ints, not nullable, and read 0
        /// when unset.
        /// </summary>
        public virtual int Paylink { get; set; }
        public virtual int MerchantApp { get; set; }
        public virtual int MobileSDK { get; set; }
        public virtual int Aggregator { get; set; }
    }
}
