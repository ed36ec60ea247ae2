using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Common.Constants;
using SOLRANEX.ISOEngine;

namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>
    /// A session kept open with a switch: one TCP connection (ISO 8583, each message with its length in front), opened
    /// again when it drops and read on a thread of its own; an answer that a request waits for is handed over by its key.
    /// </summary>
    public abstract class SessionHostsCommunicator : HostsCommunicator
    {
        /// <summary>
        /// One lock per session, so the length and body of two messages never interleave on the
        /// stream.
        /// </summary>
        private readonly object writeLock = new object();
        /// <summary>
        /// A key is present only while its request waits; the answer goes to the second dictionary
        /// under the same key.
        /// </summary>
        protected readonly ConcurrentDictionary<string, ManualResetEvent> manualResetEvents = new ConcurrentDictionary<string, ManualResetEvent>();
        protected readonly ConcurrentDictionary<string, IsoMessage> manualResetEventMessages = new ConcurrentDictionary<string, IsoMessage>();

        /// <summary>Takes the settings of the host; a session open with another host is closed.</summary>
        public void Configure(HostsCommunicator host)
        {
            // Closed before the new settings load, so no connection to the old host stays open;
            // SessionClosed then clears the state.
            Disconnect();
            Load(host.Host);
            SessionClosed();
        }

        /// <summary>What the session keeps of its state once it is closed.</summary>
        protected virtual void SessionClosed()
        {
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
                // The second's pause keeps a caller that retries in a loop from hammering a host
                // that does not answer.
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
                // The length header is added only when the message does not already carry one, so
                // it is never sent twice.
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
                    // ASCII sessions put four digits in front; others two bytes, high byte first,
                    // so 0x01 0x2C means 300 bytes.
                    var length = Read(MessageType == MessageType.ASCII ? 4 : 2);
                    // Digits that do not parse throw here and close the session like any other
                    // read failure.
                    int count = MessageType == MessageType.ASCII ? int.Parse(System.Text.Encoding.ASCII.GetString(length)) : (length[0] << 8) | length[1];
                    return new List<IsoMessage> { MessageFactory.Instance.ParseMessage(Read(count), MessageFormat, false) };
                }
                catch (Exception)
                {
                    // Any failure, timeout included, closes the session and clears its state; the
                    // rethrow faults the task for the reader.
                    Disconnect();
                    SessionClosed();
                    throw;
                }
            }, cancellationToken, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>Keeps the answer for the request that waits under <paramref name="key"/>.</summary>
        public void SetIsoMessageToManualResetEvent(string key, IsoMessage message)
        {
            // An answer nobody waits for is dropped, so late answers do not pile up.
            if (manualResetEvents.ContainsKey(key))
                manualResetEventMessages[key] = message;
        }

        public ManualResetEvent GetManualResetEvent(string key)
        {
            ManualResetEvent manualResetEvent;
            // Null when no request waits under the key.
            return manualResetEvents.TryGetValue(key, out manualResetEvent) ? manualResetEvent : null;
        }

        public void RemoveFromManualResetEvents(string key)
        {
            ManualResetEvent manualResetEvent;
            IsoMessage message;
            // Both entries go, so a key used again never finds an earlier answer.
            manualResetEvents.TryRemove(key, out manualResetEvent);
            manualResetEventMessages.TryRemove(key, out message);
        }
    }
}
