/*
 * Describes an uploaded application version: its file name, binary data and MD5 text, GUID, dates,
 * deleted flag, and optional bank and terminal type, plus the terminals and terminal updates
 * linked to it.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class ApplicationVersion
    {
        /// <summary>
        /// Both collections start empty so terminals and update records can be added without null
        /// checks.
        /// </summary>
        public ApplicationVersion()
        {
            Terminals = new HashSet<Terminal>();
            TerminalApplicationsUpdates = new HashSet<TerminalApplicationsUpdate>();
        }

        public int Id { get; set; }
        public string VersionNo { get; set; }
        public string ApplicationFile { get; set; }
        public Guid VersionGUID { get; set; }
        public DateTime? UploadDate { get; set; }
        public DateTime? VersionDate { get; set; }
        public byte[] ApplicationData { get; set; }
        public string VersionMD5 { get; set; }
        public bool IsDeleted { get; set; }
        public long? BankId { get; set; }
        public int? TerminalType_Id { get; set; }

        public virtual TerminalType TerminalType { get; set; }
        public virtual Bank Bank { get; set; }
        public virtual ICollection<Terminal> Terminals { get; set; }
        public virtual ICollection<TerminalApplicationsUpdate> TerminalApplicationsUpdates { get; set; }
    }
}
