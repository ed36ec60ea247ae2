// Stands in for the mail server: accepts SMTP connections and hands each one to an SmtpSession.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Stubs.SmtpReceiver
{
    public class SmtpServer : IDisposable
    {
        private readonly TcpListener listener;
        private Thread acceptThread;
        private volatile bool stopping;

        public SmtpServer(string host, int port, string folder)
        {
            Folder = Path.GetFullPath(folder);
            listener = new TcpListener(IPAddress.Parse(host), port);
        }

        /// <summary>The folder that received messages are written into.</summary>
        public string Folder { get; }

        /// <summary>The port listened on (the one the system chose when started with port 0).</summary>
        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public void Start()
        {
            Directory.CreateDirectory(Folder);
            listener.Start();
            acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "SMTP accept" };
            acceptThread.Start();
        }

        public void Stop()
        {
            if (stopping)
                return;
            stopping = true;
            listener.Stop();
            acceptThread?.Join(TimeSpan.FromSeconds(5));
        }

        public void Dispose()
        {
            Stop();
        }

        private void AcceptLoop()
        {
            while (!stopping)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception) when (stopping)
                {
                    return;
                }
                catch (SocketException)
                {
                    continue;
                }
                var session = new SmtpSession(client, Folder);
                new Thread(session.Run) { IsBackground = true, Name = "SMTP session" }.Start();
            }
        }
    }
}
