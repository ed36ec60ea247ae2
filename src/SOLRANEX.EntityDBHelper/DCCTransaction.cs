/*
 * Entity for a foreign-currency conversion whose currency, amount and rate are stored as strings,
 * linked to the transactions that use it.
 */
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class DCCTransaction
    {
        public DCCTransaction()
        {
            Transactions = new HashSet<Transaction>();
        }
        
        public long Id { get; set; }
        public string ForeignCurrency { get; set; }
        public string ForeignAmount { get; set; }
        public string ExchangeRate { get; set; }
    
        public virtual ICollection<Transaction> Transactions { get; set; }
    }
}
