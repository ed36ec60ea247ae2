/*
 * Holds one row of a bulk R2P upload, keeping every input field, amounts and fees included, as raw
 * strings, together with a record status, validation and insertion messages, its row number and
 * the QROrder it is linked to.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public class BulkR2PDetails
    {
        public long Id { get; set; }
        public int BulkR2PMasterId { get; set; }
        public string ReceiverId { get; set; }
        /// <summary>
        /// Amounts, fees and TipsEnabled are strings, so they must be parsed before use and may
        /// hold text that is not a number.
        /// </summary>
        public string TransactionAmount { get; set; }
        public string TipsEnabled { get; set; }
        public string FixedConvenienceFees { get; set; }
        public string PercentageConvenienceFees { get; set; }
        public string BillNumber { get; set; }
        public string MobileNumber { get; set; }
        public string StoreLabel { get; set; }
        public string LoyaltyNumber { get; set; }
        public string ReferenceLabel { get; set; }
        public string CustomerLabel { get; set; }
        public string TerminalLabel { get; set; }
        public string PurposeOfTransaction { get; set; }
        public Nullable<int> RecordStatus { get; set; }
        public string ValidationMessage { get; set; }
        public string InsertionMessage { get; set; }
        public Nullable<System.DateTime> CreateDate { get; set; }
        public Nullable<System.DateTime> UpdateDate { get; set; }
        /// <summary>
        /// Nullable, so a row can exist with no order.
        /// </summary>
        public Nullable<long> QROrderId { get; set; }
        public int RowNum { get; set; }
        public string TransactionReference { get; set; }
    
        public virtual QROrder QROrder { get; set; }
    }
}
