/*
 * Stores one dated balance report for a merchant: opening balance, fund movement and closing
 * balance.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class MerchantSVANodeReport
    {
        public long Id { get; set; }
        public int MerchantRefID { get; set; }
        /// <summary>
        /// The balances are strings, so any arithmetic on them must parse them first.
        /// </summary>
        public string OpeningBalance { get; set; }
        public string FundMovement { get; set; }
        public string ClosingBalance { get; set; }
        public Nullable<System.DateTime> SVADate { get; set; }
        public Nullable<System.DateTime> InsertionDateTime { get; set; }
    
        public virtual Merchant Merchant { get; set; }
    }
}
