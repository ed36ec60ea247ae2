/*
 * Response to an EPG reversal, which carries the resulting EPGTransaction as the capture and
 * refund responses do.
 */
namespace Common.Message.IntegrationMessages.EPG
{
    public class ReversalRes : EPGRes
    {
        public EPGTransaction Transaction { get; set; }
    }
}
