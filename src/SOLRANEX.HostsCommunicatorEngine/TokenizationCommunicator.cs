using System;
using System.Net.Http;
using System.Text;
using Common.Constants;
using Framework.Manager;
using Newtonsoft.Json;

namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>
    /// Client of the tokenization host, which keeps the card numbers of payments and answers tokens for them: posts a
    /// request as JSON to the host's address (configuration parameter TokenizationUrl) followed by the action's name, in
    /// the caller's language, and reads the JSON answer.
    /// </summary>
    public class TokenizationCommunicator
    {
        /// <summary>
        /// One client serves every request, and its 60-second timeout bounds each whole send.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        public static TokenizationCommunicator Instance { get; } = new TokenizationCommunicator();

        private TokenizationCommunicator()
        {
        }

        public T SendRequest<T>(object request, TokenizationCommunicatorActions action, CUBELang language = CUBELang.EN)
        {
            // A configured address that ends in '/' still gives one slash before the action name,
            // e.g. ".../api/" + "CreatePaymentToken".
            string address = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.TokenizationUrl).TrimEnd('/') + "/" + action;
            using (var message = new HttpRequestMessage(HttpMethod.Post, address))
            {
                message.Content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                // Any of the enum's Arabic spellings sends "ar", and every other language sends
                // "en".
                bool arabic = language == CUBELang.Arabic || language == CUBELang.AR || language == CUBELang.ar || language == CUBELang.ARABIC;
                message.Headers.AcceptLanguage.ParseAdd(arabic ? "ar" : "en");
                // This blocks the calling thread, and a failed send surfaces wrapped in an
                // AggregateException.
                using (HttpResponseMessage response = Client.SendAsync(message).Result)
                {
                    response.EnsureSuccessStatusCode();
                    return JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result);
                }
            }
        }
    }
}
