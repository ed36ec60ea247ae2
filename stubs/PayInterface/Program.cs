// Stands in for the PayInterface payment page: runs it until stopped. Arguments: prefix, secret key, journal file.
using System;
using System.Threading;

namespace Stubs.PayInterface
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (var host = PayInterfaceHost.Start(args.Length > 0 ? args[0] : PayInterfaceHost.DefaultPrefix,
                args.Length > 1 ? args[1] : PayInterfaceHost.DefaultSecretKey, args.Length > 2 ? args[2] : ".run/payinterface-journal.jsonl"))
            {
                Console.WriteLine("PayInterface stand-in on {0}", host.Prefix);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
