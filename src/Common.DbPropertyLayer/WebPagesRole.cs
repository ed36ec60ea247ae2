/*
 * Pairs a role id with its role name.
 */
namespace Common.DbPropertyLayer
{
    public class WebPagesRole
    {
        public WebPagesRole() { }
        public virtual int RoleId { get; set; }
        public virtual string RoleName { get; set; }

    }
}
