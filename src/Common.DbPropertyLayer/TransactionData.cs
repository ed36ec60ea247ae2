/*
 * Adds a Currency string to everything Transaction holds.
 */
namespace Common.DbPropertyLayer
{
    public class TransactionData : Transaction
    {
        public virtual string Currency { get; set; }
    }
}
