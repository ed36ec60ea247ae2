// Stands in for the AlleRio API: runs it until Ctrl+C. Argument: the address prefix.
using System;
using System.Threading;

namespace Stubs.AlleRio
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : AlleRioHost.DefaultPrefix;
            using (AlleRioHost.Start(prefix))
            {
                Console.WriteLine("AlleRio stand-in at {0}; Ctrl+C stops it.", prefix);
                var stopped = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopped.Set(); };
                stopped.WaitOne();
            }
        }
    }
}
