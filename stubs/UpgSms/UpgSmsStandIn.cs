// Stands in for the UPG SMS web service: opens it, in code only (no configuration), over basicHttpBinding.
using System;
using System.ServiceModel;

namespace Stubs.UpgSms
{
    public static class UpgSmsStandIn
    {
        public const string DefaultAddress = "http://127.0.0.1:8091/SMS.svc";
        public const string DefaultOutboxFile = ".run/sms-outbox.jsonl";

        /// <summary>
        /// Opens the SMS service at <paramref name="address"/>; every SMS it receives is appended to
        /// <paramref name="outboxFile"/>. Close or dispose the returned host to stop it.
        /// </summary>
        public static ServiceHost Start(string address, string outboxFile)
        {
            var host = new ServiceHost(new SmsService(outboxFile));
            host.AddServiceEndpoint(typeof(ISms), new BasicHttpBinding(), new Uri(address));
            host.Open();
            return host;
        }
    }
}
