/*
 * Extends MerchantRequestMessage with TotalCount, a FullName and a UserName.
 */
namespace Common.DbPropertyLayer
{
    public class SearchSupportTicketMessage : MerchantRequestMessage
    {
        public virtual int TotalCount { get; set; }
        public string FullName { get; set; }
        public string UserName { get; set; }
    }
}
