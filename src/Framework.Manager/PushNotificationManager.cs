using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Common.Constants;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Framework.Manager
{
    /// <summary>
    /// Pushes a notice to a device of a merchant-app user (its Firebase token): posts it as JSON to the push service at
    /// the configuration parameter PushNotificationUrl, authorized by the key PushNotificationServerKey.
    /// </summary>
    public static class PushNotificationManager
    {
        /// <summary>
        /// One client shared by every call. A send that exceeds 30 seconds throws, which ends up in
        /// the catch and gives false.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        /// <summary>True when the push service took the notice for the device; a failure is logged.</summary>
        public static async Task<bool> NotifyAsync(string fbToken, int notificationType, string message, long notificationId,
            CUBELang language, string transactionId, string qrCode = null, string title = "")
        {
            try
            {
                var notice = new
                {
                    to = fbToken,
                    notification = new { title, body = message },
                    data = new { notificationId, notificationType, transactionId, qrCode, language = language.ToString() }
                };
                // The address and key are read from configuration on every call.
                using (var request = new HttpRequestMessage(HttpMethod.Post, SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.PushNotificationUrl)))
                {
                    request.Headers.TryAddWithoutValidation("Authorization",
                        "key=" + SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.PushNotificationServerKey));
                    request.Content = new StringContent(JsonConvert.SerializeObject(notice), Encoding.UTF8, "application/json");
                    using (HttpResponseMessage response = await Client.SendAsync(request).ConfigureAwait(false))
                    {
                        // A non-2xx answer throws here, and the catch logs it and returns false.
                        response.EnsureSuccessStatusCode();
                        var answer = JObject.Parse(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
                        // A missing "success" casts to null, and null > 0 is false. So an answer
                        // without it, or with 0, counts as refused.
                        if ((int?)answer["success"] > 0)
                            return true;
                        throw new InvalidOperationException("The push service refused the notice: " + answer.ToString(Formatting.None));
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the refusal thrown above, is logged and reported as
                // false, never rethrown.
                LogManager.LogException(ex);
                return false;
            }
        }
    }
}
