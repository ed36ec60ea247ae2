/*
 * Holds a user id with a last-login date and an int TrialCount.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class LoginTrial
    {
        public virtual long Id { get; set; }
        public virtual int UserId { get; set; }
        public virtual DateTime LastLoginDate { get; set; }
        public virtual int TrialCount { get; set; }
    }
}
