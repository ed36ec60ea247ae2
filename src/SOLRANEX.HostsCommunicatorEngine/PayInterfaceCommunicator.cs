using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using Common.Constants;
using Common.Message.IntegrationMessages.PayInterface;
using Framework.Manager;
using Newtonsoft.Json;
using SOLRANEX.Security;

namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>
    /// Client of the PayInterface payment page, where a customer pays a QR order: posts a request as JSON to the page's
    /// address (configuration parameter PayInterfaceUrl) followed by the service's name, in the caller's language, and
    /// reads the JSON answer.
    /// </summary>
    public class PayInterfaceCommunicator
    {
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        public static PayInterfaceCommunicator Instance { get; } = new PayInterfaceCommunicator();

        private PayInterfaceCommunicator()
        {
        }

        /// <summary>
        /// Sends the request to the service and reads its answer. With <paramref name="signRequest"/> the request is
        /// stamped (TxnDateTime) and signed (hmac: HMAC-SHA256 with the key of the appSetting PayInterfaceSecretKey over
        /// its OrderKey and TxnDateTime, sorted, as name=value&amp;...).
        /// </summary>
        public T SendRequest<T>(object request, PayInterfaceCommunicatorServices service, CUBELang language = CUBELang.EN, bool signRequest = false)
        {
            // A request of another type goes out unsigned even when signing is asked for.
            var integrationRequest = request as PayInterfaceIntegrationRequestBase;
            if (signRequest && integrationRequest != null)
            {
                // Stamped before hashing so the signature covers the exact time sent in the body.
                integrationRequest.TxnDateTime = DateTime.Now.ToString("yyMMddHHmmss");
                var fields = new Dictionary<string, string> { { "TxnDateTime", integrationRequest.TxnDateTime } };
                var checkStatus = request as CheckStatusReq;
                // Only a status check adds its OrderKey; other requests are signed over
                // TxnDateTime alone.
                if (checkStatus != null)
                    fields.Add("OrderKey", checkStatus.OrderKey);
                // Set on the request before serialization, so the signature travels in the JSON
                // body.
                integrationRequest.hmac = SecureHash.GenerateSecureHash(SecureHashGenerator.ComposeData(fields),
                    System.Configuration.ConfigurationManager.AppSettings["PayInterfaceSecretKey"]);
            }
            string address = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.PayInterfaceUrl).TrimEnd('/') + "/" + service;
            using (var message = new HttpRequestMessage(HttpMethod.Post, address))
            {
                message.Content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                // Same rule as the wallet client: four Arabic spellings give "ar", all else "en".
                bool arabic = language == CUBELang.Arabic || language == CUBELang.AR || language == CUBELang.ar || language == CUBELang.ARABIC;
                message.Headers.AcceptLanguage.ParseAdd(arabic ? "ar" : "en");
                // Blocks the calling thread; errors and timeouts arrive wrapped in an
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
