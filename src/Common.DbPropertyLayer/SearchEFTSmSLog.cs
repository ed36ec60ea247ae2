/*
 * SearchSmsLog adds TotalCount and BankName to the fields inherited from SmsLog.
 */
namespace Common.DbPropertyLayer
{
    public class SearchSmsLog : SmsLog
    {
        public virtual int TotalCount { get; set; }
        public string BankName { get; set; }
    }
}
