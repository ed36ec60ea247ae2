using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Common.Constants;
using Common.Message.IntegrationMessages;
using SOLRANEX.ISOEngine;

namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>
    /// The session with the mVisa switch: one TCP connection kept open to the mVisa host (ISO 8583 in its dialect, each
    /// message with its length in two bytes in front), on which the switch sends its P2M payments, reversals and
    /// advices and answers our network messages and refunds. MVisaManager signs it on and keeps it alive.
    /// </summary>
    public class mVisaCommunicator : HostsCommunicator
    {
        private readonly object writeLock = new object();
        private readonly ConcurrentDictionary<string, ManualResetEvent> manualResetEvents = new ConcurrentDictionary<string, ManualResetEvent>();
        private readonly ConcurrentDictionary<string, IsoMessage> manualResetEventMessages = new ConcurrentDictionary<string, IsoMessage>();

        public static mVisaCommunicator Instance { get; } = new mVisaCommunicator();

        private mVisaCommunicator()
        {
        }

        /// <summary>Takes the settings of the mVisa host; a session open with another host is closed.</summary>
        public void Configure(HostsCommunicator host)
        {
            Disconnect();
            Load(host.Host);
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

        /// <summary>Sends a message on the session, its length in front (where the adapter did not put it there).</summary>
        public void SendMessage(byte[] message)
        {
            lock (writeLock)
            {
                if (stream == null)
                    throw new IOException("No session with host " + HostName);
                if (!Framed(message))
                {
                    var length = LengthHeader(message.Length);
                    stream.Write(length, 0, length.Length);
                }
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
                    throw;
                }
            }, cancellationToken, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Sends a refund on the session and waits, at most the host's read timeout, for the switch's answer, which the
        /// reading loop hands over under the refund's retrieval reference number (<paramref name="manualResetEventName"/>).
        /// </summary>
        public IsoMessage SendMessageOnRefund(IsoMessageReq message, string manualResetEventName)
        {
            var answered = new ManualResetEvent(false);
            manualResetEvents[manualResetEventName] = answered;
            try
            {
                SendMessage(message.MessageBuffer);
                int timeout = (Host == null ? null : Host.ReadTimeout) ?? 60;
                if (!answered.WaitOne(TimeSpan.FromSeconds(timeout)))
                    throw new TimeoutException("The mVisa switch did not answer the refund " + manualResetEventName);
                IsoMessage response;
                manualResetEventMessages.TryGetValue(manualResetEventName, out response);
                return response;
            }
            finally
            {
                RemoveFromManualResetEvents(manualResetEventName);
            }
        }

        public void SetIsoMessageToManualResetEvent(string key, IsoMessage message)
        {
            if (manualResetEvents.ContainsKey(key))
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
    }
}
