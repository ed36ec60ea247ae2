using Common.Constants;
using Framework.Manager;
using Newtonsoft.Json;
using RestSharp;

namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>
    /// Client of the AlleRio REST API: posts a request as JSON to the API's address (configuration parameter
    /// AlleRioURL) followed by the action's path, and answers the HTTP response.
    /// </summary>
    public class AlleRioCommunicator
    {
        /// <summary>
        /// One shared instance; the private constructor keeps others from being made.
        /// </summary>
        public static AlleRioCommunicator Instance { get; } = new AlleRioCommunicator();

        private AlleRioCommunicator()
        {
        }

        public IRestResponse SendRequest(object request, string action)
        {
            // Trims slashes so the base and the action join with one, e.g. "a/" and "/b" give
            // "a/b".
            var client = new RestClient(SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.AlleRioURL).TrimEnd('/') + "/" + action.TrimStart('/'));
            var restRequest = new RestRequest(Method.POST);
            restRequest.AddParameter("application/json", JsonConvert.SerializeObject(request), ParameterType.RequestBody);
            // RestSharp's Execute returns HTTP errors as a response rather than throwing, so
            // callers must check its status.
            return client.Execute(restRequest);
        }
    }
}
