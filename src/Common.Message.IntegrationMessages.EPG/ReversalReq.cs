/*
 * Request for an EPG reversal, wrapping an EPGReversal that adds amount, currency and transaction
 * ID to the shared request fields.
 */
namespace Common.Message.IntegrationMessages.EPG
{
    public class ReversalReq : EPGReq
    {
        public EPGReversal Reversal { get; set; }
    }

    public class EPGReversal : SharedReq
    {
        public string Amount { get; set; }
        public string Currency { get; set; }
        public string TransactionID { get; set; }
    }
}
