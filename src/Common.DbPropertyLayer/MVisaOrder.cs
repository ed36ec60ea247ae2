/*
 * One mVisa order: amount, date, terminal node, an OrderId string and an int Status;
 * mVisaTransactionId stays null until a transaction id is set.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class mVisaOrder
    {
        public virtual long Id { get; set; }
        public virtual decimal Amount { get; set; }
        public virtual DateTime Date { get; set; }
        public virtual int TerminalNodeId { get; set; }
        public virtual string OrderId { get; set; }
        public virtual int Status { get; set; }
        public virtual Nullable<long> mVisaTransactionId { get; set; }
    }
}
