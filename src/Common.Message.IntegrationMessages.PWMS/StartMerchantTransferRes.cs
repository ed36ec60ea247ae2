/*
 * Reply to the start of a transfer: the int TxnId used by the confirm and status requests, a QR
 * token and ISO QR string, the merchant name and the receiver country id.
 */
namespace Common.Message.IntegrationMessages.PWMS
{
    public class StartMerchantTransferRes : PWMSIntegrationResponseBase
    {
        public int TxnId { get; set; }
        public string QRToken { get; set; }
        public string MName { get; set; }
        public long ReceiverCountryId { get; set; }
        public string ISOQR { get; set; }

    }
}
