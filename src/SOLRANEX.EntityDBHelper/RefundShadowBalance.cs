/*
 * Row keyed by TxnId that holds a decimal RunningDR, an integer RunningDRCount and a required
 * update time.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class RefundShadowBalance
    {
        public long TxnId { get; set; }
        public decimal RunningDR { get; set; }
        public System.DateTime UpdateDate { get; set; }
        public int RunningDRCount { get; set; }
    }
}
