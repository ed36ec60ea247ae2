// Stands in for the card host: runs it until Ctrl+C. Arguments: address, port, "ascii" for lengths in four digits,
// the cards' limit.
using System;
using System.Threading;

namespace Stubs.CardHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var address = args.Length > 0 ? args[0] : CardHostStandIn.DefaultAddress;
            var port = args.Length > 1 ? int.Parse(args[1]) : CardHostStandIn.DefaultPort;
            var ascii = args.Length > 2 && args[2] == "ascii";
            var limit = args.Length > 3 ? long.Parse(args[3]) : CardHostStandIn.DefaultCardLimit;

            using (var server = CardHostStandIn.Start(address, port, ascii, limit))
            {
                Console.WriteLine("Card host stand-in at {0}:{1}; Ctrl+C stops it.", address, server.Port);
                var stopped = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopped.Set(); };
                stopped.WaitOne();
            }
        }
    }
}
