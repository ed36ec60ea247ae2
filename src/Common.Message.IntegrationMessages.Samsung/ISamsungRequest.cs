/*
 * Base for request types whose ToString gives JSON via Newtonsoft, skipping every property left at
 * its default value.
 */
using Common.Constants;
using Newtonsoft.Json;
using static Common.Constants.SamsungConstants;

namespace Common.Message.IntegrationMessages.Samsung
{
    public class SharedReq : ExternalRequestBase
    {
        public override string ToString()
        {
            var settings = new JsonSerializerSettings() { DefaultValueHandling = DefaultValueHandling.Ignore };
            return JsonConvert.SerializeObject(this, settings);
        }
    }
}
