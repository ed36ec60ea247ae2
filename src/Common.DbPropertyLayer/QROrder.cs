/*
 * Stores a QR order with internal and external ids, a validity value, merchant and terminal
 * references, order and bill numbers, free-form additional data, and a linked transaction id and
 * reference.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class QROrder
    {
        public virtual Int64 Id { get; set; }
        public virtual Nullable<long> mVisaOrderId { get; set; }
        public virtual Nullable<Int32> PWMSTxnId { get; set; }
        public virtual Nullable<Int64> Validity { get; set; }
        public virtual string MerchantReference { get; set; }
        public virtual Nullable<Int32> MerchantRefId { get; set; }
        public virtual Nullable<Int32> TerminalNodeId { get; set; }
        public virtual string OrderId { get; set; }
        public virtual string BillNumber { get; set; }
        
        public virtual string AdditionalDataField { get; set; }
        public virtual Nullable<long> TransactionId { get; set; }
        public virtual string TransactionReference { get; set; }
        public virtual Nullable<Int32> ReqTerminalNodeId { get; set; }
        /// <summary>
        /// Unlike the other fields here, OrderSource is not nullable and reads 0 when never set.
        /// </summary>
        public virtual Int32 OrderSource { get; set; }




    }
}
