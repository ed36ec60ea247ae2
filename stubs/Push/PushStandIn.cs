// Stands in for the push service: starts it on an HttpListener prefix, in code only (no configuration).
namespace Stubs.Push
{
    public static class PushStandIn
    {
        public const string DefaultPrefix = "http://127.0.0.1:8095/fcm/send/";
        public const string DefaultOutboxFile = ".run/push-outbox.jsonl";

        /// <summary>The program's configuration parameter PushNotificationServerKey.</summary>
        public const string DefaultServerKey = "S0lr4n3x-Push-k3y";

        /// <summary>
        /// Serves the push address <paramref name="prefix"/>: a notice posted with the header
        /// "Authorization: key=<paramref name="serverKey"/>" to a device token is appended as one JSON line to
        /// <paramref name="outboxFile"/>. Close or dispose the returned host to stop it.
        /// </summary>
        public static PushHost Start(string prefix, string outboxFile, string serverKey = DefaultServerKey)
        {
            var host = new PushHost(prefix, outboxFile, serverKey);
            host.Start();
            return host;
        }
    }
}
