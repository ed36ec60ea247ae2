using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using Common.Constants;
using Framework.Manager;
using Newtonsoft.Json;
using SOLRANEX.Security;

namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>
    /// Client of the Invoice Cloud platform: posts a request as JSON to the platform's address (configuration
    /// parameter InvoiceCloudUrl) followed by the service's name, in the caller's language, and reads the JSON answer.
    /// </summary>
    public class InvoiceCloudCommunicator
    {
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        public static InvoiceCloudCommunicator Instance { get; } = new InvoiceCloudCommunicator();

        private InvoiceCloudCommunicator()
        {
        }

        public T SendRequest<T>(object request, InvoiceCloudCommunicatorServices service, CUBELang language = CUBELang.EN)
        {
            string address = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.InvoiceCloudUrl).TrimEnd('/') + "/" + service;
            using (var message = new HttpRequestMessage(HttpMethod.Post, address))
            {
                message.Content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                bool arabic = language == CUBELang.Arabic || language == CUBELang.AR || language == CUBELang.ar || language == CUBELang.ARABIC;
                message.Headers.AcceptLanguage.ParseAdd(arabic ? "ar" : "en");
                using (HttpResponseMessage response = Client.SendAsync(message).Result)
                {
                    response.EnsureSuccessStatusCode();
                    return JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result);
                }
            }
        }

        /// <summary>The secure hash of a request's fields: HMAC-SHA256 with the secret key over name=value pairs sorted by name.</summary>
        public string GenerateRequestSecureHash(Dictionary<string, string> fields, string secretKey)
        {
            return SecureHash.GenerateSecureHash(SecureHashGenerator.ComposeData(fields), secretKey);
        }
    }
}
