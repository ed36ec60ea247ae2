/*
 * Holds one QR order, with references, bill and extra data fields, the merchant and terminal ids,
 * an optional transaction and its source. It links to an mVisaOrder and owns any bulk detail rows.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class QROrder
    {
        public QROrder()
        {
            // Starts empty so bulk detail rows can be added before saving.
            this.BulkR2PDetails = new HashSet<BulkR2PDetails>();
        }
    
        public long Id { get; set; }
        public Nullable<long> mVisaOrderId { get; set; }
        public Nullable<int> PWMSTxnId { get; set; }
        public Nullable<long> Validity { get; set; }
        public string MerchantReference { get; set; }
        public Nullable<int> MerchantRefId { get; set; }
        /// <summary>
        /// TerminalNodeId and ReqTerminalNodeId are separate ids, which is why there are two
        /// Terminal references below; check the mapping to see which is which.
        /// </summary>
        public Nullable<int> TerminalNodeId { get; set; }
        public string OrderId { get; set; }
        public string BillNumber { get; set; }
        public string AdditionalDataField { get; set; }
        public Nullable<long> TransactionId { get; set; }
        public string TransactionReference { get; set; }
        public Nullable<int> ReqTerminalNodeId { get; set; }
        /// <summary>
        /// A required int, so a new order holds 0 here until it is set.
        /// </summary>
        public int OrderSource { get; set; }
    
        public virtual ICollection<BulkR2PDetails> BulkR2PDetails { get; set; }
        public virtual Merchant Merchant { get; set; }
        public virtual mVisaOrder mVisaOrder { get; set; }
        public virtual Terminal Terminal { get; set; }
        public virtual Terminal Terminal1 { get; set; }
        public virtual Transaction Transaction { get; set; }
    }
}
