/*
 * Holds a stored balance for a merchant reference, with its last update time and an optional upper
 * limit.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class AMSBalance
    {
        public long AMSBalanceId { get; set; }
        public DateTime LastUpdateDate { get; set; }
        public int MerchantRefID { get; set; }
        public decimal? MaxBalanceLimit { get; set; }
        public Int64 Balance { get; set; }
    }
}
