// Stands in for the Invoice Cloud platform: runs it until stopped. Arguments: prefix, secret key.
using System;
using System.Threading;

namespace Stubs.InvoiceCloud
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : InvoiceCloudHost.DefaultPrefix;
            string secretKey = args.Length > 1 ? args[1] : InvoiceCloudHost.DefaultSecretKey;
            using (var host = InvoiceCloudHost.Start(prefix, secretKey))
            {
                Console.WriteLine("Invoice Cloud stand-in on {0}", host.Prefix);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
