// Stands in for the push service: runs it until Ctrl+C. Arguments: prefix, outbox file, server key.
using System;
using System.Threading;

namespace Stubs.Push
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : PushStandIn.DefaultPrefix;
            var outboxFile = args.Length > 1 ? args[1] : PushStandIn.DefaultOutboxFile;
            var serverKey = args.Length > 2 ? args[2] : PushStandIn.DefaultServerKey;

            var host = PushStandIn.Start(prefix, outboxFile, serverKey);
            Console.WriteLine("Push stand-in at {0}, outbox {1}; Ctrl+C stops it.", host.Prefix, host.OutboxFile);

            var stopped = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopped.Set(); };
            stopped.WaitOne();
            host.Dispose();
        }
    }
}
