/*
 * Carries a subset of BulkDisputeMaster fields, with the same names and types, for listing
 * uploaded dispute files.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class SearchBulkDisputeMaster
    {
        public virtual int Id { get; set; }
        public virtual string FileName { get; set; }
        public virtual string FilePath { get; set; }
        public virtual int Status { get; set; }
        public virtual int RecordsCount { get; set; }
        public virtual DateTime CreateDate { get; set; }
    }
}
