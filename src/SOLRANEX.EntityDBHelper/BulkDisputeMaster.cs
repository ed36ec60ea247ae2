/*
 * Heads one uploaded dispute file for a bank: its name and path, the uploading user, a record
 * count and a status, with references to Bank and UserProfile. RecordsCount is a stored value;
 * nothing here counts detail rows.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public class BulkDisputeMaster
    {
        public int Id { get; set; }
        public int Status { get; set; }
        public System.DateTime CreateDate { get; set; }
        public Nullable<System.DateTime> LastUpdateDate { get; set; }
        public long BankId { get; set; }
        public string FilePath { get; set; }
        public string FileName { get; set; }
        public int UserId { get; set; }
        public int RecordsCount { get; set; }
    
        public virtual Bank Bank { get; set; }
        public virtual UserProfile UserProfile { get; set; }
    }
}
