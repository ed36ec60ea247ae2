using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using Common.Message.IntegrationMessages;
using Newtonsoft.Json;
using SOLRANEX.Security;

namespace Framework.Manager
{
    /// <summary>
    /// Reports a transaction to its merchant (or aggregator): posts it as JSON to the merchant's notification address,
    /// signed (SecureHash: HMAC-SHA256 with the merchant's key over Amount, DateTimeLocalTrxn, MerchantId,
    /// SystemReference and TerminalId, sorted, as name=value&amp;...); the exchange goes to the communication log.
    /// </summary>
    public static class SendNotificationToMerchant
    {
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        /// <summary>
        /// 2 (reported) when the merchant acknowledged the report (a 2xx answer); else 3 (not acknowledged), or, with
        /// <paramref name="throwOnFailure"/>, an exception, for the background job to try again.
        /// </summary>
        public static int Notifiy(NotifyPaymentReq request, string url, string secretKey, int merchantRefId, int terminalNodeId, bool throwOnFailure = true)
        {
            // Only these five fields are covered by the hash; a change to any other field of the
            // request leaves it valid.
            var fields = new Dictionary<string, string>
            {
                { "Amount", request.Amount },
                { "DateTimeLocalTrxn", request.DateTimeLocalTrxn },
                { "MerchantId", request.MerchantId },
                { "SystemReference", request.SystemReference },
                { "TerminalId", request.TerminalId }
            };
            // SecureHash is set before serializing, so it travels in the body.
            request.SecureHash = SecureHash.GenerateSecureHash(SecureHashGenerator.ComposeData(fields), secretKey);
            string body = JsonConvert.SerializeObject(request);
            string answer = null;
            try
            {
                // Blocks the calling thread. A failure here comes as an AggregateException, and
                // that is what gets logged and rethrown.
                using (HttpResponseMessage response = Client.PostAsync(url, new StringContent(body, Encoding.UTF8, "application/json")).Result)
                {
                    // The status and body are captured before the status check, so a refused
                    // report still has its answer logged.
                    answer = (int)response.StatusCode + " " + response.Content.ReadAsStringAsync().Result;
                    response.EnsureSuccessStatusCode();
                }
                return 2;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                // A bare throw keeps the original stack for the retrying job.
                if (throwOnFailure)
                    throw;
                return 3;
            }
            finally
            {
                // Runs on success and on failure, rethrow included. answer stays null when no
                // response arrived.
                LogManager.LogCommunicationMessage(externalRequest: body, externalResponse: answer, terminalNodeId: terminalNodeId,
                    merchantRefId: merchantRefId, serviceName: "MerchantNotification");
            }
        }
    }
}
