// Stands in for the mVisa switch: starts it on a TCP port, with its control over HTTP, in code only (no configuration).
namespace Stubs.Mvisa
{
    public static class MvisaStandIn
    {
        public const string DefaultAddress = "127.0.0.1";
        public const int DefaultPort = 8101;
        public const string DefaultControlPrefix = "http://127.0.0.1:8102/mvisa/";
        public const string DefaultJournalFile = ".run/mvisa-journal.jsonl";

        /// <summary>
        /// Listens on <paramref name="address"/>:<paramref name="port"/> for the middleware's connection, and, where a
        /// control prefix is given, on it for the calls that tell the switch what to send; every message goes as one JSON
        /// line to <paramref name="journalFile"/>. Dispose the returned switch (and control) to stop them.
        /// </summary>
        public static (MvisaSwitch Switch, MvisaControl Control) Start(string address, int port, string controlPrefix, string journalFile)
        {
            var mvisaSwitch = new MvisaSwitch(address, port, journalFile);
            mvisaSwitch.Start();
            MvisaControl control = null;
            if (!string.IsNullOrEmpty(controlPrefix))
            {
                control = new MvisaControl(controlPrefix, mvisaSwitch);
                control.Start();
            }
            return (mvisaSwitch, control);
        }
    }
}
