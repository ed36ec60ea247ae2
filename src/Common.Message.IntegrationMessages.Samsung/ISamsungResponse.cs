/*
 * Response base whose ToString uses default Newtonsoft settings, so null properties are written,
 * unlike SharedReq output.
 */
using Common.Constants;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Common.Message.IntegrationMessages.Samsung
{
    public class SharedRes : ExternalResponseBase
    {
        public string Response { get; set; }
        public SamsungConstants.TrasnactionType SamsungTransactionType { get; set; }
        public override string ToString() => JsonConvert.SerializeObject(this);
    }
}
