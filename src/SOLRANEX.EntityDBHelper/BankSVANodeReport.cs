/*
 * Stores a bank's opening balance, fund movement and closing balance for an SVA date; all three
 * are strings, so any arithmetic must parse them first.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public class BankSVANodeReport
    {
        public long Id { get; set; }
        public long BankId { get; set; }
        public string OpeningBalance { get; set; }
        public string FundMovement { get; set; }
        public string ClosingBalance { get; set; }
        public Nullable<System.DateTime> SVADate { get; set; }
        public Nullable<System.DateTime> InsertionDateTime { get; set; }
    
        public virtual Bank Bank { get; set; }
    }
}
