/*
 * Runs a background loop that keeps the connection to the NPG host configured, connected and
 * signed on, and routes what the host sends. Each pass re-reads the listener and logoff settings,
 * checks the connection, sends sign-on or echo messages, reads a batch of incoming ISO messages
 * and splits them by message type. Network requests are answered and network responses set the
 * communicator's logged-in flag. Financial responses are handled on a separate task, which pairs
 * each one with a waiting caller through a manual reset event keyed by retrieval reference number
 * plus field 7.
 */
using Common.Constants;
using Common.Message.SysPrefrencesMessages;
using Framework.Core;
using Framework.Manager;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.ISOEngine;
using ISOFields = SOLRANEX.ISOEngine.ISOFields;
using SOLRANEX.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace SOLRANEX.NPGManagement
{
    public class NPGManager
    {
        private static Task _task;
        private static Task _echoTask;
        private static Random rand = new Random(DateTime.Now.Millisecond);
        public static void StartTCPListner()
        {
            try
            {               
                // A call while the earlier loop is still running does nothing; a new loop starts
                // only when none exists or the previous one has ended.
                if (_task == null || _task.IsCompleted)
                    _task = Task.Run(() =>
                    {
                        return TCPListnerThread();
                    });
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Its token is passed to every message read in the loop.
        /// </summary>
        static CancellationTokenSource m_cancelationTokenSource = new CancellationTokenSource();

        private static bool _NPGListnerEnabled { get; set; }
        private static bool _NPGIsLogoff { get; set; }

        /// <summary>
        /// Runs until an exception escapes the inner try; the outer catch then disconnects and the
        /// task completes, so StartTCPListner can start a new loop.
        /// </summary>
        private static async Task TCPListnerThread()
        {
            try
            {
                SetNPGConfigure();

                while (true)
                {
                    // Both flags are read again on each pass, so configuration changes take effect
                    // without a restart.
                    _NPGListnerEnabled = SysConfigurationManager.GetConfParamBool(ConfParameterConstants.NPGListnerEnabled);
                    _NPGIsLogoff = SysConfigurationManager.GetConfParamBool(ConfParameterConstants.NPGIsLogoff);
                    if (_NPGListnerEnabled && IsSetNPGConfigration())
                    {
                        // Signs on only when logoff is not configured and the communicator
                        // currently reports itself logged off.
                        if (!_NPGIsLogoff)
                            if (NPGCommunicator.Instance.IsLogoff)
                                NPGCommunicator.Instance.SendNetworkMessage(NetworkMessages.SignOn);

                        try
                        {
                            // Reconfigures when the communicator holds a different host ID than
                            // the NPG host.
                            if (NPGCommunicator.Instance.HostID != NPGConstants.NPGHostId)
                                SetNPGConfigure();

                            NPGCommunicator.Instance.Isconnected = NPGCommunicator.Instance.CheckConnection();
                            if (!NPGCommunicator.Instance.Isconnected)
                            {
                                // A failed connection check reconfigures and restarts the pass
                                // without reading any messages.
                                SetNPGConfigure();
                                continue;
                            }
                            else
                            {
                                if (!NPGCommunicator.Instance.IsLoggedIn && _NPGListnerEnabled && !NPGCommunicator.Instance.IsLogoff)
                                    NPGCommunicator.Instance.SendNetworkMessage(NetworkMessages.SignOn);
                                else
                                {
                                    // The echo loop is created once and never replaced; it sends
                                    // an echo every 30 seconds, but only while logged in and the
                                    // listener is enabled.
                                    if (_echoTask == null)
                                    {
                                        _echoTask = Task.Run(() =>
                                        {
                                            while (true)
                                            {
                                                if (NPGCommunicator.Instance.IsLoggedIn && _NPGListnerEnabled)
                                                    NPGCommunicator.Instance.SendNetworkMessage(NetworkMessages.Echo);
                                                Thread.Sleep(Convert.ToInt32(TimeSpan.FromSeconds(30).TotalMilliseconds));
                                            }
                                        });
                                    }

                                    // A pending logoff response, held as a hex string, is sent
                                    // only when no manual reset events are found, and is then
                                    // cleared so it goes out once.
                                    var logOffResponseForNPG = NPGCommunicator.Instance.LogOffResponse;
                                    if (!string.IsNullOrWhiteSpace(logOffResponseForNPG))
                                    {
                                        if (!NPGCommunicator.Instance.IsFoundManualResetEvents())
                                        {
                                            NPGCommunicator.Instance.SendMessage(HexConverter.StringToByteArray(logOffResponseForNPG));
                                            NPGCommunicator.Instance.LogOffResponse = null;
                                        }
                                    }
                                }

                                if (NPGCommunicator.Instance.Isconnected)
                                {
                                    // When UseNPGLogin is false the communicator is treated as
                                    // logged in without a sign-on exchange.
                                    if (!NPGCommunicator.Instance.IsLoggedIn)
                                        NPGCommunicator.Instance.IsLoggedIn = !SysConfigurationManager.GetConfParamBool(ConfParameterConstants.UseNPGLogin);

                                    var allMessagesFromNPG = await NPGCommunicator.Instance.ReadMessageAsync(m_cancelationTokenSource.Token);
                                    if (allMessagesFromNPG != null && allMessagesFromNPG.Any())
                                    {
                                        // MT1804 messages get a reply for the whole batch, and
                                        // MT1814 messages decide the logged-in state.
                                        var requestMessageFromNPG = allMessagesFromNPG.Where(s => s.TypeStr == MessageTypeConstants.MT1804);
                                        if (requestMessageFromNPG != null && requestMessageFromNPG.Any())
                                        {
                                            NPGCommunicator.Instance.ReplyAllNetwork(requestMessageFromNPG.ToList());
                                        }
                                        var responseMessageFromNPG = allMessagesFromNPG.Where(s => s.TypeStr == MessageTypeConstants.MT1814);
                                        if (responseMessageFromNPG != null && responseMessageFromNPG.Any())
                                        {
                                            NPGCommunicator.Instance.IsLoggedIn = NPGCommunicator.Instance.ParseResponseNetwork(responseMessageFromNPG.ToList());
                                        }

                                        // These responses are processed on another task so the
                                        // loop can return to reading without waiting.
                                        var messageType = new List<string>() { MessageTypeConstants.MT1210, MessageTypeConstants.MT1410, MessageTypeConstants.MT1430 };
                                        var responseEcommerceFromNPG = allMessagesFromNPG.Where(s => messageType.Contains(s.TypeStr));
                                        if (responseEcommerceFromNPG != null && responseEcommerceFromNPG.Any())
                                        {
                                            Task.Run(() =>
                                            {
                                                foreach (var iso in responseEcommerceFromNPG.ToList())
                                                {
                                                    try
                                                    {
                                                        // Each message is parsed again from its bytes as ISO
                                                        // 8583-1987 before its fields are read.
                                                        var isoDupp = MessageFactory.Instance.ParseMessage(iso.GetBytes(), MessageFormat.ISO87, true);
                                                        var stan = string.Empty;
                                                        var rrn = string.Empty;
                                                        var responseCode = string.Empty;

                                                        var temp = isoDupp.GetObjectValue(ISOFields.DE7TransmissionDateTime);
                                                        if (temp != null)
                                                            stan = temp.ToString();
                                                        temp = isoDupp.GetObjectValue(ISOFields.DE37RetrievalReferenceNumber);
                                                        if (temp != null)
                                                            rrn = temp.ToString();
                                                        temp = isoDupp.GetObjectValue(ISOFields.DE39ResponseCode);
                                                        if (temp != null)
                                                            responseCode = temp.ToString();
                                                        // Absent fields stay empty, so with RRN
                                                        // "123456789012" and field 7 "0101120000" the key is
                                                        // "1234567890120101120000", and with no RRN it is
                                                        // "0101120000".
                                                        var key = string.Format("{0}{1}", rrn, stan);
                                                        // MT1210 and MT1430 messages are stored under the
                                                        // key, and any thread waiting on that key's event is
                                                        // released.
                                                        if (isoDupp.TypeStr == MessageTypeConstants.MT1210 || isoDupp.TypeStr == MessageTypeConstants.MT1430)
                                                        {
                                                            NPGCommunicator.Instance.SetIsoMessageToManualResetEvent(key, isoDupp);
                                                            var manualResetEvent = NPGCommunicator.Instance.GetManualResetEvent(key);
                                                            if (manualResetEvent != null)
                                                                manualResetEvent.Set();
                                                        }
                                                        else
                                                        {
                                                            // Otherwise, only the exact response code "0"
                                                            // removes both the plain key and its "Reversal"
                                                            // counterpart from the waiting events.
                                                            if (!string.IsNullOrWhiteSpace(responseCode) && responseCode == "0")
                                                            {
                                                                NPGCommunicator.Instance.RemoveFromManualResetEvents(key);
                                                                NPGCommunicator.Instance.RemoveFromManualResetEvents(string.Format("Reversal{0}", key));
                                                            }
                                                        }
                                                    }
                                                    catch (Exception exx)
                                                    {
                                                        // Caught per message, so one bad message does not
                                                        // stop the rest of the batch.
                                                        LogManager.LogException(exx);
                                                    }
                                                }
                                            });
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Errors from a single pass are logged and the loop continues.
                            LogManager.LogException(ex);
                        }

                    }
                    else
                        Thread.Sleep(Convert.ToInt32(TimeSpan.FromSeconds(10).TotalMilliseconds));
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                ((HostsCommunicator)NPGCommunicator.Instance).Disconnect();
            }
        }

        /// <summary>
        /// Does nothing when the host list has no entry with the NPG host ID.
        /// </summary>
        public static void SetNPGConfigure()
        {
            var npgHost = MWServer.Instance.HostsFactory.HostsList.FirstOrDefault(h => h.HostID == NPGConstants.NPGHostId);
            if (npgHost != null)
                NPGCommunicator.Instance.Configure(npgHost);
        }

        /// <summary>
        /// True when the host list has an entry with the NPG host ID; the loop waits 10 seconds
        /// between checks while this or the enabled setting is false.
        /// </summary>
        public static bool IsSetNPGConfigration()
        {
            return MWServer.Instance.HostsFactory.HostsList.Any(h => h.HostID == NPGConstants.NPGHostId);
        }
    }
}
