using System;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    /// <summary>
    /// Summary description for Application Version
    /// </summary>
    public class ApplicationVersion
    {
        /// <summary>
        /// The RegularExpression checks on VersionNo and BankName run only when the object is
        /// validated, not on assignment. They allow letters, digits, space and . &amp; : ' - @.
        /// Null and empty strings pass, since the attribute checks only non-empty values; Required
        /// is needed to reject them.
        /// </summary>
        public ApplicationVersion()
        {
        }
        /// <summary>
        /// Id
        /// </summary>
        public virtual int Id { get; set; }

        /// <summary>
        /// Version No
        /// </summary>
        [RegularExpression(@"^([a-zA-Z0-9 \.\&\:\'\-\@]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string VersionNo { get; set; }

        /// <summary>
        /// Application File
        /// </summary>
        public virtual string ApplicationFile { get; set; }

        /// <summary>
        /// Version Guid
        /// </summary>
        public virtual Guid VersionGuid { get; set; }

        /// <summary>
        /// Upload Date
        /// </summary>
        public virtual DateTime? UploadDate { get; set; }

        /// <summary>
        /// Version Date
        /// </summary>
        public virtual DateTime? VersionDate { get; set; }

        /// <summary>
        /// Application Data
        /// </summary>
        public virtual Byte[] ApplicationData { get; set; }

        /// <summary>
        /// Version MD5
        /// </summary>
        public virtual string VersionMd5 { get; set; }

        /// <summary>
        /// Index to determine the logically deleted records
        /// </summary>
        public virtual bool IsDeleted { get; set; }

        /// <summary>
        /// bank Id
        /// </summary>
        public virtual long? BankId { get; set; }

        /// <summary>
        /// Bank name
        /// </summary>
        [RegularExpression(@"^([a-zA-Z0-9 \.\&\:\'\-\@]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string BankName { get; set; }

        /// <summary>
        /// TerminalType_Id
        /// </summary>
        public virtual int? TerminalType_Id { get; set; }
    }
}
