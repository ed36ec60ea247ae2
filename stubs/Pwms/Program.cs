// Stands in for the PWMS wallet host: runs it until Ctrl+C. Arguments: prefix, journal file, secret key, and a file of
// the wallets it knows ({"mobile": balance, ...}; left out where the file does not exist).
using System;
using System.IO;
using System.Threading;

namespace Stubs.Pwms
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : PwmsStandIn.DefaultPrefix;
            var journalFile = args.Length > 1 ? args[1] : PwmsStandIn.DefaultJournalFile;
            var secretKey = args.Length > 2 ? args[2] : PwmsStandIn.DefaultSecretKey;

            var host = PwmsStandIn.Start(prefix, journalFile, secretKey);
            if (args.Length > 3 && File.Exists(args[3]))
                host.Wallets.Load(args[3]);
            Console.WriteLine("PWMS stand-in at {0}, journal {1}; Ctrl+C stops it.", host.Prefix, host.JournalFile);

            var stopped = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopped.Set(); };
            stopped.WaitOne();
            host.Dispose();
        }
    }
}
