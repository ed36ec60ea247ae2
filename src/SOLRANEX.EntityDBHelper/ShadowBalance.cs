/*
 * Balance row per merchant reference and account type, holding current and booked balances,
 * RunningCR and RunningDR, a balance limit, an integer record status and the last update time.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class ShadowBalance
    {
        public long Id { get; set; }
        public int MerchantRefId { get; set; }
        public int AccType { get; set; }
        public decimal CurrentBalance { get; set; }
        public decimal RunningCR { get; set; }
        public decimal RunningDR { get; set; }
        public decimal BalanceLimit { get; set; }
        public int RecStatus { get; set; }
        public System.DateTime UpdateDate { get; set; }
        public decimal BookedBalance { get; set; }
    }
}
