/*
 * One transaction row for a fraud report: merchant, acquirer, transaction and terminal ids, date,
 * card fields, response code, type, an original transaction link, amount parts and a network
 * reference.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class TransactionFraudReport
    {
        public virtual string MerchantId { get; set; }
        public virtual string AcquirerID { get; set; }
        public virtual long SystemTransactionID { get; set; }
        public virtual DateTime? TransactionDate { get; set; }
        public virtual string PAN { get; set; }
        public virtual string Currency { get; set; }
        public virtual string TerminalID { get; set; }
        /// <summary>
        /// TerminalType is a long while TransactionType is an int.
        /// </summary>
        public virtual long TerminalType { get; set; }
        public virtual string AuthResponseCode { get; set; }
        public virtual int TransactionType { get; set; }
        /// <summary>
        /// OriginalTransactionID is nullable and holds null when no earlier transaction is linked.
        /// </summary>
        public virtual long? OriginalTransactionID { get; set; }
        /// <summary>
        /// The amount parts are nullable and are not derived from one another here, so
        /// TransactionNetAmount is read as stored.
        /// </summary>
        public virtual decimal? TransactionAmount { get; set; }
        public virtual decimal? TipsorConvFees { get; set; }
        public virtual decimal? MDRValue { get; set; }
        public virtual decimal? AcquirerFees { get; set; }
        public virtual decimal? ConsumerAmount { get; set; }
        public virtual decimal? TransactionNetAmount { get; set; }
        public virtual string NetworkReferenceNumber { get; set; }
        public virtual string NPSEncryptedCardNo { get; set; }
    }
}
