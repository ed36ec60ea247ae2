/*
 * Extends EPGTransaction's result fields with a single CardNumber string.
 */
namespace Common.Message.IntegrationMessages.EPG
{
    public class EPGFinalizationTransaction : EPGTransaction
    {
        public string CardNumber { get; set; }
    }
}
