/*
 * Response to an EPG finalization, which returns an EPGFinalizationTransaction rather than an
 * EPGTransaction.
 */
namespace Common.Message.IntegrationMessages.EPG
{
    public class FinalizationRes : EPGRes
    {
        public EPGFinalizationTransaction Transaction { get; set; }
    }
}
