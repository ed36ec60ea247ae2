/*
 * Extends Terminal with a transaction count and a decimal transaction amount.
 */
namespace Common.DbPropertyLayer
{
    public class TerminalActvity : Terminal
    {
        public int TransactionsCount { get; set; }
        public decimal TransactionsAmount { get; set; }

    }
}
