/*
 * Links a role to a menu entry with a display order; Menu is the navigation property for the
 * linked menu.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class RoleMenu
    {
        public long Id { get; set; }
        public int RoleId { get; set; }
        public long MenuId { get; set; }
        public int Order { get; set; }
    
        public virtual Menu Menu { get; set; }
    }
}
