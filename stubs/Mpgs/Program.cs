// Stands in for the MPGS gateway: runs it until Ctrl+C. Arguments: the address prefix, the API password.
using System;
using System.Threading;

namespace Stubs.Mpgs
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : MpgsHost.DefaultPrefix;
            using (MpgsHost.Start(prefix, args.Length > 1 ? args[1] : MpgsHost.DefaultPassword))
            {
                Console.WriteLine("MPGS gateway stand-in at {0}; Ctrl+C stops it.", prefix);
                var stopped = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopped.Set(); };
                stopped.WaitOne();
            }
        }
    }
}
