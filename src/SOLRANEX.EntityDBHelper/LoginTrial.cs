/*
 * Keeps a per-user count of login trials with the date of the last one. TrialCount starts at 0 on
 * a new instance.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public partial class LoginTrial
    {
        public long Id { get; set; }
        public int UserId { get; set; }
        public System.DateTime LastLoginDate { get; set; }
        public int TrialCount { get; set; }
    
        public virtual UserProfile UserProfile { get; set; }
    }
}
