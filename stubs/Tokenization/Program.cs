// Stands in for the tokenization host: runs it until stopped. Arguments: prefix, secret key, journal file.
using System;
using System.Threading;

namespace Stubs.Tokenization
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (var host = TokenizationHost.Start(args.Length > 0 ? args[0] : TokenizationHost.DefaultPrefix,
                args.Length > 1 ? args[1] : TokenizationHost.DefaultSecretKey, args.Length > 2 ? args[2] : ".run/tokenization-journal.jsonl"))
            {
                Console.WriteLine("Tokenization stand-in on {0}", host.Prefix);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
