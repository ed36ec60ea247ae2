/*
 * Logs one login trial for a user with its time, IP address and notes, plus an IsUserReset flag
 * that is false on a new instance.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public partial class LoginTrialsDetail
    {
        public long Id { get; set; }
        public int UserId { get; set; }
        public System.DateTime DateTime { get; set; }
        public string IpAddress { get; set; }
        public string Notes { get; set; }
        public bool IsUserReset { get; set; }
    
        public virtual UserProfile UserProfile { get; set; }
    }
}
