/*
 * Request and response for an EPG refund. EPGRefund adds the same members as EPGCapture and
 * EPGReversal, and RefundRes returns an EPGTransaction.
 */
namespace Common.Message.IntegrationMessages.EPG
{
    public class RefundReq : EPGReq
    {
        public EPGRefund Refund { get; set; }
    }

    public class EPGRefund : SharedReq
    {
        public string Amount { get; set; }
        public string Currency { get; set; }
        public string TransactionID { get; set; }
    }

    public class RefundRes : EPGRes
    {
        public EPGTransaction Transaction { get; set; }
    }
}
