/*
 * One row per password change of a user: the user, when, and the stored password value.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class UserPasswordHistory
    {
        public long Id { get; set; }
        public int UserId { get; set; }
        public System.DateTime ChangeDate { get; set; }
        public string UserPassword { get; set; }
    }
}
