/*
 * Holds one push payment order for a merchant and terminal, with amount, currency, expiry,
 * reference, contact details and status. It links to a transaction and an optional original
 * transaction.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class PushPaymentOrder
    {
        public long Id { get; set; }
        public int MerchantRefId { get; set; }
        public int TerminalNodeId { get; set; }
        public long Amount { get; set; }
        /// <summary>
        /// A short code; the related currency row sits in Currency1, since the class can't have two
        /// members named Currency.
        /// </summary>
        public short Currency { get; set; }
        public System.DateTime ExpiryDateTime { get; set; }
        public string MerchantReference { get; set; }
        public int TxnType { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// TxnId and OriginalTxnId are both nullable and each has its own Transaction reference
        /// below.
        /// </summary>
        public Nullable<long> TxnId { get; set; }
        public string MobileNumber { get; set; }
        public string Email { get; set; }
        public Nullable<long> OriginalTxnId { get; set; }
        /// <summary>
        /// Both stamps are nullable, unlike ExpiryDateTime, which is required.
        /// </summary>
        public Nullable<System.DateTime> CreationTime { get; set; }
        public Nullable<System.DateTime> UpdateTime { get; set; }
    
        public virtual Currency Currency1 { get; set; }
        public virtual Transaction Transaction { get; set; }
        public virtual Transaction Transaction1 { get; set; }
    }
}
