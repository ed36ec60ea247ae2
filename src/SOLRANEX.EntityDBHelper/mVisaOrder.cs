/*
 * Holds one mVisa order with amount, date, terminal, order id and status, optionally tied to an
 * mVisaTransaction, and owns the QR orders that point to it.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class mVisaOrder
    {
        public mVisaOrder()
        {
            // Starts empty so QR orders can be attached at once.
            this.QROrders = new HashSet<QROrder>();
        }
    
        public long Id { get; set; }
        /// <summary>
        /// Decimal and nullable, unlike the long amounts used in other rows.
        /// </summary>
        public Nullable<decimal> Amount { get; set; }
        public Nullable<System.DateTime> Date { get; set; }
        public Nullable<int> TerminalNodeId { get; set; }
        public string OrderId { get; set; }
        public Nullable<int> Status { get; set; }
        public Nullable<long> mVisaTransactionId { get; set; }
    
        public virtual mVisaTransaction mVisaTransaction { get; set; }
        public virtual Terminal Terminal { get; set; }
        public virtual ICollection<QROrder> QROrders { get; set; }
    }
}
