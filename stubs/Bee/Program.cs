// Stands in for the BEE biller host: runs it until Ctrl+C. Arguments: address, port, login, password.
using System;
using System.Threading;

namespace Stubs.Bee
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (var server = BeeServer.Start(args.Length > 0 ? args[0] : BeeServer.DefaultAddress,
                args.Length > 1 ? int.Parse(args[1]) : BeeServer.DefaultPort,
                args.Length > 2 ? args[2] : BeeServer.DefaultLogin,
                args.Length > 3 ? args[3] : BeeServer.DefaultPassword))
            {
                Console.WriteLine("BEE stand-in at port {0}; Ctrl+C stops it.", server.Port);
                var stopped = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopped.Set(); };
                stopped.WaitOne();
            }
        }
    }
}
