/*
 * Keeps one long-running connection loop to the host named by mVisaConstants.mVisa. It configures
 * the communicator and starts a repeating login timer, then reads ISO 8583 messages in batches and
 * dispatches each one by message type. Requests (0200, 0420, 0220) go to P2M services, whose
 * response buffers are written back. 0210 replies are matched to waiting senders by RRN and a
 * ManualResetEvent. 0800/0810 network messages drive the shared isLoggedIn flag and the keep-alive
 * timer. Any failure in a pass disconnects, clears the login state, stops keep-alive and retries
 * after ten seconds, so the login timer can log in again.
 */
using Common.Constants;
using Common.Exceptions;
using Common.Message.IntegrationMessages;
using Framework.Core;
using Framework.Manager;
using SOLRANEX.Adapters;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.ISOEngine;
using ISOFields = SOLRANEX.ISOEngine.ISOFields;
using SOLRANEX.Utilities;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;

namespace SOLRANEX.mVisaManagement
{
    public static class MVisaManager
    {
        /// <summary>
        /// Shared between the reader loop and the timer callbacks. It is set true on an approved
        /// login, and cleared at loop start and after any failed pass. SendLogin sends nothing
        /// while it is true.
        /// </summary>
        public static bool isLoggedIn = false;
        /// <summary>
        /// Source of the six-digit system trace numbers, used by the loop and both timer callbacks,
        /// seeded from the current millisecond.
        /// </summary>
        static Random rand = new Random(DateTime.Now.Millisecond);
        /// <summary>
        /// Created on first use and then reused; disabling it stops echoes until the next approved
        /// login.
        /// </summary>
        static System.Timers.Timer keepAliveTimer = null;
        static System.Timers.Timer loginTimer = null;

        /// <summary>
        /// Token passed to every read; nothing in this class cancels it.
        /// </summary>
        static CancellationTokenSource m_cancelationTokenSource = new CancellationTokenSource();
        private static Task _task;
        /// <summary>
        /// Holds the current read so its typed result can be taken after it is awaited.
        /// </summary>
        private static Task _readingTask;

        public static void StartTCPListner()
        {
            try
            {
                // Only the first call starts the loop; later calls find _task set and do nothing.
                if (_task == null)
                {
                    _task = Task.Run(() => { TCPListnerThread(); });
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        /// <summary>
        /// Passes the refund request and an event name to the communicator; replies come back
        /// through the 0210 branch below. Any exception is logged and null is returned, so callers
        /// must treat null as failure.
        /// </summary>
        public static IsoMessage SendMessageOnRefund(Common.Message.IntegrationMessages.IsoMessageReq Message, string manualResetEventName)
        {
            try
            {
                var refundResponse= mVisaCommunicator.Instance.SendMessageOnRefund(Message, manualResetEventName);
                return refundResponse;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                return null;
            }
        }
        /// <summary>
        /// The outer try only catches setup failures such as a missing host, which end the listener
        /// for good; the inner try keeps the while loop running across read and dispatch errors.
        /// </summary>
        private static async void TCPListnerThread()
        {
            try
            {
                var host = MWServer.Instance.HostsFactory.HostsList.FirstOrDefault(h => h.HostName == mVisaConstants.mVisa);
                if (host == null)
                {
                    throw new SOLRANEXBusinessException("mVisa Host isn't configured at the system");
                }
                mVisaCommunicator.Instance.Configure(host);

                MVISAMessagesAdapter isoAdapter = new MVISAMessagesAdapter();
                isLoggedIn = false;
                mVisaCommunicator.Instance.CheckConnection();
                // Login state starts cleared and the login timer starts before the first read. Its
                // first 0800 goes out 30 seconds later and repeats until an approval sets
                // isLoggedIn.
                StartLogin();
                while (true)
                {
                    try
                    {
                        // Called at the start of every pass, including the first pass after a
                        // failure-triggered Disconnect.
                        mVisaCommunicator.Instance.CheckConnection();
                        _readingTask = mVisaCommunicator.Instance.ReadMessageAsync(m_cancelationTokenSource.Token);
                        await _readingTask;
                        // The result is read by casting the stored task to the list type; a null
                        // or empty list just starts the next pass.
                        var externalMessages = (_readingTask as Task<System.Collections.Generic.List<IsoMessage>>).Result;
                        if (externalMessages != null && externalMessages.Any())
                        {
                             foreach (IsoMessage exMessage in externalMessages)
                            
                            {
                                // Only branches that assign this buffer send a reply; 0210, 0810
                                // and unknown types send nothing.
                                byte[] responseBuffer = null;
                                switch (exMessage.TypeStr)
                                {
                                    // AllowAnonymous is set before ExecuteOperation, and the
                                    // service's ResponseMessageBuffer becomes the reply.
                                    case "0200": //XChangeRequest 
                                        {
                                            P2MService p2mVisa = new P2MService();
                                            p2mVisa.AllowAnonymous = true;
                                            var responseP2M = p2mVisa.ExecuteOperation(new Common.Message.mVisaMessages.P2MmVisaReq { IsoMessage = exMessage });
                                            responseBuffer = responseP2M.ResponseMessageBuffer;
                                            break;
                                        }
                                    case "0210": //response to a pending request
                                        {
                                            // When the message carries no RRN, the empty string is
                                            // used as the key.
                                            string rrn = string.Empty;
                                            var messageObject = exMessage.GetObjectValue(ISOFields.FIELD_RRN);
                                            if (messageObject != null)
                                            {
                                                rrn = messageObject.ToString();
                                            }
                                            // The message is stored before the event is set, so
                                            // the woken thread finds it already in place.
                                            mVisaCommunicator.Instance.SetIsoMessageToManualResetEvent(rrn, exMessage);
                                            ManualResetEvent manualResetEvent = mVisaCommunicator.Instance.GetManualResetEvent(rrn);
                                            if (manualResetEvent != null)
                                            {
                                                manualResetEvent.Set();
                                            }
                                            break;
                                        }
                                    case "0800": //XNetworkRequest
                                        {
                                            // The host's network request is parsed only to read
                                            // its function code, which is echoed back in an 0810
                                            // with a fresh trace number.
                                            var networkResponse = new Common.Message.CubeMessages.ExecuteTransactionRes();
                                            isoAdapter.ConvertFromExternalResponse(exMessage, networkResponse);
                                            // rand.Next(0, 999999) yields 0 to 999998, and the
                                            // format pads to six digits, e.g. 42 becomes "000042".
                                            var request = new Common.Message.CubeMessages.ExecuteTransactionReq()
                                            { MessageTypeID = "0810", SystemTraceNr = string.Format("{0:000000}", rand.Next(0, 999999)), FunctionCode = networkResponse.FunctionCode };

                                            var responseMessage = (IsoMessageReq)isoAdapter.ConvertToExternalRequest(request, MessageFormat.ISO8583_2);
                                            responseBuffer = responseMessage.MessageBuffer;

                                            // A host-initiated 0800 with function code 001 also
                                            // counts as logged in and starts echoes without
                                            // waiting for a reply to our own login.
                                            if (networkResponse.FunctionCode == "001")
                                            {
                                                LogManager.LogMessage("logged in to mVisa", 3, 13);
                                                isLoggedIn = true;
                                                StartKeepAlive();
                                            }

                                            break;
                                        }
                                    case "0810": //XNetworkResponse
                                        {
                                            var loginResponse = new Common.Message.CubeMessages.ExecuteTransactionRes();
                                            isoAdapter.ConvertFromExternalResponse(exMessage, loginResponse);
                                            // Only replies with function code 001 (the code
                                            // SendLogin uses) are acted on. Approval needs action
                                            // code 00; anything else is logged, and the login
                                            // timer keeps retrying.
                                            if (loginResponse.FunctionCode == "001")
                                            {
                                                if (loginResponse.ActionCode == "00")
                                                {
                                                    LogManager.LogMessage("logged in to mVisa", 3, 13);
                                                    isLoggedIn = true;
                                                    StartKeepAlive();
                                                }
                                                else
                                                {
                                                    LogManager.LogMessage($"login not approved from mVisa, Response Code: {loginResponse.ActionCode}", 3, 13);
                                                }
                                            }

                                            break;
                                        }
                                    case "0420": //XReversalRequest
                                        {

                                            // Handled like 0200, but through P2MReversalService.
                                            P2MReversalService p2MReversalService = new P2MReversalService();
                                            p2MReversalService.AllowAnonymous = true;
                                            var responseP2MReversalService = p2MReversalService.ExecuteOperation(new Common.Message.mVisaMessages.P2MReversalmVisaReq { IsoMessage = exMessage });
                                            responseBuffer = responseP2MReversalService.ResponseMessageBuffer;
                                            break;

                                        }
                                    case "0220": //advice
                                        {
                                            P2MAdviceService p2MAdviceService = new P2MAdviceService();
                                            p2MAdviceService.AllowAnonymous = true;

                                            // The advice is wrapped in the same request type used
                                            // for reversals before it is passed to
                                            // P2MAdviceService.
                                            var responseP2MAdviceService = p2MAdviceService.ExecuteOperation(new Common.Message.mVisaMessages.P2MReversalmVisaReq { IsoMessage = exMessage });
                                            responseBuffer = responseP2MAdviceService.ResponseMessageBuffer;
                                            break;
                                        }
                                    // Other message types are ignored and get no reply.
                                    default:
                                        break;
                                }

                                if (responseBuffer != null)
                                {
                                    mVisaCommunicator.Instance.SendMessage(responseBuffer);
                                }

                                responseBuffer = null;
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        LogManager.LogException(ex);

                        // A failed pass resets state so the next pass starts clean. The loop
                        // disconnects and marks itself logged out, which lets the still-running
                        // login timer resend 0800/001, then stops echoes until a new approval
                        // restarts them.
                        mVisaCommunicator.Instance.Disconnect();

                        isLoggedIn = false;

                        if (keepAliveTimer != null)
                        {
                            keepAliveTimer.Enabled = false;
                        }

                        // Blocks the current thread for ten seconds before the loop retries.
                        Thread.Sleep(TimeSpan.FromSeconds(10));
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only when setup fails, e.g. no mVisa host. The listener then stops, and
                // _task stays set, so StartTCPListner won't start it again.
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Timer callback that runs every 30 seconds and returns early while logged in, so it only
        /// resends after startup or after a failure clears isLoggedIn. It sends an 0800 with
        /// function code 001 and a random trace number.
        /// </summary>
        private static void SendLogin(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (isLoggedIn)
                    return;
                LogManager.LogMessage("start login to mVisa", 3, 13);
                MVISAMessagesAdapter isoAdapter = new MVISAMessagesAdapter();
                var request = new Common.Message.CubeMessages.ExecuteTransactionReq()
                { MessageTypeID = "0800", SystemTraceNr = string.Format("{0:000000}", rand.Next(0, 999999)), FunctionCode = "001" };

                var responseMessage = (IsoMessageReq)isoAdapter.ConvertToExternalRequest(request, Common.Constants.MessageFormat.ISO8583_2);

                LogManager.LogMessage($"Login Message Req: {responseMessage.ISO}", 3, 13);
                mVisaCommunicator.Instance.SendMessage(responseMessage.MessageBuffer);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Creates the 30-second echo timer on first use, then enables it. Repeated approvals reuse
        /// the same timer, so the handler is attached only once.
        /// </summary>
        private static void StartKeepAlive()
        {
            if (keepAliveTimer == null)
            {
                double interval = TimeSpan.FromSeconds(30).TotalMilliseconds;
                keepAliveTimer = new System.Timers.Timer();
                keepAliveTimer.Elapsed += (sender, e) => SendKeepAlive(sender, e);
                keepAliveTimer.Interval = interval;
            }

            if (!keepAliveTimer.Enabled)
            {
                keepAliveTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Same lazy setup for the login timer. Nothing disables it; SendLogin's isLoggedIn check
        /// decides whether anything is sent.
        /// </summary>
        private static void StartLogin()
        {
            if (loginTimer == null)
            {
                double interval = TimeSpan.FromSeconds(30).TotalMilliseconds;
                loginTimer = new System.Timers.Timer();
                loginTimer.Elapsed += (sender, e) => SendLogin(sender, e);
                loginTimer.Interval = interval;
            }

            if (!loginTimer.Enabled)
            {
                loginTimer.Enabled = true;
            }
        }

        private static void StopKeepAlive()
        {
            if (keepAliveTimer != null)
            {
                keepAliveTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Sends an 0800 with function code 301 every 30 seconds while the timer is enabled. It
        /// doesn't check isLoggedIn and relies on the timer being disabled after a failure.
        /// </summary>
        private static void SendKeepAlive(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                LogManager.LogMessage("start echo to mVisa", 3, 12);
                MVISAMessagesAdapter isoAdapter = new MVISAMessagesAdapter();
                var internalRequest = new Common.Message.CubeMessages.ExecuteTransactionReq()
                { MessageTypeID = "0800", SystemTraceNr = string.Format("{0:000000}", rand.Next(0, 999999)), FunctionCode = "301" };

                var echoMessage = (IsoMessageReq)isoAdapter.ConvertToExternalRequest(internalRequest, Common.Constants.MessageFormat.ISO8583_2);
                // Logging runs on a separate task so the send below doesn't wait for it; any PAN
                // on the request is masked in the logged string.
                Task.Run(() =>
                {
                    var isoString = echoMessage.ISO;
                    if (!string.IsNullOrWhiteSpace(internalRequest.PAN))
                        isoString = isoString.Replace(internalRequest.PAN, internalRequest.PAN.MaskCard());

                    LogManager.LogMessage($"echo Message Req: {isoString}", 3, 12);
                });
                mVisaCommunicator.Instance.SendMessage(echoMessage.MessageBuffer);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
    }
}
