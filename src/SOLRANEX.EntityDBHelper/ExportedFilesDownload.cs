/*
 * Entity that tracks an exported file for a user by name and full path, with an optional numeric
 * status and optional creation and update times.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class ExportedFilesDownload
    {
        public long Id { get; set; }
        public string ExportFileName { get; set; }
        public string ExportFileFullPath { get; set; }
        public int UserId { get; set; }
        public Nullable<int> Status { get; set; }
        public Nullable<System.DateTime> CreateDate { get; set; }
        public Nullable<System.DateTime> UpdateDate { get; set; }
    }
}
