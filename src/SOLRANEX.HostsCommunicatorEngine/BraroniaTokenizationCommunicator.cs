/*
 * Posts a JSON body to the tokenization host and returns the parsed JSON reply. One shared
 * HttpClient serves every call, and SendRequest sets Accept-Language to ar or en from the caller's
 * language.
 */
using System;
using System.Net.Http;
using System.Text;
using Common.Constants;
using Framework.Manager;
using Newtonsoft.Json;

namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>
    /// Client of the Braronia tokenization host: posts a request as JSON to the host's address (configuration
    /// parameter BraroniaTokenizationUrl) followed by the controller's and the action's names, in the caller's
    /// language, and reads the JSON answer.
    /// </summary>
    public class BraroniaTokenizationCommunicator
    {
        /// <summary>
        /// Shared by all calls so connections are reused; a reply slower than 60 seconds makes
        /// SendAsync fail, and .Result raises that as an AggregateException.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        public static BraroniaTokenizationCommunicator Instance { get; } = new BraroniaTokenizationCommunicator();

        private BraroniaTokenizationCommunicator()
        {
        }

        public T SendRequest<T>(object request, BraroniaTokenizationCommunicatorControllers controller, BraroniaTokenizationCommunicatorActions action,
            CUBELang language = CUBELang.EN)
        {
            string controllerName = controller.ToString();
            // Example: MerchantController becomes Merchant; TrimEnd drops the base URL's trailing
            // slashes, so the address becomes base/Merchant/Create.
            if (controllerName.EndsWith("Controller", StringComparison.Ordinal))
                controllerName = controllerName.Substring(0, controllerName.Length - "Controller".Length);
            string address = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.BraroniaTokenizationUrl).TrimEnd('/')
                + "/" + controllerName + "/" + action;
            using (var message = new HttpRequestMessage(HttpMethod.Post, address))
            {
                message.Content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                // Four spellings of Arabic map to ar; any other language, including the default
                // EN, sends en.
                bool arabic = language == CUBELang.Arabic || language == CUBELang.AR || language == CUBELang.ar || language == CUBELang.ARABIC;
                message.Headers.AcceptLanguage.ParseAdd(arabic ? "ar" : "en");
                using (HttpResponseMessage response = Client.SendAsync(message).Result)
                {
                    // A non-success status throws before the body is read; .Result blocks the
                    // calling thread until the reply arrives or the timeout passes.
                    response.EnsureSuccessStatusCode();
                    return JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result);
                }
            }
        }
    }
}
