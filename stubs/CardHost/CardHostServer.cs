// Stands in for the card host: accepts TCP connections and answers each ISO 8583 message on them, every message with its
// length in front (two bytes, or four digits for a host of message type ASCII): sales, refunds and voids (0100/0200)
// by the card's rules, reversals (0400) by giving the amount back, echoes (0800); other types are refused (code 12).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs.CardHost
{
    public class CardHostServer : IDisposable
    {
        private readonly TcpListener listener;
        private readonly bool asciiLength;
        private Thread acceptThread;
        private volatile bool stopping;
        private long lastReference;

        public CardHostServer(string address, int port, bool asciiLength, long cardLimit)
        {
            listener = new TcpListener(IPAddress.Parse(address), port);
            this.asciiLength = asciiLength;
            Cards = new Cards(cardLimit);
        }

        /// <summary>The cards the host authorizes.</summary>
        public Cards Cards { get; }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public void Start()
        {
            listener.Start();
            acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "Card host accept" };
            acceptThread.Start();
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
                    while (true)
                    {
                        byte[] message = ReadMessage(stream);
                        if (message == null)
                            return;
                        byte[] answer = Answer(message);
                        byte[] length = asciiLength
                            ? Encoding.ASCII.GetBytes(answer.Length.ToString("D4"))
                            : new[] { (byte)(answer.Length >> 8), (byte)answer.Length };
                        stream.Write(length, 0, length.Length);
                        stream.Write(answer, 0, answer.Length);
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is FormatException || ex is SocketException)
                {
                    Console.Error.WriteLine("Card host stand-in: {0}", ex.Message);
                }
            }
        }

        private byte[] ReadMessage(Stream stream)
        {
            byte[] header = Read(stream, asciiLength ? 4 : 2);
            if (header == null)
                return null;
            int length = asciiLength ? int.Parse(Encoding.ASCII.GetString(header)) : (header[0] << 8) | header[1];
            return Read(stream, length);
        }

        private static byte[] Read(Stream stream, int count)
        {
            var data = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = stream.Read(data, read, count - read);
                if (n <= 0)
                {
                    if (read == 0)
                        return null;
                    throw new IOException("the connection closed in the middle of a message");
                }
                read += n;
            }
            return data;
        }

        /// <summary>The host's answer to one message.</summary>
        public byte[] Answer(byte[] message)
        {
            var (type, fields) = IsoText.Read(message);
            var answer = new SortedDictionary<int, string>();
            foreach (int field in new[] { 3, 4, 11, 41, 42, 49 })
                if (fields.TryGetValue(field, out string value))
                    answer[field] = value;
            DateTime now = DateTime.Now;
            answer[12] = now.ToString("HHmmss", CultureInfo.InvariantCulture);
            answer[13] = now.ToString("MMdd", CultureInfo.InvariantCulture);

            string code;
            switch (type)
            {
                case "0100":
                case "0200":
                case "0400":
                    string pan = CardNumber(fields, out string expiry);
                    long amount = fields.TryGetValue(4, out string text) ? long.Parse(text, CultureInfo.InvariantCulture) : 0;
                    string processing = fields.TryGetValue(3, out string pc) ? pc : "000000";
                    bool givesBack = type == "0400" || processing.StartsWith("20", StringComparison.Ordinal) || processing.StartsWith("02", StringComparison.Ordinal);
                    code = Cards.Authorize(pan, expiry, amount, givesBack);
                    long reference = Interlocked.Increment(ref lastReference);
                    answer[37] = now.ToString("yy", CultureInfo.InvariantCulture) + now.DayOfYear.ToString("D3") + reference.ToString("D7");
                    if (code == "00")
                        answer[38] = ((reference * 7919 + amount) % 1000000).ToString("D6");
                    break;
                case "0800":
                    code = "00";
                    break;
                default:
                    code = "12";
                    break;
            }
            answer[39] = code;
            string answerType = (Convert.ToInt32(type, 16) + 0x10).ToString("X4");
            Console.WriteLine("Card host {0} STAN {1}: {2}", type, fields.TryGetValue(11, out string stan) ? stan : "-", code);
            return IsoText.Write(answerType, answer);
        }

        /// <summary>The card number and expiry, from fields 2 and 14, else from the track 2 data (35).</summary>
        private static string CardNumber(SortedDictionary<int, string> fields, out string expiry)
        {
            fields.TryGetValue(14, out expiry);
            if (fields.TryGetValue(2, out string pan))
                return pan;
            if (!fields.TryGetValue(35, out string track2))
                return string.Empty;
            int separator = track2.IndexOfAny(new[] { '=', 'D' });
            if (separator < 0)
                return track2;
            if (expiry == null && track2.Length >= separator + 5)
                expiry = track2.Substring(separator + 1, 4);
            return track2.Substring(0, separator);
        }
    }
}
