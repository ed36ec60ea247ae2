/*
 * Ties a Bin string for one bank to one host, both ids required, with Bank and Host navigations
 * for the two.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class TransactionRoute
    {
        public long Id { get; set; }
        public long BankId { get; set; }
        public int HostRefId { get; set; }
        public string Bin { get; set; }
    
        public virtual Bank Bank { get; set; }
        public virtual Host Host { get; set; }
    }
}
