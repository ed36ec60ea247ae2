/*
 * Links a RoleId to a MenuId with an int Order, under its own long Id.
 */
namespace Common.DbPropertyLayer
{
    public class RoleMenu
    {
        public virtual long Id { get; set; }
        public virtual int RoleId { get; set; }
        public virtual long MenuId { get; set; }
        public virtual int Order { get; set; }
    }
}
