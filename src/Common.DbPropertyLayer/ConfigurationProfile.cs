/*
 * Describes a stored configuration version with creation and last-modified dates and two MD5
 * strings, one for the version and one for its compressed form; the class computes none of them.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class ConfigurationProfile
    {
        public ConfigurationProfile()
        {

        }
        public virtual int Id { get; set; }
        public virtual Nullable<DateTime> CreatedDate { get; set; }
        public virtual string ConfigurationVersion { get; set; }
        public virtual Nullable<DateTime> LastModifiedDate { get; set; }
        public virtual string VersionMd5 { get; set; }
        public virtual string CompressedVersionMd5 { get; set; }
    }
}
