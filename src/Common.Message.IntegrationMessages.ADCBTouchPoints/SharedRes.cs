using Common.Constants;

namespace Common.Message.IntegrationMessages.ADCBTouchPoints
{
    /// <summary>An ADCB touch points answer as received: its kind and its JSON text.</summary>
    public class SharedRes<T> : ExternalResponseBase
    {
        public ADCBTouchPointConstants.TrasnactionType TrasnactionType { get; set; }
        public string ResponseStr { get; set; }
        public T Response { get; set; }
    }
}
