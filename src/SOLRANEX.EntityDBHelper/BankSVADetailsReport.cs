/*
 * Stores one report row for a bank: a transaction type with its value and volume, both held as
 * strings, for an optional SVA date.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public class BankSVADetailsReport
    {
        public long Id { get; set; }
        public long BankId { get; set; }
        public string TransactionType { get; set; }
        public string Value { get; set; }
        public string Volume { get; set; }
        public Nullable<System.DateTime> SVADate { get; set; }
        public Nullable<System.DateTime> InsertionDateTime { get; set; }
    
        public virtual Bank Bank { get; set; }
    }
}
