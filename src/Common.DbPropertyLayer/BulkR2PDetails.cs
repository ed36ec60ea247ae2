/*
 * Two shapes for rows of a bulk R2P upload. BulkR2PDetailsSearch is a slimmer row that adds
 * TotalCount and RowNum, while BulkR2PDetails holds the full row, including fee, label, purpose
 * and reference fields. Both keep TransactionAmount as text and link to their header through
 * BulkR2PMasterId.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class BulkR2PDetailsSearch
    {
        public virtual long Id { get; set; }
        public virtual long BulkR2PMasterId { get; set; }
        public virtual int MerchantRefId { get; set; }       
        public virtual string ReceiverId { get; set; }
        /// <summary>
        /// TransactionAmount is text, so parse it with a fixed culture before any arithmetic.
        /// </summary>
        public virtual string TransactionAmount { get; set; }      
        /// <summary>
        /// RecordStatus is a non-nullable int in both classes and reads 0 until it is set.
        /// </summary>
        public virtual int RecordStatus { get; set; }
        public virtual string ValidationMessage { get; set; }
        public virtual string InsertionMessage { get; set; }
        public virtual DateTime? CreateDate { get; set; }
        public virtual DateTime? UpdateDate { get; set; }
        /// <summary>
        /// TransactionId is nullable, so it holds null until a transaction id is assigned.
        /// </summary>
        public virtual long? TransactionId { get; set; }
        public virtual int TotalCount { get; set; }
        public virtual int RowNum { get; set; }
    }

    public class BulkR2PDetails
    {
        public virtual long Id { get; set; }
        public virtual long BulkR2PMasterId { get; set; }
        public virtual int MerchantRefId { get; set; }
        public virtual string ReceiverId { get; set; }
        public virtual string TransactionAmount { get; set; }
        /// <summary>
        /// TipsEnabled and both convenience fee fields are strings, so a percentage such as "2.5"
        /// must be parsed before it can be applied to an amount.
        /// </summary>
        public virtual string TipsEnabled { get; set; }
        public virtual string FixedConvenienceFees { get; set; }
        public virtual string PercentageConvenienceFees { get; set; }
        public virtual string BillNumber { get; set; }
        public virtual string MobileNumber { get; set; }
        public virtual string StoreLabel { get; set; }
        public virtual string LoyaltyNumber { get; set; }
        public virtual string ReferenceLabel { get; set; }
        public virtual string CustomerLabel { get; set; }
        public virtual string TerminalLabel { get; set; }
        public virtual string PurposeOfTransaction { get; set; }
        public virtual int RecordStatus { get; set; }
        public virtual string ValidationMessage { get; set; }
        public virtual string InsertionMessage { get; set; }
        public virtual DateTime? CreateDate { get; set; }
        public virtual DateTime? UpdateDate { get; set; }
        /// <summary>
        /// The full row carries QROrderId where the search row carries TransactionId, and this
        /// class does not relate the two.
        /// </summary>
        public virtual long? QROrderId { get; set; }
        public virtual int RowNum { get; set; }
        public virtual string TransactionReference { get; set; }
    }
}
