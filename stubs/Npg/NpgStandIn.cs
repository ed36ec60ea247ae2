// Stands in for the NPG switch: starts it on a TCP port, in code only (no configuration).
namespace Stubs.Npg
{
    public static class NpgStandIn
    {
        public const string DefaultAddress = "127.0.0.1";
        public const int DefaultPort = 8096;
        public const string DefaultJournalFile = ".run/npg-journal.jsonl";

        /// <summary>
        /// Listens on <paramref name="address"/>:<paramref name="port"/> for ISO 8583 messages, each with its length
        /// in four digits in front; every message it receives is appended as one JSON line to
        /// <paramref name="journalFile"/>. Close or dispose the returned host to stop it.
        /// </summary>
        public static NpgHost Start(string address, int port, string journalFile)
        {
            var host = new NpgHost(address, port, journalFile);
            host.Start();
            return host;
        }
    }
}
