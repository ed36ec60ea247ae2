/*
 * Response to a bank notification, carrying the same Header and Body types as the request together
 * with a Response that holds the result code and message.
 */
namespace Common.Message.IntegrationMessages.BankNotificationManagement
{
    public class SendBankNotificationRes : ExternalResponseBase
    {
        public Header Header { get; set; }
        public Body Body { get; set; }
        public Response Response { get; set; }
    }
}
