/*
 * Describes one menu entry by controller, action, area, image URL and title. MenuId is a nullable
 * long on the same type, and IsDeleted flags the entry.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class Menu
    {
        public virtual long Id { get; set; }
        public virtual string Controller { get; set; }
        public virtual string Action { get; set; }
        public virtual string Area { get; set; }
        public virtual string ImageUrl { get; set; }
        public virtual string Title { get; set; }
        public virtual long? MenuId { get; set; }
        public virtual bool IsDeleted { get; set; }
    }
}
