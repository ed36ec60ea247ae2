/*
 * A batch for one merchant on one terminal node, with a decimal BatchId, an int Status, optional
 * open and close times and a ClosedBy string.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class TerminalMerchantBatch
    {
        public long Id { get; set; }
        public int NodeId { get; set; }
        public int MerchantRefId { get; set; }
        public decimal BatchId { get; set; }
        public int Status { get; set; }
        public Nullable<System.DateTime> OpenDate { get; set; }
        public Nullable<System.DateTime> CloseDate { get; set; }
        public string ClosedBy { get; set; }
    
        public virtual Merchant Merchant { get; set; }
    }
}
