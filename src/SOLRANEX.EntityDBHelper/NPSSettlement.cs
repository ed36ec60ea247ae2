/*
 * Marks one settlement run for a bank by date and the last transaction it covered.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class NPSSettlement
    {
        public long Id { get; set; }
        public System.DateTime SettlementDate { get; set; }
        /// <summary>
        /// Nullable, so a run can be stored with no last transaction.
        /// </summary>
        public Nullable<long> LastTransactionId { get; set; }
        public Nullable<long> BankId { get; set; }
    
        public virtual Bank Bank { get; set; }
        public virtual Transaction Transaction { get; set; }
    
    }
}
