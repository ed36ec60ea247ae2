/*
 * Request for an EPG capture, in which CaptureReq wraps an EPGCapture that adds amount, currency
 * and transaction ID to the shared fields.
 */
namespace Common.Message.IntegrationMessages.EPG
{
    public class CaptureReq : EPGReq
    {
        public EPGCapture Capture { get; set; }
    }

    public class EPGCapture : SharedReq
    {
        public string Amount { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// This is a separate property from the inherited TransactionId, which differs from it only
        /// in letter case.
        /// </summary>
        public string TransactionID { get; set; }
    }
}
