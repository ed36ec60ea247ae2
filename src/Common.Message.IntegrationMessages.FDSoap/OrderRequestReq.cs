/*
 * Request to the FDSoap order call with an untyped payload; ToString renders this object,
 * including its inherited public members, as JSON.
 */
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.FDSoap
{
    public class OrderRequestReq: ExternalRequestBase
    {
        public object Request { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
