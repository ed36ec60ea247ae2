using System;
using System.Threading;
using Common.Message.IntegrationMessages;
using SOLRANEX.ISOEngine;

namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>
    /// The session with the mVisa switch: one TCP connection kept open to the mVisa host (ISO 8583 in its dialect, each
    /// message with its length in two bytes in front), on which the switch sends its P2M payments, reversals and
    /// advices and answers our network messages and refunds. MVisaManager signs it on and keeps it alive.
    /// </summary>
    public class mVisaCommunicator : SessionHostsCommunicator
    {
        public static mVisaCommunicator Instance { get; } = new mVisaCommunicator();

        private mVisaCommunicator()
        {
        }

        /// <summary>
        /// Sends a refund on the session and waits, at most the host's read timeout, for the switch's answer, which the
        /// reading loop hands over under the refund's retrieval reference number (<paramref name="manualResetEventName"/>).
        /// </summary>
        public IsoMessage SendMessageOnRefund(IsoMessageReq message, string manualResetEventName)
        {
            var answered = new ManualResetEvent(false);
            // The event is registered before sending so that a quick answer still finds it. A
            // refund with the same reference replaces the earlier entry.
            manualResetEvents[manualResetEventName] = answered;
            try
            {
                SendMessage(message.MessageBuffer);
                // Sixty seconds are used when there is no host or the host sets no read timeout.
                int timeout = (Host == null ? null : Host.ReadTimeout) ?? 60;
                if (!answered.WaitOne(TimeSpan.FromSeconds(timeout)))
                    throw new TimeoutException("The mVisa switch did not answer the refund " + manualResetEventName);
                IsoMessage response;
                // If the event was set without a stored message, the answer is null.
                manualResetEventMessages.TryGetValue(manualResetEventName, out response);
                return response;
            }
            finally
            {
                // This runs on every path, timeout and send failure included, so the name can be
                // registered again.
                RemoveFromManualResetEvents(manualResetEventName);
            }
        }
    }
}
