/*
 * Response from the FDSoap order call, holding an untyped Response object and the raw XML text;
 * ToString renders all public properties, ResponseXML included, as a single JSON string.
 */
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.FDSoap
{
    public class OrderRequestRes : ExternalResponseBase
    {
        public object Response { get; set; }
        public string ResponseXML { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
