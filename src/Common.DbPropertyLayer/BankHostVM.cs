/*
 * Extends BankHost with host name, enabled flag and message format ID, so one object carries both
 * sets.
 */
namespace Common.DbPropertyLayer
{
    public class BankHostVM : BankHost
    {
        public virtual string HostName { get; set; }
        public virtual bool IsEnabled { get; set; }
        public virtual int CommunicationMessageFormatId { get; set; }
    }
}
