// Stands in for the NPG switch: runs it until Ctrl+C. Arguments: address, port, journal file.
using System;
using System.Threading;

namespace Stubs.Npg
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var address = args.Length > 0 ? args[0] : NpgStandIn.DefaultAddress;
            var port = args.Length > 1 ? int.Parse(args[1]) : NpgStandIn.DefaultPort;
            var journalFile = args.Length > 2 ? args[2] : NpgStandIn.DefaultJournalFile;

            var host = NpgStandIn.Start(address, port, journalFile);
            Console.WriteLine("NPG switch stand-in at {0}:{1}, journal {2}; Ctrl+C stops it.", address, port, host.JournalFile);

            var stopped = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopped.Set(); };
            stopped.WaitOne();
            host.Close();
        }
    }
}
