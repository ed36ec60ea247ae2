// Stands in for the PWMS wallet host: starts it on an HttpListener prefix, in code only (no configuration).
namespace Stubs.Pwms
{
    public static class PwmsStandIn
    {
        public const string DefaultPrefix = "http://127.0.0.1:8092/pwms/";
        public const string DefaultJournalFile = ".run/pwms-journal.jsonl";

        /// <summary>The program's appSetting CubePwmsSecretKey: the key its requests' secure hashes are made with.</summary>
        public const string DefaultSecretKey = "S0lr4n3x-PWMS-s3cr3t";

        /// <summary>
        /// Serves the PWMS actions under <paramref name="prefix"/> (each action is the last part of its address);
        /// every request it receives is appended as one JSON line to <paramref name="journalFile"/>, and secure
        /// hashes are checked with <paramref name="secretKey"/>. Close or dispose the returned host to stop it.
        /// </summary>
        public static PwmsHost Start(string prefix, string journalFile, string secretKey = DefaultSecretKey)
        {
            var host = new PwmsHost(prefix, journalFile, secretKey);
            host.Start();
            return host;
        }
    }
}
