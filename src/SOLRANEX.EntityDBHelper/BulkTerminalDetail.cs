/*
 * Holds one row of a bulk terminal upload: the terminal data kept whole as a string in
 * TerminalObj, validation and insertion messages, a status, a row number, and an optional decimal
 * TerminalID.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public class BulkTerminalDetail
    {
        public long Id { get; set; }
        public Nullable<long> BulkTerminalMasterId { get; set; }
        public string TerminalObj { get; set; }
        public string ValidationMessage { get; set; }
        public string InsertionMessage { get; set; }
        public Nullable<int> RecordStatus { get; set; }
        public Nullable<System.DateTime> CreateDate { get; set; }
        public Nullable<System.DateTime> UpdateDate { get; set; }
        public Nullable<int> RowNum { get; set; }
        public Nullable<decimal> TerminalID { get; set; }
    }
}
