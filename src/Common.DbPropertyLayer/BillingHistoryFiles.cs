/*
 * Carries one billing history record as virtual auto-properties with no logic: a bank key, the
 * file text and a serialized string form of it, settlement and creation dates, a settlement type
 * and an optional invoice number.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class BillingHistoryFiles
    {
        public virtual long Id { get; set; }
        public virtual long BankId { get; set; }
        public virtual string FileContent { get; set; }
        public virtual string FileDataSerialized { get; set; }
        public virtual DateTime SettlementDate { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual int SettlementTypeId { get; set; }
        public virtual int? InvoiceNumber { get; set; }
    }
}
