/*
 * Keeps, per TxnId, a running debit amount and running count along with the time of the last
 * update.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class RefundShadowBalance
    {
        public virtual long TxnId { get; set; }
        public virtual decimal RunningDR { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual int RunningDRCount { get; set; }
    }
}
