/*
 * Records one BIN for a bank with a deleted flag and insertion time; Bin is nullable, so a row may
 * lack one.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public class BankOnusBin
    {
        public long Id { get; set; }
        public long BankId { get; set; }
        public Nullable<int> Bin { get; set; }
        public bool IsDeleted { get; set; }
        public System.DateTime InsertionDate { get; set; }
    
        public virtual Bank Bank { get; set; }
    }
}
