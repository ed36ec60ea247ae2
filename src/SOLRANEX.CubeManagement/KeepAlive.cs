/*
 * Handles a terminal keep-alive request. ValidateRequest checks the required fields. BeforeExecute
 * resolves the terminal from the node id, rejects replayed timestamps and, when enabled, checks
 * the secure hash. Execute records a heartbeat and checks the terminal, its merchants and its
 * bank, then fills the response with the active merchants and any pending configuration or
 * application update. The steps pass their results through the instance fields isRequestValid,
 * terminalId and validationEx, so they only work when called in that order on the same instance.
 * Every path serializes the response and saves a communication log before returning.
 */
namespace SOLRANEX.CubeManagement
{
    using Framework.Core;
    using Framework.Manager;
    using SOLRANEX.DBHelper;
    
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Common.Constants;
    using Common.DbPropertyLayer;
    using Common.Exceptions;
    using SOLRANEX.Security;
    using Common.Message.CubeMessages;
    using Newtonsoft.Json;

    /// <summary>
    /// Fixes the generic keep-alive operation to the concrete KeepAliveRequest and
    /// KeepAliveResponse message types.
    /// </summary>
    public class KeepAlive: KeepAlive<KeepAliveRequest, KeepAliveResponse>
    {
       
    }

    public class KeepAlive<T, R> : CubeOperationBase<T, R> where T : KeepAliveRequest, new() where R : KeepAliveResponse, new()
    {
        /// <summary>
        /// Receives the id produced when the communication log is saved, and links exception logs
        /// and the encrypted error response to that entry.
        /// </summary>
        private long currCommunicationLog = 0;
        private bool isRequestValid;
        /// <summary>
        /// Set in BeforeExecute from the terminal found by node id; the replay check and Execute
        /// both read it afterwards.
        /// </summary>
        private decimal terminalId;

        /// <summary>
        /// Holds the most recent validation failure so that Execute can attach it as the inner
        /// exception of its InvalidRequest error.
        /// </summary>
        private Exception validationEx = null;

        /// <summary>
        /// The log entry carries only the request's local timestamp; the caller fills in the rest.
        /// </summary>
        public override CommunicationLog FillCommunicationLogObj(T request)
        {
            return new CommunicationLog
            {
                RequestDateTime = request.DateTimeLocalTrxn
            };

        }

        protected override void ValidateRequest(T requestParameter)
        {
            // Every later step reads this flag, so it must be set before BeforeExecute runs.
            this.isRequestValid = this.ValidateRequiredFields(requestParameter);
        }

        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            try
            {
                if (this.isRequestValid)
                {
                    // An unknown node id throws here; the catch below turns that into an invalid
                    // request instead of letting it escape.
                    int NID = Convert.ToInt32(requestParameter.NodeId);
                    Terminal terminal = TerminalDBHelper.GetTerminal(NID);
                    if (terminal == null)
                    {
                        throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotExistsError);
                    }
                    else
                    {
                        this.terminalId = terminal.TerminalId;
                    }
                    // Must come after terminalId is set, because the replay lookup is keyed by
                    // terminal id and request timestamp.
                    this.isRequestValid = ValidateRequestReplay(requestParameter.DateTimeLocalTrxn);
                    if (this.isRequestValid)
                    {
                        this.FillInternalRequest(requestParameter);
                        if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                        {
                            this.isRequestValid = this.ValidateRequestSecureHash(requestParameter);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the chain ends up here, so Execute sees isRequestValid false and
                // reports it as an invalid request.
                this.validationEx = ex;
                this.ListExceptionDetails.Add(new ExceptionDetails(ex));
                this.isRequestValid = false;
            }

        }

        protected override void Execute(T requestParameter, R responseParameter)
        {

            try
            {
                if (!this.isRequestValid)
                {
                    // Sends the flow into the catch below, which answers with the InvalidRequest
                    // message because the exception message matches.
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest, this.validationEx);
                }
                bool terminalIsOk = true;
         
                // Looks the terminal up again by the id stored in BeforeExecute, which keeps a
                // terminal deleted in the meantime on the RC05 path.
                Terminal terminal = TerminalDBHelper.GetTerminalByTerminalId(this.terminalId);
                if (terminal != null)
                {
                    var beat = TerminalsHeartBeatsDBHelper.GetTerminalsHeartBeat(terminal.NodeId);
                    if (beat == null)
                    {
                        beat = new TerminalsHeartBeat()
                        {
                            TerminalNodeId = terminal.NodeId,
                            LastBeatTime = DateTime.Now
                        };
                    }
                    else
                    {

                        beat.LastBeatTime = DateTime.Now;
                    }

                  
                    // The heartbeat is saved before any status check, so locked or inactive
                    // terminals are still recorded as alive.
                    TerminalsHeartBeatsDBHelper.SaveTerminalsHeartBeat(beat);


                    ConfigurationProfile profile = null;
                    if (terminal.ConfigurationProfile_Id != null)
                    {
                        profile = ConfigurationProfilesDBHelper.GetConfigurationProfile((long)terminal.ConfigurationProfile_Id);
                    }

                    if (profile != null)
                    {
                        List<Merchant> allowedMerchants = MerchantDBHelper.GetTerminalAllowedMerchants(terminal.NodeId);

                        // Fails when there are no allowed merchants or none of them has
                        // IsTerminalsActive set.
                        if (allowedMerchants == null ||
                            allowedMerchants.Count == 0 || !allowedMerchants.Any(tm => tm.IsTerminalsActive))
                        {
                            responseParameter.RespCode = TerminalResCodes.RC02;
                            responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.TerminalMerchantInactive);
                            terminalIsOk = false;
                        }
                        else
                        {

                            // These checks do not return early: if the terminal is locked and the
                            // bank is also inactive, the bank message overwrites the lock message.
                            TerminalStatus status = (TerminalStatus)terminal.Status;
                            if (status == TerminalStatus.Locked)
                            {
                                responseParameter.RespCode = TerminalResCodes.RC02;
                                responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.TerminalLocked);
                                terminalIsOk = false;
                            }
                            else if (status == TerminalStatus.Inactive)
                            {
                                responseParameter.RespCode = TerminalResCodes.RC02;
                                responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.TerminalDisabled);
                                terminalIsOk = false;
                            }

                            // Only the first allowed merchant's bank is checked, even when that
                            // merchant is not an active one.
                            Merchant firstMerchant = allowedMerchants.FirstOrDefault();
                            if (firstMerchant != null && firstMerchant.BankId != null)
                            {
                                Bank bank = BankDBHelper.GetBank(firstMerchant.BankId.Value);
                                if (bank != null && !bank.IsActive)
                                {
                                    responseParameter.RespCode = TerminalResCodes.RC02;
                                    responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.BankInactive);
                                    terminalIsOk = false;
                                }
                            }
                        }

                        if (terminalIsOk == false)
                        {
                            this.InternalResponse = JsonConvert.SerializeObject(responseParameter);
                            var CommunicationLog = this.FillCommunicationLogObj(requestParameter);
                            this.SaveCommunicationLogsAndExceptionLogs(CommunicationLog, out this.currCommunicationLog);
                            return; //end hear because Terminal has problem (Terminal or merchant).
                        }

                        this.GetTerminalUpdates(requestParameter, responseParameter, terminal, allowedMerchants, profile);
                    }
                    else
                    {
                        // With no profile the response is RC02 and no merchants or updates are
                        // added, but it still falls through to the shared logging below.
                        responseParameter.RespCode = TerminalResCodes.RC02;
                        responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.TerminalProfileFailed);
                        
                    }

                }
                else
                {
                    responseParameter.RespCode = TerminalResCodes.RC05;
                    responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.TerminalNotFound);
                }
                // The shared end for the success, no-profile and terminal-not-found paths; the
                // RC02 status failures return above after logging the same way.
                this.InternalResponse = JsonConvert.SerializeObject(responseParameter);
                var CommunicationLogDb = this.FillCommunicationLogObj(requestParameter);
                this.SaveCommunicationLogsAndExceptionLogs(CommunicationLogDb, out this.currCommunicationLog);


            }
            catch (Exception ex)
            {
                // The numeric General_Error value is sent as its decimal string, replacing any
                // code set before the exception.
                responseParameter.RespCode = Convert.ToString((int)TerminalResCodes.General_Error);
                string message;
                if (ex.Message.Equals(MwServerConstants.InvalidRequest))
                {
                    message = this.GetErrorMessage(ErrorMessagesEnum.InvalidRequest);
                }
                else
                {
                    message = this.GetErrorMessage(ErrorMessagesEnum.General_Error);
                }

                responseParameter.Message = message;

                this.InternalResponse = JsonConvert.SerializeObject(responseParameter);
                var CommunicationLog = this.FillCommunicationLogObj(requestParameter);
                // The log is saved first because LogException needs the id it writes into
                // currCommunicationLog.
                this.SaveCommunicationLogsAndExceptionLogs(CommunicationLog, out this.currCommunicationLog);


                // The message gets the formatted exception log id as a prefix only when that log
                // id is positive.
                long exceptionLogId = LogManager.LogException(ex, this.currCommunicationLog);
                if (exceptionLogId > 0)
                {
                    message = string.Format(MwServerConstants.ErrorTicketFormat, exceptionLogId) + ":" + message;
                    responseParameter.Message = message;
                    if (this.currCommunicationLog > 0)
                    {
                        // The prefixed response is logged again, encrypted, against the same
                        // communication log entry, and only when that entry was actually saved.
                        string data = RC5DataEncryption.EncryptData(JsonConvert.SerializeObject(responseParameter));
                        LogManager.LogCommunicationMessageAsync(null, data, null, null, 0, null, null, null, null, 0, null, this.currCommunicationLog, null);
                    }
                }
            }
        }
        /// <summary>
        /// Fills a successful response with the active merchants, and with configuration and
        /// application update details when the terminal's version differs and an update is allowed
        /// now.
        /// </summary>
        private void GetTerminalUpdates(T requestParameter, R responseParameter, Terminal terminal, List<Merchant> allowedMerchants, ConfigurationProfile profile)
        {
           
            responseParameter.RespCode = "00";
            List<Common.DbPropertyLayer.Merchant> ActiveMerchantss = allowedMerchants.Where(tm => tm.IsTerminalsActive).ToList();
            List<LoginResponseMerchant> allowedMerchantCubeResponseList = new List<LoginResponseMerchant>();
            if (ActiveMerchantss.Count > 0)
            { 
                // IsPM is the Active or InActive status value as a string, and IsWE is "True" or
                // "False" depending on whether a wallet account id is present.
                allowedMerchantCubeResponseList = ActiveMerchantss.ConvertAll
                (tm => new LoginResponseMerchant
                {
                    TerminalId = terminal.TerminalId.ToString(),
                    MerchantId = tm.MerchantId.ToString(),
                    MerchantName = tm.MerchantName,
                    IsPM = (tm.IsAlleRioEnabled == true)? ((int)Enums.StatusFlag.Active).ToString() : ((int)Enums.StatusFlag.InActive).ToString(),
                    IsWE = tm.WalletAccountId.HasValue.ToString()
                });
            }

            responseParameter.Merchants = allowedMerchantCubeResponseList.ToArray();
            
            bool updateFlag = false;
            // A null IsUpdateNow counts as update immediately.
            if (terminal.IsUpdateNow == null || terminal.IsUpdateNow.Value == true)
            {
                updateFlag = true;
            }
            else
            {
                // Otherwise updates are allowed only from the start date onwards, and only while
                // the current time of day lies between UpdateTimeFrom and UpdateTimeTo inclusive;
                // for example, with a window from 01:00 to 05:00, a beat at 03:30 qualifies and
                // one at 06:00 does not.
                if (terminal.UpdateStartDate != null && terminal.UpdateStartDate.Value.Date <= DateTime.Now.Date)
                {
                    if (terminal.UpdateTimeFrom != null && terminal.UpdateTimeFrom.Value <= DateTime.Now.TimeOfDay && terminal.UpdateTimeTo != null && terminal.UpdateTimeTo.Value >= DateTime.Now.TimeOfDay)
                    {
                        updateFlag = true;
                    }
                }
            }
            
            
            if (requestParameter.ConfigVer == profile.ConfigurationVersion)
            {
                // Echoing the terminal's own version tells it that no configuration change is due.
                responseParameter.ConfigVer = requestParameter.ConfigVer;
            }
            else
            {
                if (updateFlag == true)
                {
                    responseParameter.ConfigVer = profile.ConfigurationVersion;
                    InventoryTerminal inventoryTerminal = InventoryTerminalDBHelper.GetInventoryTerminalByNodeId(terminal.NodeId);
                
                    // The file names come from the inventory serial number; for serial "A123" the
                    // terminal is pointed at "A123.xml" and "A123.gz" under the TMSCONF path.
                    if (inventoryTerminal != null && !string.IsNullOrEmpty(inventoryTerminal.SerialNumber))
                    {
                        var farsSerialNumber = inventoryTerminal.SerialNumber;
                        responseParameter.ConfigXmlpath = TerminalConfStaticParams.TMSCONF;
                        responseParameter.ConfigXmlFile = farsSerialNumber + ".xml";
                        responseParameter.ConfigCompressedpath = TerminalConfStaticParams.TMSCONF;
                        responseParameter.ConfigCompressedFile = farsSerialNumber + ".gz";
                        responseParameter.ConfigVerMD5 = profile.VersionMd5;
                        responseParameter.ConfigVerCompressedMD5 = profile.CompressedVersionMd5;
                    }
                    // Set whenever a new version is offered, even if no serial number was found
                    // and no file fields were filled.
                    responseParameter.FlashMessage = "Updated Configuration";

                }
                else
                {
                    // Outside the update window the terminal's current version is echoed back, so
                    // it keeps its current configuration until a later beat.
                    responseParameter.ConfigVer = requestParameter.ConfigVer;

                }


            }

            ApplicationVersion applicationVersion = null;
            if (terminal.ApplicationVersionId != null)
            {
                applicationVersion = ApplicationVersionsDBHelper.GetApplicationVersion((long)terminal.ApplicationVersionId);
            }

            if (applicationVersion != null)
            {
                try
                {

                    // The terminal reports the version GUID as its application version; a download
                    // is offered only when the GUID differs and updates are allowed now.
                    if (requestParameter.ApplicationVer != Convert.ToString(applicationVersion.VersionGuid) && updateFlag == true)
                    {
                        responseParameter.ApplicationVersion = applicationVersion.VersionNo;
                        responseParameter.ApplicationVersionGUID = applicationVersion.VersionGuid;
                        responseParameter.ApplicationVersionMD5 = applicationVersion.VersionMd5;
                        responseParameter.ApplicationUrl = TerminalConfStaticParams.TMSSW;
                        responseParameter.ApplicationFile = applicationVersion.ApplicationFile;
                    }
                    else
                    {
                        responseParameter.ApplicationVersion = requestParameter.ApplicationVer;
                    }
                }
                catch (Exception ex)
                {
                    // A failure here is recorded but does not change the "00" response already
                    // built.
                    this.ListExceptionDetails.Add(new ExceptionDetails(ex));

                }
            }


            // Marks the terminal as updated with a timestamp only on the first successful beat
            // where it was not already flagged.
            if (terminal.IsUpdated == false)
            {
                terminal.IsUpdated = true;
                terminal.LastUpdate = DateTime.Now;
                TerminalDBHelper.SaveTerminal(terminal);
            }
        }

        /// <summary>
        /// Returns true only when no required field is missing. Despite its name, validationFailed
        /// holds the success result.
        /// </summary>
        private bool ValidateRequiredFields(KeepAliveRequest request)
        {
            string requiredFields = string.Empty;
            bool validationFailed = false;
            try
            {
                requiredFields = string.Empty;

                if (string.IsNullOrWhiteSpace(request.NodeId.ToString()))
                {
                    // Each missing field adds a leading comma; for example, with both missing,
                    // ",A,B" is trimmed to "A,B" for the error message.
                    requiredFields += "," + MwServerConstants.CardAcceptorTerminalID;
                }

                if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                {
                    if (string.IsNullOrWhiteSpace(request.SecureHash))
                    {
                        requiredFields += "," + MwServerConstants.SecureHash;

                    }
                }

                if (!string.IsNullOrWhiteSpace(requiredFields))
                {
                    requiredFields = requiredFields.Trim(',');
                    throw new SOLRANEXSystemException(string.Format(MwServerConstants.RequestFieldsRequiredError, requiredFields));
                }

                validationFailed = true;
            }
            catch (Exception ex)
            {
                this.validationEx = ex;
                // Logged with communication log id 0 because no communication log exists yet at
                // this stage.
                LogManager.LogException(ex, 0);
            }

            return validationFailed;

        }

        private bool ValidateRequestReplay(string requestDateTime)
        {

            bool replayFlag = false;
            try
            {
                // A stored request from this terminal with the same timestamp counts as a replay,
                // so the timestamp serves as the request's unique key.
                replayFlag = CommunicationLogDBHelper.CheckRequestReplay(this.terminalId, requestDateTime);
                if (replayFlag == true)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.RequestAlreadyExecuted);
                }
                
                return true;
            }
            catch (Exception ex)
            {
                this.validationEx = ex;
                LogManager.LogException(ex, 0);
            }

            // Reached on a detected replay and also when the lookup itself throws, so a database
            // error also rejects the request.
            return false;
        }

        #region Handle Secure Hash

        private bool ValidateRequestSecureHash(KeepAliveRequest transaction)
        {
            try
            {

                // Only the node id and the local timestamp are covered by the hash; the other
                // request fields are not part of it.
                Dictionary<string, string> requestParameters = new Dictionary<string, string>();
                //Append to Request Parameters
                requestParameters.Add(MwServerConstants.NID, transaction.NodeId.ToString());
                requestParameters.Add(MwServerConstants.DateTimeLocalTrxn, transaction.DateTimeLocalTrxn);
                string requestData = this.ComposeData(requestParameters);
                string secureHash;
                try
                {
                    // Generation errors are recorded and then rethrown as SecureHashError, which
                    // the outer catch turns into a false result.
                    secureHash = SecureHash.GenerateSecureHash(requestData, MwServerConstants.TerminalSecretKey);
                }
                catch (Exception ex)
                {
                    this.ListExceptionDetails.Add(new ExceptionDetails(ex));
                    throw new SOLRANEXSystemException(MwServerConstants.SecureHashError);
                }
                // The comparison is exact and case-sensitive, so the terminal must send the hash
                // in the same format that GenerateSecureHash produces.
                if (transaction.SecureHash != secureHash)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
                }
                return true;
            }
            catch (Exception ex)
            {
                this.validationEx = ex;
                this.ListExceptionDetails.Add(new ExceptionDetails(ex));
            }

            return false;
        }
       
        /// <summary>
        /// Builds the key=value string that is hashed, so both sides must sort the keys and skip
        /// blank values in the same way.
        /// </summary>
        private string ComposeData(Dictionary<string, string> requestParameters)
        {
            if (requestParameters == null)
                return string.Empty;
            string requestData = string.Empty;



            // Sorting by key gives a fixed order; for example, {b:2, a:1} becomes "a=1&b=2".
            requestParameters = requestParameters.OrderBy(pair => pair.Key).ToDictionary(pair => pair.Key, pair => pair.Value);

            foreach (var pair in requestParameters)
            {
                // Pairs with empty or blank values are left out entirely, key included.
                if (pair.Value != null && !string.IsNullOrWhiteSpace(pair.Value))
                {
                    requestData += string.Format("{0}={1}&", pair.Key, pair.Value);
                }
            }

            // Removes the trailing separator left by the last pair.
            return requestData.Trim('&');
        }
        #endregion
    }
}
