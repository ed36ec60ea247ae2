/*
 * Adds a Response string and an optional EPG transaction type to ExternalResponseBase.
 */
using Common.Constants;

namespace Common.Message.IntegrationMessages.EPG
{
    public class EPGRes : ExternalResponseBase
    {
        public string Response { get; set; }
        public EPGConstants.TrasnactionType? EPGTxnTypeId { get; set; }
    }
}
