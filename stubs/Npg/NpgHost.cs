// Stands in for the NPG switch: takes TCP connections and reads ISO 8583 messages from them, each with its length in
// four digits in front. A network management request (1804) is answered (1814) with action code 800 and the request's
// time, trace number and function code: 801 signs the connection on, 802 signs it off, 831 is an echo. Any other message
// is only journaled. Each message received becomes one JSON line {"Time":...,"Type":...,"Fields":{...}} in the journal.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace Stubs.Npg
{
    public class NpgHost : IDisposable
    {
        private readonly TcpListener listener;
        private readonly object journalLock = new object();
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private Thread acceptThread;
        private volatile bool stopping;
        private int signedOn;

        public NpgHost(string address, int port, string journalFile)
        {
            listener = new TcpListener(IPAddress.Parse(address), port);
            JournalFile = Path.GetFullPath(journalFile);
            Directory.CreateDirectory(Path.GetDirectoryName(JournalFile));
        }

        public string JournalFile { get; }

        /// <summary>The connections signed on and not signed off.</summary>
        public int SignedOn => signedOn;

        public void Start()
        {
            listener.Start();
            acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "NPG accept" };
            acceptThread.Start();
        }

        public void Close()
        {
            if (stopping)
                return;
            stopping = true;
            listener.Stop();
            List<TcpClient> open;
            lock (clients)
                open = new List<TcpClient>(clients);
            open.ForEach(c => c.Close());
            acceptThread?.Join(TimeSpan.FromSeconds(5));
        }

        public void Dispose()
        {
            Close();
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
                lock (clients)
                    clients.Add(client);
                new Thread(() => Serve(client)) { IsBackground = true, Name = "NPG connection" }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            bool isSignedOn = false;
            try
            {
                var stream = client.GetStream();
                while (!stopping)
                {
                    var length = ReadExactly(stream, 4);
                    if (length == null)
                        break;
                    var message = IsoText.Read(ReadExactly(stream, int.Parse(Encoding.ASCII.GetString(length))));
                    Journal(message.Type, message.Fields);
                    if (message.Type != "1804")
                        continue;

                    string function = message.Fields.TryGetValue(24, out var code) ? code : null;
                    if (function == "801" && !isSignedOn)
                        Interlocked.Increment(ref signedOn);
                    if (function == "802" && isSignedOn)
                        Interlocked.Decrement(ref signedOn);
                    isSignedOn = function == "801" || (isSignedOn && function != "802");

                    var reply = new SortedDictionary<int, string>(message.Fields) { [39] = "800" };
                    var data = IsoText.Write("1814", reply);
                    var frame = Encoding.ASCII.GetBytes(data.Length.ToString("D4"));
                    stream.Write(frame, 0, frame.Length);
                    stream.Write(data, 0, data.Length);
                    stream.Flush();
                }
            }
            catch (Exception ex) when (!(ex is ThreadAbortException))
            {
                if (!stopping)
                    Console.Error.WriteLine("NPG stand-in: {0}", ex.Message);
            }
            finally
            {
                if (isSignedOn)
                    Interlocked.Decrement(ref signedOn);
                lock (clients)
                    clients.Remove(client);
                client.Close();
            }
        }

        private void Journal(string type, SortedDictionary<int, string> fields)
        {
            var line = JsonConvert.SerializeObject(new { Time = DateTime.Now, Type = type, Fields = fields }, Formatting.None);
            lock (journalLock)
                File.AppendAllText(JournalFile, line + "\n", new UTF8Encoding(false));
        }

        /// <summary>Exactly count bytes; null where the connection ends before the first.</summary>
        private static byte[] ReadExactly(Stream stream, int count)
        {
            var data = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(data, read, count - read);
                if (n <= 0)
                {
                    if (read == 0)
                        return null;
                    throw new IOException("The connection ended inside a message.");
                }
                read += n;
            }
            return data;
        }
    }
}
