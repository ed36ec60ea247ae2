/*
 * Holds the message fields of one mVisa transaction, such as entry mode, acquirer, names, consumer
 * PAN and reference number. It links to an optional transaction and owns the mVisa orders that
 * point to it.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class mVisaTransaction
    {
        public mVisaTransaction()
        {
            // Starts empty so orders can be attached before saving.
            this.mVisaOrders = new HashSet<mVisaOrder>();
        }
    
        public long Id { get; set; }
        public Nullable<System.DateTime> LocalDate { get; set; }
        public string B62 { get; set; }
        public string versions { get; set; }
        public string MerchantType { get; set; }
        public string POSEntryMode { get; set; }
        public string POSCondCode { get; set; }
        public string AcquirerCode { get; set; }
        public Nullable<long> TransactionId { get; set; }
        public string mVisaMerchantName { get; set; }
        public string mVisaTerminalName { get; set; }
        public string ConsumerPAN { get; set; }
        public string ReferenceNumber { get; set; }
        public Nullable<int> StatusId { get; set; }
        /// <summary>
        /// Nullable, so it has three states, and null is not the same as false.
        /// </summary>
        public Nullable<bool> IsShadowBalanceUpdated { get; set; }
    
        public virtual ICollection<mVisaOrder> mVisaOrders { get; set; }
        public virtual Transaction Transaction { get; set; }
    }
}
