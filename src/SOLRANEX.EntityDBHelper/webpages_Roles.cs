/*
 * A role row: its numeric id and its name.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class webpages_Roles
    {
        public int RoleId { get; set; }
        public string RoleName { get; set; }
    }
}
