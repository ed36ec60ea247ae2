/*
 * Stores the extra fields of an mVisa transaction: a B62 value, versions, merchant type, POS entry
 * and condition codes, an acquirer code, the linked TransactionId, merchant and terminal names,
 * the consumer PAN, a reference number, a status id, and a shadow-balance flag.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class mVisaTransaction
    {
        public virtual Int64 Id { get; set; }
        public virtual string B62 { get; set; }
        public virtual string versions { get; set; }
        public virtual string MerchantType { get; set; }
        public virtual string POSEntryMode { get; set; }
        public virtual string POSCondCode { get; set; }
        public virtual string AcquirerCode { get; set; }
        public virtual Nullable<Int64> TransactionId { get; set; }
        public virtual string mVisaMerchantName { get; set; }
        public virtual string mVisaTerminalName { get; set; }
        public virtual string ConsumerPAN { get; set; }
        public virtual string ReferenceNumber { get; set; }
        public virtual Int32 StatusId { get; set; }
        public virtual bool IsShadowBalanceUpdated { get; set; }
    }
}
