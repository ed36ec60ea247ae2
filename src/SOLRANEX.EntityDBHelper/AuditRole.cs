/*
 * Pairs a role id with an audit role id under its own Id.
 */
namespace SOLRANEX.EntityDBHelper
{
    public partial class AuditRole
    {
        public int Id { get; set; }
        public int RoleId { get; set; }
        public int AuditRoleId { get; set; }
    }
}
