/*
 * Groups the string fields of one EPG transaction result; EPGFinalizationTransaction derives from
 * it and RegistrationRes holds one.
 */
namespace Common.Message.IntegrationMessages.EPG
{
    public class EPGTransaction
    {
        public string TransactionID { get; set; }
        public string ResponseCode { get; set; }
        public string ResponseDescription { get; set; }
        public string ApprovalCode { get; set; }
        public string PaymentPage { get; set; }
    }
}
