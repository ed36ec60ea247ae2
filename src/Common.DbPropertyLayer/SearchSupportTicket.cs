/*
 * Extends MerchantRequest with TotalCount and display fields: severity and request type names,
 * terminal id, merchant name and id, and creator name.
 */
namespace Common.DbPropertyLayer
{
    public class SearchSupportTicket : MerchantRequest
    {
        public virtual int TotalCount { get; set; }
        public string SeverityTypeName { get; set; }
        public string RequestTypeName { get; set; }
        public long TerminalId { get; set; }
        public string MerchantName { get; set; }
        public string CreatorName { get; set; }
        public decimal MerchantId { get; set; }
    }
}
