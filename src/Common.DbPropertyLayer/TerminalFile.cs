/*
 * Stores an uploaded file's name and raw bytes, with its upload date, its category id and whether
 * it is terminal-specific.
 */
namespace Common.DbPropertyLayer
{
    public class TerminalFile
    {
        public virtual int ID { get; set; }
        public virtual string FileName { get; set; }
        public virtual byte[] FileContent { get; set; }
        public virtual System.DateTime UploadDate { get; set; }
        public virtual bool IsTerminalSpecific { get; set; }
        public virtual int TerminalFileCategoryId { get; set; }
    }
}
