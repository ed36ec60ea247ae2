/*
 * Maps an int OrderId to an int TransactionNo.
 */
namespace Common.DbPropertyLayer
{
    public class MPGSTransactionOrder
    {
        public virtual int OrderId { get; set; }
        public virtual int TransactionNo { get; set; }
    }
}
