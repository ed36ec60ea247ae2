using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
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
    public class NPGCommunicator : SessionHostsCommunicator
    {
        /// <summary>
        /// Written in hexadecimal so the digits read as the message type: 1804 for requests, 1814
        /// for answers.
        /// </summary>
        private const int NetworkRequest = 0x1804;
        private const int NetworkResponse = 0x1814;

        /// <summary>
        /// One counter for the whole process, so every network request gets the next trace number
        /// (field 11).
        /// </summary>
        private static int lastTraceNumber;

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

        protected override void SessionClosed()
        {
            Isconnected = false;
            IsLoggedIn = false;
        }

        public void SendNetworkMessage(NetworkMessages networkMessage)
        {
            try
            {
                var message = MessageFactory.Instance.NewMessage(MessageFormat, NetworkRequest);
                // Field 7 is the local time as ten digits: month, day, hour, minute, second.
                MessageFactory.Instance.SetMessageFieldValue(message, 7, DateTime.Now.ToString("MMddHHmmss"));
                // Interlocked keeps numbers distinct when threads send at once; modulo keeps six
                // digits, so 1000001 goes out as 000001.
                MessageFactory.Instance.SetMessageFieldValue(message, 11, (Interlocked.Increment(ref lastTraceNumber) % 1000000).ToString("D6"));
                MessageFactory.Instance.SetMessageFieldValue(message, 24, ((int)networkMessage).ToString());
                SendMessage(message.GetBytes());
            }
            catch (Exception ex)
            {
                // A failed send is only logged; the caller gets no error and must learn of it from
                // the missing answer.
                LogException(ex);
            }
        }

        /// <summary>Answers the switch's network management requests; its sign-off is answered once no request waits.</summary>
        public void ReplyAllNetwork(List<IsoMessage> requests)
        {
            foreach (var request in requests)
            {
                var response = MessageFactory.Instance.NewMessage(MessageFormat, NetworkResponse);
                // Only fields the request carries are echoed, so the answer matches the request by
                // time, trace number and function code.
                foreach (int field in new[] { 7, 11, 24 }.Where(f => request.GetObjectValue(f) != null))
                    MessageFactory.Instance.SetMessageFieldValue(response, field, request.GetObjectValue(field));
                MessageFactory.Instance.SetMessageFieldValue(response, 39, NPGConstants.NetworkAccepted);
                // The sign-off answer is kept as hexadecimal instead of sent, and the session
                // counts as signed off at once.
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
            // Starts from the current state, so an empty list changes nothing and the last answer
            // in the list decides.
            bool isLoggedIn = IsLoggedIn;
            foreach (var response in responses)
            {
                bool isAccepted = Convert.ToString(response.GetObjectValue(39)) == NPGConstants.NetworkAccepted;
                if (Convert.ToString(response.GetObjectValue(24)) == ((int)NetworkMessages.SignOff).ToString())
                {
                    // A rejected sign-off leaves IsLogoff false, yet the session is still no
                    // longer signed on.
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

        /// <summary>True while a request waits for its answer from the switch.</summary>
        public bool IsFoundManualResetEvents()
        {
            // Any key still present means an answer is awaited, which holds back the kept sign-off
            // answer.
            return !manualResetEvents.IsEmpty;
        }
    }
}
