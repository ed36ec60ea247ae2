/*
 * Base for the request bodies; ToString serializes the runtime object with Json.NET, so every
 * subclass's members appear in the text.
 */
using static Common.Constants.TransactionSearch;

namespace Common.Message.IntegrationMessages.CyberSource
{
    public class CyberSourceReq : ExternalRequestBase
    {
        public override string ToString()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    }
}
