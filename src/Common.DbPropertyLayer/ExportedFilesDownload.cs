/*
 * Tracks one exported file for a user: its name, full path, status, and creation and update times.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class ExportedFilesDownload
    {
        public virtual long Id { get; set; }
        /// <summary>
        /// Status is nullable, so null is distinct from any status value that has been set.
        /// </summary>
        public virtual int? Status { get; set; }
        public virtual DateTime? CreateDate { get; set; }
        public virtual DateTime? UpdateDate { get; set; }
        public virtual int UserId { get; set; }
        public virtual string ExportFileName { get; set; }
        public virtual string ExportFileFullPath { get; set; }
    }
}
