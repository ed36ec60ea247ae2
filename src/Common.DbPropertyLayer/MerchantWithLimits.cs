/*
 * Carries a merchant's transaction limits: minimum and maximum amount, daily and monthly totals,
 * and the maximum count per day, each nullable so an unset limit is null.
 */
namespace Common.DbPropertyLayer
{
    public class MerchantWithLimits
    {
        public virtual int? MerchantRefId { get; set; }
        public virtual decimal? MinTxnAmount { get; set; } 
        public virtual decimal? MaxTxnLimit { get; set; }
        public virtual decimal? DailyLimitAmount { get; set; }
        public virtual decimal? MonthlyLimitAmount { get; set; }
        public virtual int? MaxTxnCountDay { get; set; }
    }
}
