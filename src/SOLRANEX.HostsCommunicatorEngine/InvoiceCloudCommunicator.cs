using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Text;
using Common.Constants;
using Common.Message.IntegrationMessages.Invoice;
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
        /// <summary>
        /// One HttpClient is shared by every call of every caller. Any call that takes more than 60
        /// seconds fails with a timeout.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        public static InvoiceCloudCommunicator Instance { get; } = new InvoiceCloudCommunicator();

        private InvoiceCloudCommunicator()
        {
        }

        /// <summary>
        /// Sends the request to the service and reads its answer. With <paramref name="signRequest"/> the request is
        /// stamped (TxnDateTime) and signed (hmac) here, as the callers that do not sign their requests themselves ask.
        /// </summary>
        public T SendRequest<T>(object request, InvoiceCloudCommunicatorServices service, CUBELang language = CUBELang.EN, bool signRequest = false)
        {
            // Only requests derived from InvoiceIntegrationRequestBase get signed. Any other
            // request object goes out unsigned even when signRequest is true.
            if (signRequest && request is InvoiceIntegrationRequestBase integrationRequest)
                Sign(integrationRequest);

            // Trailing slashes are trimmed off the configured address so that exactly one slash
            // comes before the service name. For example, "base/" plus service Pay gives
            // "base/Pay".
            string address = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.InvoiceCloudUrl).TrimEnd('/') + "/" + service;
            using (var message = new HttpRequestMessage(HttpMethod.Post, address))
            {
                message.Content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                // Four spellings of Arabic map to "ar". Every other language, including the
                // default EN, sends "en".
                bool arabic = language == CUBELang.Arabic || language == CUBELang.AR || language == CUBELang.ar || language == CUBELang.ARABIC;
                message.Headers.AcceptLanguage.ParseAdd(arabic ? "ar" : "en");
                using (HttpResponseMessage response = Client.SendAsync(message).Result)
                {
                    // A non-success status throws before the body is read, so an error body from
                    // the platform never reaches the caller.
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

        /// <summary>The hmac of an order status inquiry: over its order id and time, with the Invoice Cloud secret key.</summary>
        public string GetOrderStatusHmac(OrderStatusInqExReq request)
        {
            // Invariant formatting keeps the hashed text the same whatever the server's culture
            // is.
            var fields = new Dictionary<string, string>
            {
                { InvoiceCloudCommunicatorConstants.OrderId, request.OrderId.ToString(CultureInfo.InvariantCulture) },
                { InvoiceCloudCommunicatorConstants.TxnDateTime, request.TxnDateTime }
            };
            return GenerateRequestSecureHash(fields, InvoiceCloudCommunicatorConstants.INVSecretKey);
        }

        /// <summary>Stamps the request's time and signs it over the time and the merchant, terminal and order it names.</summary>
        private void Sign(InvoiceIntegrationRequestBase request)
        {
            // A time already set by the caller is kept and signed as it stands. Only a blank one
            // is stamped from the local clock, as 12 digits with a two-digit year.
            if (string.IsNullOrWhiteSpace(request.TxnDateTime))
                request.TxnDateTime = DateTime.Now.ToString("yyMMddHHmmss");
            var fields = new Dictionary<string, string> { { InvoiceCloudCommunicatorConstants.TxnDateTime, request.TxnDateTime } };
            foreach (string name in new[] { InvoiceCloudCommunicatorConstants.MerchantId, InvoiceCloudCommunicatorConstants.TerminalId, InvoiceCloudCommunicatorConstants.OrderId })
            {
                // Fields are found by property name on the request's runtime type. A property that
                // is missing or null is left out of the signed data rather than failing.
                object value = request.GetType().GetProperty(name)?.GetValue(request);
                if (value != null)
                    fields.Add(name, value is decimal number ? number.ToString("0", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            // Any hmac the caller had already set is overwritten.
            request.hmac = GenerateRequestSecureHash(fields, InvoiceCloudCommunicatorConstants.INVSecretKey);
        }
    }
}
