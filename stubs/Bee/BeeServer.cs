// Stands in for the BEE biller host: accepts TCP connections and answers each XML message on them, every message with
// its length in four bytes (big-endian) in front.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Stubs.Bee
{
    public class BeeServer : IDisposable
    {
        public const string DefaultAddress = "127.0.0.1";
        public const int DefaultPort = 8098;
        public const string DefaultLogin = "solranex";
        public const string DefaultPassword = "bee-s3cr3t";

        private readonly TcpListener listener;
        private Thread acceptThread;
        private volatile bool stopping;

        private BeeServer(string address, int port, BeeCatalogue catalogue)
        {
            listener = new TcpListener(IPAddress.Parse(address), port);
            Catalogue = catalogue;
        }

        public BeeCatalogue Catalogue { get; }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public static BeeServer Start(string address = DefaultAddress, int port = DefaultPort, string login = DefaultLogin, string password = DefaultPassword)
        {
            var server = new BeeServer(address, port, new BeeCatalogue(login, password, "1"));
            server.listener.Start();
            server.acceptThread = new Thread(server.AcceptLoop) { IsBackground = true, Name = "BEE accept" };
            server.acceptThread.Start();
            return server;
        }

        public void Dispose()
        {
            if (stopping)
                return;
            stopping = true;
            listener.Stop();
            acceptThread?.Join(TimeSpan.FromSeconds(5));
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
                ThreadPool.QueueUserWorkItem(_ => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                try
                {
                    byte[] header;
                    while ((header = Read(stream, 4)) != null)
                    {
                        int length = (header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3];
                        var request = XElement.Parse(Encoding.UTF8.GetString(Read(stream, length) ?? new byte[0]));
                        var answer = Catalogue.Answer(request);
                        Console.WriteLine("BEE {0}: {1}", (string)request.Attribute("action"), (string)answer.Element("status"));
                        byte[] body = Encoding.UTF8.GetBytes(answer.ToString(SaveOptions.DisableFormatting));
                        byte[] prefix = { (byte)(body.Length >> 24), (byte)(body.Length >> 16), (byte)(body.Length >> 8), (byte)body.Length };
                        stream.Write(prefix, 0, prefix.Length);
                        stream.Write(body, 0, body.Length);
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is System.Xml.XmlException || ex is SocketException)
                {
                    Console.Error.WriteLine("BEE stand-in: {0}", ex.Message);
                }
            }
        }

        private static byte[] Read(Stream stream, int count)
        {
            var data = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = stream.Read(data, read, count - read);
                if (n <= 0)
                    return read == 0 ? null : throw new IOException("the connection closed in the middle of a message");
                read += n;
            }
            return data;
        }
    }
}
