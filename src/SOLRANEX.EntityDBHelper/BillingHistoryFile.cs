/*
 * Keeps a bank's billing file for one settlement date and type: its raw content, a second string
 * of serialized data, and an optional invoice number.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public class BillingHistoryFile
    {
        public long Id { get; set; }
        public long BankId { get; set; }
        public string FileContent { get; set; }
        public string FileDataSerialized { get; set; }
        public System.DateTime SettlementDate { get; set; }
        public System.DateTime CreateDate { get; set; }
        public int SettlementTypeId { get; set; }
        public Nullable<int> InvoiceNumber { get; set; }
    
        public virtual Bank Bank { get; set; }
    }
}
