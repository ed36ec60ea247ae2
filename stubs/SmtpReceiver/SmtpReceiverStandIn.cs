// Stands in for the mail server: starts a minimal SMTP receiver that writes each message it gets into a folder.
namespace Stubs.SmtpReceiver
{
    public static class SmtpReceiverStandIn
    {
        public const string DefaultHost = "127.0.0.1";
        public const int DefaultPort = 2525;
        public const string DefaultFolder = ".run/mail";

        /// <summary>
        /// Listens for SMTP on <paramref name="host"/>:<paramref name="port"/> and writes every message it
        /// receives as a .eml file into <paramref name="folder"/>. Stop or dispose the returned server to stop it.
        /// </summary>
        public static SmtpServer Start(string host, int port, string folder)
        {
            var server = new SmtpServer(host, port, folder);
            server.Start();
            return server;
        }
    }
}
