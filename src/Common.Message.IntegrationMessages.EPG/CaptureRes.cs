/*
 * Response to an EPG capture, which returns the resulting EPGTransaction.
 */
namespace Common.Message.IntegrationMessages.EPG
{
    public class CaptureRes : EPGRes
    {
        public EPGTransaction Transaction { get; set; }
    }
}
