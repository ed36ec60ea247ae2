/*
 * A file stored as raw bytes, with name, upload date, a required category link and a flag for
 * whether it is terminal specific.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class TerminalFile
    {
        public int ID { get; set; }
        public string FileName { get; set; }
        public byte[] FileContent { get; set; }
        public System.DateTime UploadDate { get; set; }
        public bool IsTerminalSpecific { get; set; }
        public int TerminalFileCategoryId { get; set; }
    
        public virtual FileCategory FileCategory { get; set; }
    }
}
