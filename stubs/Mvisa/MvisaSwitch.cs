// Stands in for the mVisa switch: takes the middleware's TCP connection and reads ISO 8583 messages from it, each with
// its length in two bytes in front. A network request (0800: 001 sign-on, 301 echo) is answered 0810 with response code
// 00 and the request's trace number and function code. A refund (0200, processing code 280000) is answered 0210: approved
// (00, an approval code made from its trace and reference numbers) while the card's refunds stay within what the card
// paid in the payments this switch sent, else 13 (invalid amount). Told to (SendPayment, SendReversal, SendAdvice), it
// sends a P2M payment (0200) to a merchant's mVisa account, or the reversal (0420) or advice (0220) of a payment it sent,
// and answers the middleware's reply. Each message received or sent becomes one JSON line
// {"Time":...,"Direction":"in"|"out","Type":...,"Fields":{...}} in the journal.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace Stubs.Mvisa
{
    public class MvisaSwitch : IDisposable
    {
        private readonly TcpListener listener;
        private readonly object journalLock = new object();
        private readonly object sessionLock = new object();
        private readonly Dictionary<string, SortedDictionary<int, string>> payments = new Dictionary<string, SortedDictionary<int, string>>();
        private readonly Dictionary<string, decimal> refundable = new Dictionary<string, decimal>();
        private readonly Dictionary<string, (ManualResetEventSlim Answered, SortedDictionary<int, string> Fields)> waiting =
            new Dictionary<string, (ManualResetEventSlim, SortedDictionary<int, string>)>();
        private TcpClient session;
        private Thread acceptThread;
        private volatile bool stopping;
        // trace numbers (and the reference numbers made of them) start from the time of day, new from run to run
        private int trace = (int)(DateTime.Now.TimeOfDay.TotalSeconds * 10) % 1000000;

        public MvisaSwitch(string address, int port, string journalFile)
        {
            listener = new TcpListener(IPAddress.Parse(address), port);
            JournalFile = Path.GetFullPath(journalFile);
            Directory.CreateDirectory(Path.GetDirectoryName(JournalFile));
        }

        public string JournalFile { get; }

        /// <summary>Whether the middleware's connection signed on (0800 with function code 001) and is still open.</summary>
        public bool IsSignedOn { get; private set; }

        public bool IsConnected
        {
            get { lock (sessionLock) return session != null; }
        }

        public void Start()
        {
            listener.Start();
            acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "mVisa accept" };
            acceptThread.Start();
        }

        public void Dispose()
        {
            if (stopping)
                return;
            stopping = true;
            listener.Stop();
            lock (sessionLock)
                session?.Close();
            acceptThread?.Join(TimeSpan.FromSeconds(5));
        }

        /// <summary>
        /// Sends a P2M payment to the merchant's mVisa account (<paramref name="merchantPan"/>) from the payer's card and
        /// answers the middleware's 0210, or null when none comes within the time. The order, where given, goes in field
        /// 102; the payer's card and name in the Q2 token of field 63.
        /// </summary>
        public SortedDictionary<int, string> SendPayment(string merchantPan, long amount, string currency, string payerCard, string payerName,
            string orderId = null, string rrn = null, TimeSpan? wait = null)
        {
            var now = DateTime.Now;
            int stan = Interlocked.Increment(ref trace) % 1000000;
            rrn = rrn ?? string.Format("{0}{1:D3}{2:HH}{3:D6}", now.Year % 10, now.DayOfYear, now, stan);
            string card = (payerCard ?? string.Empty).PadRight(19);
            string q2 = "! Q2" + (card.Length + (payerName ?? string.Empty).Length).ToString("D5") + " " + card + payerName;
            var fields = new SortedDictionary<int, string>
            {
                [2] = merchantPan, [3] = "260000", [4] = amount.ToString("D12"), [7] = now.ToString("MMddHHmmss"), [11] = stan.ToString("D6"),
                [12] = now.ToString("HHmmss"), [13] = now.ToString("MMdd"), [18] = "5411", [22] = "000", [25] = "00", [32] = "482710",
                [37] = rrn, [41] = "MVISA001", [43] = "mVisa switch stand-in           CAIRO EG", [49] = currency, [60] = "0100",
                [63] = "& " + "00002" + (12 + q2.Length).ToString("D5") + q2
            };
            if (!string.IsNullOrEmpty(orderId))
                fields[102] = orderId;
            lock (payments)
                payments[rrn] = fields;
            var answer = Exchange("0200", fields, wait);
            if (answer != null && answer.TryGetValue(39, out string code) && code == "00")
                lock (refundable)
                    refundable[payerCard] = (refundable.TryGetValue(payerCard, out decimal paid) ? paid : 0) + amount;
            return answer;
        }

        /// <summary>Reverses a payment this switch sent (by its reference number): 0420, answered 0430.</summary>
        public SortedDictionary<int, string> SendReversal(string rrn, TimeSpan? wait = null)
        {
            return SendAgain("0420", rrn, wait);
        }

        /// <summary>Advises that a payment this switch sent (by its reference number) did not complete: 0220, answered 0230.</summary>
        public SortedDictionary<int, string> SendAdvice(string rrn, TimeSpan? wait = null)
        {
            return SendAgain("0220", rrn, wait);
        }

        private SortedDictionary<int, string> SendAgain(string type, string rrn, TimeSpan? wait)
        {
            SortedDictionary<int, string> payment;
            lock (payments)
                if (!payments.TryGetValue(rrn, out payment))
                    throw new ArgumentException("No payment with reference " + rrn + " was sent.");
            var fields = new SortedDictionary<int, string>(payment) { [7] = DateTime.Now.ToString("MMddHHmmss"), [11] = (Interlocked.Increment(ref trace) % 1000000).ToString("D6") };
            return Exchange(type, fields, wait);
        }

        /// <summary>Sends a message on the session and waits for the answer of the same reference number.</summary>
        private SortedDictionary<int, string> Exchange(string type, SortedDictionary<int, string> fields, TimeSpan? wait)
        {
            string key = fields[37];
            var answered = new ManualResetEventSlim(false);
            lock (waiting)
                waiting[key] = (answered, null);
            try
            {
                Send(type, fields);
                if (!answered.Wait(wait ?? TimeSpan.FromSeconds(30)))
                    return null;
                lock (waiting)
                    return waiting[key].Fields;
            }
            finally
            {
                lock (waiting)
                    waiting.Remove(key);
            }
        }

        private void Send(string type, SortedDictionary<int, string> fields)
        {
            NetworkStream stream;
            lock (sessionLock)
            {
                if (session == null)
                    throw new InvalidOperationException("The middleware is not connected to the mVisa switch.");
                stream = session.GetStream();
            }
            var data = IsoText.Write(type, fields);
            lock (stream)
            {
                stream.Write(data, 0, data.Length);
                stream.Flush();
            }
            Journal("out", type, fields);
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
                lock (sessionLock)
                {
                    session?.Close();
                    session = client;
                    IsSignedOn = false;
                }
                new Thread(() => Serve(client)) { IsBackground = true, Name = "mVisa connection" }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                var stream = client.GetStream();
                while (!stopping)
                {
                    var length = ReadExactly(stream, 2);
                    if (length == null)
                        break;
                    var message = IsoText.Read(ReadExactly(stream, (length[0] << 8) | length[1]));
                    Journal("in", message.Type, message.Fields);
                    Answer(message.Type, message.Fields);
                }
            }
            catch (Exception ex) when (!(ex is ThreadAbortException))
            {
                if (!stopping)
                    Console.Error.WriteLine("mVisa stand-in: {0}", ex.Message);
            }
            finally
            {
                lock (sessionLock)
                {
                    if (session == client)
                    {
                        session = null;
                        IsSignedOn = false;
                    }
                }
                client.Close();
            }
        }

        private void Answer(string type, SortedDictionary<int, string> fields)
        {
            fields.TryGetValue(37, out string rrn);
            // A 0420 reversal or 0220 advice from the middleware gets no answer here, though ISO
            // 8583 has the receiver answer it with 0430 or 0230.
            switch (type)
            {
                case "0800":
                    fields.TryGetValue(70, out string function);
                    if (function == "001")
                        IsSignedOn = true;
                    Send("0810", new SortedDictionary<int, string>
                    {
                        [7] = DateTime.Now.ToString("MMddHHmmss"), [11] = fields.TryGetValue(11, out string stan) ? stan : "000000",
                        [39] = "00", [48] = fields.TryGetValue(48, out string network) ? network : string.Empty, [70] = function
                    });
                    break;
                case "0200":
                    Send("0210", Refund(fields));
                    break;
                case "0210":
                case "0230":
                case "0430":
                    lock (waiting)
                        if (rrn != null && waiting.TryGetValue(rrn, out var pending))
                        {
                            waiting[rrn] = (pending.Answered, fields);
                            pending.Answered.Set();
                        }
                    break;
            }
        }

        /// <summary>A refund: approved within what the card paid in the payments this switch sent, less its refunds.</summary>
        private SortedDictionary<int, string> Refund(SortedDictionary<int, string> request)
        {
            var answer = new SortedDictionary<int, string>(request);
            answer.Remove(63);
            string card = request.TryGetValue(2, out string pan) ? pan : string.Empty;
            long amount = request.TryGetValue(4, out string text) && long.TryParse(text, out long value) ? value : 0;
            bool approved = false;
            lock (refundable)
            {
                if (amount > 0 && refundable.TryGetValue(card, out decimal left) && left >= amount)
                {
                    refundable[card] = left - amount;
                    approved = true;
                }
            }
            answer[39] = approved ? "00" : "13";
            if (approved)
            {
                string seed = (request.TryGetValue(11, out string stan) ? stan : string.Empty) + (request.TryGetValue(37, out string rrn) ? rrn : string.Empty);
                answer[38] = (Math.Abs(seed.Aggregate(17, (h, c) => unchecked(h * 31 + c))) % 1000000).ToString("D6");
            }
            return answer;
        }

        private void Journal(string direction, string type, SortedDictionary<int, string> fields)
        {
            var line = JsonConvert.SerializeObject(new { Time = DateTime.Now, Direction = direction, Type = type, Fields = fields }, Formatting.None);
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
