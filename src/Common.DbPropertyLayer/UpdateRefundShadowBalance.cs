/*
 * Carries a status id and the current and new running debit total and count; both counts are
 * decimals.
 */
namespace Common.DbPropertyLayer
{
    public class UpdateRefundShadowBalance
    {
        public virtual int StatusID { get; set; }
        public virtual decimal CurrentRunningDR { get; set; }
        public virtual decimal CurrentRunningDRCount { get; set; }
        public virtual decimal NewRunningDR { get; set; }
        public virtual decimal NewRunningDRCount { get; set; }
    }
}
