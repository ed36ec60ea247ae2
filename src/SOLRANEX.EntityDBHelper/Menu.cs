/*
 * A menu entry naming a controller, action and area, with an image URL and title. Menu1 and Menu2
 * are both of type Menu, so an entry refers to at most one other Menu and holds a set of Menus,
 * alongside its RoleMenus.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    using System.Collections.Generic;
    
    public partial class Menu
    {
        public Menu()
        {
            this.Menu1 = new HashSet<Menu>();
            this.RoleMenus = new HashSet<RoleMenu>();
        }
    
        public long Id { get; set; }
        public string Controller { get; set; }
        public string Action { get; set; }
        public string Area { get; set; }
        public string ImageURL { get; set; }
        public string Title { get; set; }
        public Nullable<long> MenuId { get; set; }
        /// <summary>
        /// IsDeleted is a nullable bool here, so null, false and true are three distinct stored
        /// values, and a new Menu starts as null.
        /// </summary>
        public Nullable<bool> IsDeleted { get; set; }
    
        public virtual ICollection<Menu> Menu1 { get; set; }
        public virtual Menu Menu2 { get; set; }
        public virtual ICollection<RoleMenu> RoleMenus { get; set; }
    }
}
