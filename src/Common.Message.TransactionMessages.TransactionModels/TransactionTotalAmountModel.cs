/*
 * Extends TransctionTotalAmount with a transaction type name and nullable fee settings: a
 * percentage with its minimum and maximum, and a flat fee.
 */
using Common.DbPropertyLayer;

namespace Common.Message.TransactionMessages.TransactionModels
{
    public class TransactionTotalAmountModel : TransctionTotalAmount
    {
        public string TransactionTypeName { get; set; }
        public decimal? Percentage { get; set; }
        public decimal? PercentMax { get; set; }
        public decimal? FlatFee { get; set; }
        public decimal? PercentMin { get; set; }
    }
}
