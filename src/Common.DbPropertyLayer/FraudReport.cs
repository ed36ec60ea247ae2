/*
 * Marks one fraud report entry with an insertion date, an optional bank and an optional report
 * date.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class FraudReport
    {
        public virtual int Id { get; set; }
        public virtual DateTime InsertionDate { get; set; }     
        public virtual long? BankId { get; set; }
        public virtual DateTime? ReportDate { get; set; }
    }
}
