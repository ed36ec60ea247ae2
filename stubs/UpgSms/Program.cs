// Stands in for the UPG SMS web service: runs it until Ctrl+C. Arguments: address, outbox file.
using System;
using System.Threading;

namespace Stubs.UpgSms
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var address = args.Length > 0 ? args[0] : UpgSmsStandIn.DefaultAddress;
            var outboxFile = args.Length > 1 ? args[1] : UpgSmsStandIn.DefaultOutboxFile;

            var host = UpgSmsStandIn.Start(address, outboxFile);
            Console.WriteLine("UPG SMS stand-in at {0}, outbox {1}; Ctrl+C stops it.", address, outboxFile);

            var stopped = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopped.Set(); };
            stopped.WaitOne();
            host.Close();
        }
    }
}
