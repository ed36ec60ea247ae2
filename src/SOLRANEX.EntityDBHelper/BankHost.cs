/*
 * Links a bank to a host by number, records when the link was made, and gathers the MiGS and MPGS
 * accounts under that link.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    using System.Collections.Generic;
    
    public class BankHost
    {
        public long Id { get; set; }
        public int HostRefId { get; set; }
        public long BankId { get; set; }
        public System.DateTime CreateDate { get; set; }
    
        public virtual Bank Bank { get; set; }
        public virtual Host Host { get; set; }
        public virtual ICollection<MiGSAccount> MiGSAccounts { get; set; }
        public virtual ICollection<MPGSAccount> MPGSAccounts { get; set; }

        /// <summary>
        /// Starts both account collections as empty HashSets, so neither is null on a new object.
        /// </summary>
        public BankHost()
        {
            this.MiGSAccounts = new HashSet<MiGSAccount>();
            this.MPGSAccounts = new HashSet<MPGSAccount>();
        }
    }
}
