/*
 * Holds one app version entry: version number as text, a force-update flag, creation time and
 * theme name.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class AppVersion
    {
        public virtual int Id { get; set; }
        /// <summary>
        /// VersionNo is a string, so ordering versions needs parsing, because a text compare puts
        /// "1.10" before "1.9".
        /// </summary>
        public virtual string VersionNo { get; set; }

        public virtual bool ForceUpdate { get; set; }

        public virtual DateTime CreateDate { get; set; }

        public virtual string ThemeName { get; set; }

        
    }
}
