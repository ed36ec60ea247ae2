// Stands in for the mVisa switch: runs it until Ctrl+C. Arguments: address, port, control prefix, journal file.
using System;
using System.Threading;

namespace Stubs.Mvisa
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var address = args.Length > 0 ? args[0] : MvisaStandIn.DefaultAddress;
            var port = args.Length > 1 ? int.Parse(args[1]) : MvisaStandIn.DefaultPort;
            var controlPrefix = args.Length > 2 ? args[2] : MvisaStandIn.DefaultControlPrefix;
            var journalFile = args.Length > 3 ? args[3] : MvisaStandIn.DefaultJournalFile;

            var host = MvisaStandIn.Start(address, port, controlPrefix, journalFile);
            Console.WriteLine("mVisa switch stand-in at {0}:{1}, control {2}, journal {3}; Ctrl+C stops it.", address, port, controlPrefix, host.Switch.JournalFile);

            var stopped = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopped.Set(); };
            stopped.WaitOne();
            host.Control?.Dispose();
            host.Switch.Dispose();
        }
    }
}
