/*
 * Records a version number with its creation date, an optional force-update flag and a theme name.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class AppVersion
    {
        public int Id { get; set; }
        public string VersionNo { get; set; }
        public bool? ForceUpdate { get; set; }
        public DateTime CreateDate { get; set; }
        public string ThemeName { get; set; }
    }
}
