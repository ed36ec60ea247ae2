/*
 * Extends TerminalMerchantBatch with TotalCount, the merchant name and id as strings, and a
 * decimal TerminalId.
 */
namespace Common.DbPropertyLayer
{
    public class SearchMerchantBatch : TerminalMerchantBatch
    {
        public virtual int TotalCount { get; set; }
        public virtual string MerchantName { get; set; }
        public virtual string MerchantId { get; set; }
        public virtual decimal TerminalId { get; set; }
    }
}
