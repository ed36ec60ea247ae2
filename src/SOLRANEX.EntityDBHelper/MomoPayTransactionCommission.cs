/*
 * Stores one commission amount for a transaction.
 */
namespace SOLRANEX.EntityDBHelper
{
    public partial class MomoPayTransactionCommission
    {
        public long Id { get; set; }
        public long TransactionId { get; set; }
        public decimal CommissionAmount { get; set; }
    }
}
