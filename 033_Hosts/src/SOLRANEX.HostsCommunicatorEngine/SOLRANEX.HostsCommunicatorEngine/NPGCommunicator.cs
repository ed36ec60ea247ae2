using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Constants;
using SOLRANEX.ISOEngine;
using SOLRANEX.Utilities;

namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>
    /// The session with the NPG switch: one TCP connection kept open to the NPG host (ISO 8583 in its dialect, each
    /// message with its length in front), signed on, kept alive by echoes and read for what the switch sends. The
    /// network management messages are 1804 requests and 1814 answers: function code (field 24) 801 sign-on, 802
    /// sign-off, 831 echo; action code (field 39) 800 accepts.
    /// </summary>
    public class NPGCommunicator : HostsCommunicator
    {
        private const int NetworkRequest = 0x1804;
        private const int NetworkResponse = 0x1814;

        private static int lastTraceNumber;

        private readonly object writeLock = new object();
        private readonly ConcurrentDictionary<string, ManualResetEvent> manualResetEvents = new ConcurrentDictionary<string, ManualResetEvent>();
        private readonly ConcurrentDictionary<string, IsoMessage> manualResetEventMessages = new ConcurrentDictionary<string, IsoMessage>();

        public static NPGCommunicator Instance { get; } = new NPGCommunicator();

        private NPGCommunicator()
        {
        }

        public bool Isconnected { get; set; }

        /// <summary>The switch accepted our sign-on (or the configuration asks for none).</summary>
        public bool IsLoggedIn { get; set; }

        /// <summary>The session is signed off, by us or by the switch.</summary>
        public bool IsLogoff { get; set; }

        /// <summary>Our answer to the switch's sign-off (hexadecimal), sent once no request waits for its answer.</summary>
        public string LogOffResponse { get; set; }

        /// <summary>Takes the settings of the NPG host; a session open with another host is closed.</summary>
        public void Configure(HostsCommunicator host)
        {
            Disconnect();
            Load(host.Host);
            Isconnected = false;
            IsLoggedIn = false;
        }

        /// <summary>True when the connection is open, else opens it; a host that does not answer is tried again a second later.</summary>
        public bool CheckConnection()
        {
            if (client != null && client.Connected && stream != null)
                return true;
            try
            {
                Disconnect();
                return Connect();
            }
            catch (Exception ex)
            {
                LogException(ex);
                Disconnect();
                Thread.Sleep(1000);
                return false;
            }
        }

        public void SendNetworkMessage(NetworkMessages networkMessage)
        {
            try
            {
                var message = MessageFactory.Instance.NewMessage(MessageFormat, NetworkRequest);
                MessageFactory.Instance.SetMessageFieldValue(message, 7, DateTime.Now.ToString("MMddHHmmss"));
                MessageFactory.Instance.SetMessageFieldValue(message, 11, (Interlocked.Increment(ref lastTraceNumber) % 1000000).ToString("D6"));
                MessageFactory.Instance.SetMessageFieldValue(message, 24, ((int)networkMessage).ToString());
                SendMessage(message.GetBytes());
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>Sends a message on the session, its length in front.</summary>
        public void SendMessage(byte[] message)
        {
            lock (writeLock)
            {
                if (stream == null)
                    throw new IOException("No session with host " + HostName);
                var length = LengthHeader(message.Length);
                stream.Write(length, 0, length.Length);
                stream.Write(message, 0, message.Length);
                stream.Flush();
            }
        }

        /// <summary>
        /// The next message the switch sends, read on a thread of its own (a read waits at most the host's read timeout;
        /// the echoes keep the switch talking); a session that ends is closed, to be opened and signed on again.
        /// </summary>
        public Task<List<IsoMessage>> ReadMessageAsync(CancellationToken cancellationToken)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    var length = Read(MessageType == MessageType.ASCII ? 4 : 2);
                    int count = MessageType == MessageType.ASCII ? int.Parse(System.Text.Encoding.ASCII.GetString(length)) : (length[0] << 8) | length[1];
                    return new List<IsoMessage> { MessageFactory.Instance.ParseMessage(Read(count), MessageFormat, false) };
                }
                catch (Exception)
                {
                    Disconnect();
                    Isconnected = false;
                    IsLoggedIn = false;
                    throw;
                }
            }, cancellationToken, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>Answers the switch's network management requests; its sign-off is answered once no request waits.</summary>
        public void ReplyAllNetwork(List<IsoMessage> requests)
        {
            foreach (var request in requests)
            {
                var response = MessageFactory.Instance.NewMessage(MessageFormat, NetworkResponse);
                foreach (int field in new[] { 7, 11, 24 }.Where(f => request.GetObjectValue(f) != null))
                    MessageFactory.Instance.SetMessageFieldValue(response, field, request.GetObjectValue(field));
                MessageFactory.Instance.SetMessageFieldValue(response, 39, NPGConstants.NetworkAccepted);
                if (Convert.ToString(request.GetObjectValue(24)) == ((int)NetworkMessages.SignOff).ToString())
                {
                    LogOffResponse = response.GetBytes().ByteArrayToString();
                    IsLogoff = true;
                    IsLoggedIn = false;
                }
                else
                {
                    SendMessage(response.GetBytes());
                }
            }
        }

        /// <summary>Whether the session is signed on after the switch's answers to our network management requests.</summary>
        public bool ParseResponseNetwork(List<IsoMessage> responses)
        {
            bool isLoggedIn = IsLoggedIn;
            foreach (var response in responses)
            {
                bool isAccepted = Convert.ToString(response.GetObjectValue(39)) == NPGConstants.NetworkAccepted;
                if (Convert.ToString(response.GetObjectValue(24)) == ((int)NetworkMessages.SignOff).ToString())
                {
                    IsLogoff = isAccepted;
                    isLoggedIn = false;
                }
                else
                {
                    isLoggedIn = isAccepted;
                    if (isAccepted)
                        IsLogoff = false;
                }
            }
            return isLoggedIn;
        }

        public void SetIsoMessageToManualResetEvent(string key, IsoMessage message)
        {
            manualResetEventMessages[key] = message;
        }

        public ManualResetEvent GetManualResetEvent(string key)
        {
            ManualResetEvent manualResetEvent;
            return manualResetEvents.TryGetValue(key, out manualResetEvent) ? manualResetEvent : null;
        }

        public void RemoveFromManualResetEvents(string key)
        {
            ManualResetEvent manualResetEvent;
            IsoMessage message;
            manualResetEvents.TryRemove(key, out manualResetEvent);
            manualResetEventMessages.TryRemove(key, out message);
        }

        /// <summary>True while a request waits for its answer from the switch.</summary>
        public bool IsFoundManualResetEvents()
        {
            return !manualResetEvents.IsEmpty;
        }
    }
}
