// Stands in for the mail server: runs the SMTP receiver until Ctrl+C. Arguments: host, port, folder.
using System;
using System.Threading;

namespace Stubs.SmtpReceiver
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var host = args.Length > 0 ? args[0] : SmtpReceiverStandIn.DefaultHost;
            var port = args.Length > 1 ? int.Parse(args[1]) : SmtpReceiverStandIn.DefaultPort;
            var folder = args.Length > 2 ? args[2] : SmtpReceiverStandIn.DefaultFolder;

            var server = SmtpReceiverStandIn.Start(host, port, folder);
            Console.WriteLine("SMTP stand-in at {0}:{1}, mail into {2}; Ctrl+C stops it.", host, server.Port, server.Folder);

            var stopped = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopped.Set(); };
            stopped.WaitOne();
            server.Stop();
        }
    }
}
