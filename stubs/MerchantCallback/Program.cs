// Stands in for a merchant's notification address: runs it until stopped. Arguments: prefix, journal file.
using System;
using System.Threading;

namespace Stubs.MerchantCallback
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (var receiver = CallbackReceiver.Start(args.Length > 0 ? args[0] : CallbackReceiver.DefaultPrefix,
                args.Length > 1 ? args[1] : ".run/merchant-callbacks.jsonl"))
            {
                Console.WriteLine("Merchant callback stand-in on {0}", receiver.Prefix);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
