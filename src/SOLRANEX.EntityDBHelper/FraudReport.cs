/*
 * Entity for a fraud report entry with its insertion date, an optional report date and an optional
 * bank link.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class FraudReport
    {
        public long Id { get; set; }
        public System.DateTime InsertionDate { get; set; }
        public Nullable<long> BankId { get; set; }
        public Nullable<System.DateTime> ReportDate { get; set; }
    
        public virtual Bank Bank { get; set; }
    }
}
