/*
 * Heads one uploaded terminal file for a bank with its file name and path, status, user and a
 * stored terminal count, and gathers the terminals and bulk actions tied to it.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    using System.Collections.Generic;
    
    public class BulkTerminalMaster
    {
        public long Id { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public Nullable<int> Status { get; set; }
        public Nullable<System.DateTime> CreateDate { get; set; }
        public Nullable<System.DateTime> UpdateDate { get; set; }
        public int UserId { get; set; }
        public long BankId { get; set; }
        public int TerminalCount { get; set; }
    
        public virtual ICollection<BulkAction> BulkActions { get; set; }
        public virtual ICollection<Terminal> Terminals { get; set; }

        /// <summary>
        /// Collections start empty rather than null; TerminalCount is not kept in step with
        /// Terminals.
        /// </summary>
        public BulkTerminalMaster()
        {
            this.BulkActions = new HashSet<BulkAction>();
            this.Terminals = new HashSet<Terminal>();
        }
    }
}
