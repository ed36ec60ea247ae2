using System;
using System.Net.Http;
using System.Text;
using Common.Constants;
using Framework.Manager;
using Newtonsoft.Json;

namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>
    /// Client of the PWMS wallet host: posts a request as JSON to the host's address (configuration parameter
    /// PWMSUrl) followed by the action's name, in the caller's language, and reads the JSON answer.
    /// </summary>
    public class PWMSCommunicator
    {
        /// <summary>
        /// One client serves every call; the 60-second timeout applies to each request.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        public static PWMSCommunicator Instance { get; } = new PWMSCommunicator();

        private PWMSCommunicator()
        {
        }

        public T SendRequest<T>(object request, PWMSCommunicatorActions action, CUBELang language = CUBELang.EN)
        {
            // TrimEnd avoids a double slash; the enum member's name is the last segment, so
            // renaming a member changes the address.
            string address = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.PWMSUrl).TrimEnd('/') + "/" + action;
            using (var message = new HttpRequestMessage(HttpMethod.Post, address))
            {
                message.Content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                message.Headers.AcceptLanguage.ParseAdd(IsArabic(language) ? "ar" : "en");
                // Result blocks the calling thread; a failure or timeout surfaces wrapped in an
                // AggregateException.
                using (HttpResponseMessage response = Client.SendAsync(message).Result)
                {
                    // A non-success status throws before the body is read.
                    response.EnsureSuccessStatusCode();
                    return JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result);
                }
            }
        }

        private static bool IsArabic(CUBELang language)
        {
            // Any of the four Arabic spellings asks for "ar"; every other language gets "en".
            return language == CUBELang.Arabic || language == CUBELang.AR || language == CUBELang.ar || language == CUBELang.ARABIC;
        }
    }
}
