// Stands in for the Braronia tokenization host: runs it until stopped.
using System;
using System.Threading;

namespace Stubs.BraroniaTokenization
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (var host = BraroniaHost.Start(args.Length > 0 ? args[0] : BraroniaHost.DefaultPrefix))
            {
                Console.WriteLine("Braronia tokenization stand-in on {0}", host.Prefix);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
