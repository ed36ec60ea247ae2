/*
 * Handles a login request from a payment terminal and builds its reply. Execute finds the terminal
 * by node id and requires it to have a configuration profile. It then checks the terminal's
 * allowed merchants, the terminal status and the bank of the first merchant, and validates the
 * user through ASP.NET Membership and the stored user profile. Every outcome serializes the reply
 * into InternalResponse and saves a communication log built by FillCommunicationLogObj, which
 * reads the terminal field that Execute sets first. On success GetTerminalUpdates fills in
 * merchant batch data and any configuration or application update details, and a Hangfire job
 * later stamps the user's last activity.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.CubeMessages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Security;
using Newtonsoft.Json;
using SOLRANEX.DBHelper;
using Hangfire;
using Framework.Core;
using Framework.Manager;

namespace SOLRANEX.CubeManagement
{
    /// <summary>
    /// Generic over the request and response types so derived operations can reuse the login flow
    /// with extended models; both must have parameterless constructors.
    /// </summary>
    public class TerminalLogin<T, R> : CubeOperationBase<T, R>
        where T : TerminalLoginModel, new()
        where R : TerminalLoginResponse, new()
    {

        #region Properties
        /// <summary>
        /// Set from the found terminal's TerminalId in Execute; it stays 0 when no terminal
        /// matches.
        /// </summary>
        private decimal terminalId = 0;
        /// <summary>
        /// Assigned in Execute before any log is built; FillCommunicationLogObj reads it, so its
        /// NodeId is null in the log when the node id matched no terminal.
        /// </summary>
        Terminal terminal = null;
        #endregion

        /// <summary>
        /// Builds the log entry from the shared terminal field, not from the request, so it must be
        /// called after Execute has looked the terminal up.
        /// </summary>
        public override CommunicationLog FillCommunicationLogObj(T request)
        {
            // RequestDateTime is the time the log object is built, formatted with the current
            // culture's default DateTime format.
            CommunicationLog communicationLog = new CommunicationLog()
            {

                RequestDateTime = DateTime.Now.ToString(),

                TerminalNodeId = terminal?.NodeId
            };

            return communicationLog;
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure: terminal exists ("05"),
        /// profile exists ("02"), merchant, status and bank checks, then credentials and user
        /// status. Only a fully valid login reaches GetTerminalUpdates. The request passed to the
        /// logging calls has its password blanked.
        /// </summary>
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // Receives the id of the saved log from SaveCommunicationLogsAndExceptionLogs; nothing
            // later in this method reads it.
            long communicationId = -1;

            // The password is copied aside and blanked on the request before serialization, so the
            // InternalRequest text carries no password; the local copy is used later for
            // Membership validation.
            var pass = requestParameter.Password;
            requestParameter.Password = string.Empty;
            InternalRequest = JsonConvert.SerializeObject(requestParameter);

            int nodeID = Convert.ToInt32(requestParameter.nodeID);

            //Check for existing terminal
            terminal = TerminalDBHelper.GetTerminal(nodeID);

            if (terminal != null)
            {

                // Stored in the field for the lifetime of this operation object; the shared
                // terminal object is also what GetTerminalUpdates and the lockout branch modify
                // and save.
                terminalId = terminal.TerminalId;
                ConfigurationProfile profile = null;
                // A terminal without a linked profile id leaves profile null and falls to the
                // TerminalProfileNotExist reply.
                if (terminal.ConfigurationProfile_Id.HasValue)
                    profile = ConfigurationProfilesDBHelper.GetConfigurationProfile(terminal.ConfigurationProfile_Id.Value);


                if (profile != null)
                {
                    //Login with username & password 
                    List<Merchant> allowedMerchants = MerchantDBHelper.GetTerminalAllowedMerchants(
                        terminal.NodeId);
                    // An exception in the merchant, status or bank checks is recorded in
                    // ListExceptionDetails and flow continues to credential validation instead of
                    // returning an error.
                    try
                    {
                        // The null and empty tests run before Any, so a missing list is handled
                        // without an exception; a list whose merchants all have IsTerminalsActive
                        // false or null is treated the same as no merchants.
                        if (allowedMerchants == null || allowedMerchants.Count == 0 || !allowedMerchants.Any(tm => tm.IsTerminalsActive == true))
                        {
                            responseParameter.RespCode = MwServerConstants.ErrorResponseCode;
                            responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.NoMerchantForTerminal);
                        }
                        else
                        {
                            // Status is stored as an int and cast to the enum; statuses other than
                            // Pending and Disabled pass this check.
                            if ((TerminalStatus)terminal.Status == TerminalStatus.Pending)
                            {
                                responseParameter.RespCode = MwServerConstants.ErrorResponseCode;
                                responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.PendingTerminal);
                            }
                            else if ((TerminalStatus)terminal.Status == TerminalStatus.Disabled)
                            {
                                responseParameter.RespCode = MwServerConstants.ErrorResponseCode;
                                responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.BlockedTerminal);
                            }

                            // Only the first allowed merchant's bank is checked, whether or not
                            // that merchant is active. If its bank is inactive, this message
                            // replaces any pending or blocked message set just above.
                            Merchant defaultMerchant = allowedMerchants.FirstOrDefault();
                            if (defaultMerchant != null && defaultMerchant.BankId != null)
                            {
                                Bank bank = BankDBHelper.GetBank((long)defaultMerchant.BankId);
                                if (bank != null && bank.IsActive == false)
                                {
                                    responseParameter.RespCode = MwServerConstants.ErrorResponseCode;
                                    responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.InActiveBank);
                                }
                            }
                        }

                        // Both fields set means one of the checks above failed; the reply is
                        // logged and the method ends before any credentials are checked.
                        if (responseParameter.RespCode != null && responseParameter.Message != null)
                        {
                            InternalResponse = JsonConvert.SerializeObject(responseParameter);

                            CommunicationLog newcommunicationLog = FillCommunicationLogObj(requestParameter);

                            SaveCommunicationLogsAndExceptionLogs(newcommunicationLog, out communicationId);

                            return;
                        }

                    }
                    catch (Exception ex)
                    {
                        ListExceptionDetails.Add(new ExceptionDetails(ex));
                    }
                    


                    // UserId is converted to a string to serve as the Membership user name; the
                    // same name is used to load the profile.
                    string username = Convert.ToString(requestParameter.UserId);
                    string password = pass;
                    // Membership.ValidateUser is called before the profile lookup, so the password
                    // is validated even when no profile exists.
                    bool isValid = Membership.ValidateUser(username, password);
                    UserProfile user = UserProfileDBHelper.GetUserProfileByUserName(username);

                    // A missing profile, a user bound to a different terminal node and a wrong
                    // password all get the same reply, so the terminal cannot tell which one
                    // failed.
                    if (user == null || user.TerminalNodeId != terminal.NodeId || !isValid)
                    {
                        // LoginTrials comes from the terminal. Values 0, 1 and 2 give "01" and let
                        // it retry; 3 or more disables and saves the terminal and replies "02"
                        // with the blocked message.
                        if (requestParameter.LoginTrials < 3)
                        {
                            responseParameter.RespCode = "01";
                            responseParameter.Message = GetErrorMessage((ErrorMessagesEnum.InCorrctLoginInfo));
                        }
                        else 
                        {
                            // Saving Disabled here makes later logins from this terminal stop at
                            // the Disabled status check.
                            terminal.Status = (int)TerminalStatus.Disabled;
                            TerminalDBHelper.SaveTerminal(terminal);
                            responseParameter.RespCode = "02";
                            responseParameter.Message = GetErrorMessage((ErrorMessagesEnum.BlockedTerminal));
                        }
                        // Unlike the status branches below, this branch and the success branch are
                        // the only credential paths whose reply carries more than a fixed code and
                        // message.
                        InternalResponse = JsonConvert.SerializeObject(responseParameter);                        
                        CommunicationLog newcommunicationLog = FillCommunicationLogObj(requestParameter);                        
                        SaveCommunicationLogsAndExceptionLogs(newcommunicationLog, out communicationId);
                    }
                    else if (user.Status == (int)UserProfileStatus.LockedOut)
                    {
                        // Each user status branch replies "02" with its own message and logs it;
                        // their order only matters if a status could match two branches, which
                        // distinct enum values cannot.
                        responseParameter.RespCode = "02";
                        responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.UserLockedOut);
                        InternalResponse = JsonConvert.SerializeObject(responseParameter);

                        CommunicationLog newcommunicationLog = FillCommunicationLogObj(requestParameter);

                        SaveCommunicationLogsAndExceptionLogs(newcommunicationLog, out communicationId);
                    }
                    else if (user.Status == (int)UserProfileStatus.DeActive)
                    {
                        responseParameter.RespCode = "02";
                        responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.DeactivedUser);
                        InternalResponse = JsonConvert.SerializeObject(responseParameter);

                        CommunicationLog newcommunicationLog = FillCommunicationLogObj(requestParameter);

                        SaveCommunicationLogsAndExceptionLogs(newcommunicationLog, out communicationId);
                    }
                    else if (user.Status == (int)UserProfileStatus.New)
                    {
                        responseParameter.RespCode = "02";
                        responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.NewCardUser);
                        InternalResponse = JsonConvert.SerializeObject(responseParameter);

                        CommunicationLog newcommunicationLog = FillCommunicationLogObj(requestParameter);

                        SaveCommunicationLogsAndExceptionLogs(newcommunicationLog, out communicationId);
                    }
                    else if (user.Status == (int)UserProfileStatus.Locked)
                    {
                        responseParameter.RespCode = "02";
                        responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.BlockedUser);
                        InternalResponse = JsonConvert.SerializeObject(responseParameter);

                        CommunicationLog newcommunicationLog = FillCommunicationLogObj(requestParameter);

                        SaveCommunicationLogsAndExceptionLogs(newcommunicationLog, out communicationId);
                    }
                    else
                    {
                        // Reached only for a valid user on this terminal whose status is none of
                        // LockedOut, DeActive, New or Locked.
                        GetTerminalUpdates(requestParameter, responseParameter, terminal, allowedMerchants, profile);

                        InternalResponse = JsonConvert.SerializeObject(responseParameter);

                        CommunicationLog newcommunicationLog = FillCommunicationLogObj(requestParameter);

                        // The log is saved before the background job is queued, so the user's last
                        // activity update runs after this request has been logged.
                        SaveCommunicationLogsAndExceptionLogs(newcommunicationLog, out communicationId);

                        // Update the User Last Activity date 
                        BackgroundJob.Enqueue(() => UpdateUserStatus(user.UserId));
                    }
                }
                else
                {
                    // An existing terminal without a usable profile gets "02", while an unknown
                    // terminal below gets "05".
                    responseParameter.RespCode = "02";
                    responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.TerminalProfileNotExist);
                    InternalResponse = JsonConvert.SerializeObject(responseParameter);

                    CommunicationLog communicationLog = FillCommunicationLogObj(requestParameter);

                    SaveCommunicationLogsAndExceptionLogs(communicationLog, out communicationId);
                }


            }
            else
            {
                // "05" marks a node id with no terminal record; the terminal field is null, so the
                // log has no node id.
                responseParameter.RespCode = "05";
                responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.NewTerminal);
                InternalResponse = JsonConvert.SerializeObject(responseParameter);

                CommunicationLog communicationLog = FillCommunicationLogObj(requestParameter);

                SaveCommunicationLogsAndExceptionLogs(communicationLog, out communicationId);
            }
        }

        /// <summary>
        /// GetTerminalUpdates Method
        /// </summary>
        /// <param name="requestParameter"></param>
        /// <param name="responseParameter"></param>
        /// <param name="terminal"></param>
        private void GetTerminalUpdates(T requestParameter, R responseParameter, Terminal terminal, List<Merchant> allowedMerchants, ConfigurationProfile profile)
        {
            //Success
            responseParameter.RespCode = "00";
            // Twelve digits: two-digit year, month, day, 24-hour hour, minute and second of server
            // local time.
            responseParameter.CurrentDateTime = DateTime.Now.ToString("yyMMddHHmmss");
            //Set Default port value "0"
            responseParameter.ApplicationFilePort = (0).ToString();

            //Get Application file port from configuration parameters table.
            string appFilePort = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.TerminalAppFilePort);
            // A missing or blank configuration value leaves the default port "0".
            if (!string.IsNullOrWhiteSpace(appFilePort))
            {
                responseParameter.ApplicationFilePort = appFilePort;
            }

            // Only active merchants are listed in the reply, although the earlier checks used the
            // full allowed list.
            List<Merchant> merchants = allowedMerchants.Where(tm => tm.IsTerminalsActive == true).ToList();
            List<LoginResponseMerchant> merchantArrData = new List<LoginResponseMerchant>();

            if (merchants.Count > 0)
            {
                // IsPM and IsIC are sent as "1" or "0", while IsWE is the bool text "True" or
                // "False" from WalletAccountId.HasValue.
                merchantArrData = merchants.ConvertAll(tm => new LoginResponseMerchant()
                {
                    TerminalId = terminal.TerminalId.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    MerchantId = tm.MerchantId.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    MerchantName = tm.MerchantName,
                    IsPM = tm.IsAlleRioEnabled ? 1.ToString() : 0.ToString(),
                    IsWE = tm.WalletAccountId.HasValue.ToString(),
                    IsIC = tm.IsInvoiceCloud ? 1.ToString() : 0.ToString()
                });
            }

            // Each merchant entry gets its open batch and last STAN; GetBatchData may create or
            // advance a batch row as a side effect of login.
            if (merchantArrData.Count > 0)
            {
                foreach (LoginResponseMerchant loginResponseMerchant in merchantArrData)
                {
                    //Create new batch if batch not opened or batch closed
                    //check if we need to create new batch
                    int rId = merchants.FirstOrDefault(p => p.MerchantId.ToString().Equals(loginResponseMerchant.MerchantId) && p.MerchantName.Equals(loginResponseMerchant.MerchantName)).MerchantRefId;

                    decimal batchId;
                    int batchStatus;

                    GetBatchData(rId, terminal.NodeId, loginResponseMerchant, out batchId, out batchStatus);

                    loginResponseMerchant.BatchID = Convert.ToString(batchId);
                    loginResponseMerchant.BatchStatus = Convert.ToString(batchStatus);
                    // The decimal batch id is cast to int for the STAN lookup.
                    loginResponseMerchant.LastStan = GetLastStan(rId, terminal.NodeId, (int)batchId);
                }
            }

            // An empty array is sent when no merchant is active.
            responseParameter.Merchants = merchantArrData.ToArray();

            //Update
            bool blnRespConf = false;

            // A null IsUpdateNow is treated like true, so updates are allowed immediately.
            if (terminal.IsUpdateNow == null || (terminal.IsUpdateNow == true))
            {
                blnRespConf = true;
            }
            else
            {
                // Otherwise updates are allowed only from UpdateStartDate onward and inside the
                // daily window. For example, with a window of 01:00 to 05:00, 03:00 qualifies. A
                // window whose end is earlier than its start, such as 22:00 to 02:00, matches no
                // time of day.
                if (terminal.UpdateStartDate != null && terminal.UpdateStartDate.Value.Date <= DateTime.Now.Date)
                {
                    if (terminal.UpdateTimeFrom != null && terminal.UpdateTimeFrom <= DateTime.Now.TimeOfDay && terminal.UpdateTimeTo != null
                                  && terminal.UpdateTimeTo >= DateTime.Now.TimeOfDay)
                    {
                        blnRespConf = true;
                    }
                }
            }

            // A terminal already on the profile's version gets its own version echoed and no
            // download details.
            if (requestParameter.ConfigVer == profile.ConfigurationVersion)
            {
                responseParameter.ConfigVer = requestParameter.ConfigVer;
            }
            else
            {
                //Check if the TerminalConfigVersion from request is different   
                //from the Configuration VersionId from the DB , then set the update flags.
                if (blnRespConf == true)
                {
                    responseParameter.ConfigVer = profile.ConfigurationVersion;
                    InventoryTerminal iv = InventoryTerminalDBHelper.GetInventoryTerminalByNodeId(terminal.NodeId);
                    // File names come from the inventory serial number, so serial S gives S.xml
                    // and S.gz under the same path. Without a serial only ConfigVer and
                    // FlashMessage are set.
                    if (iv != null && !string.IsNullOrEmpty(iv.SerialNumber))
                    {
                        string serialNumber = iv.SerialNumber;
                        responseParameter.ConfigXmlpath = TerminalConfStaticParams.TMSCONF;
                        responseParameter.ConfigXmlFile = serialNumber + ".xml";
                        responseParameter.ConfigCompressedpath = TerminalConfStaticParams.TMSCONF;
                        responseParameter.ConfigCompressedFile = serialNumber + ".gz";
                        responseParameter.ConfigVerMD5 = profile.VersionMd5;
                        responseParameter.ConfigVerCompressedMD5 = profile.CompressedVersionMd5;
                    }
                    responseParameter.FlashMessage = "Updated Configuration";
                }
                else
                {
                    responseParameter.ConfigVer = requestParameter.ConfigVer;
                }
            }

            ApplicationVersion appVersion = null;
            // A terminal with no assigned application version gets no application fields in the
            // reply.
            if (terminal.ApplicationVersionId.HasValue)
            {
                appVersion = ApplicationVersionsDBHelper.GetApplicationVersion((long)terminal.ApplicationVersionId.Value);
            }

            if (appVersion != null)
            {
                try
                {
                    //check if the latest exe version is not equal to the version number 
                    //received from the Terminal, then set the update flags.

                    if (requestParameter.ApplicationVer != appVersion.VersionGuid.ToString() && blnRespConf == true)
                    {
                        responseParameter.ApplicationVersion = appVersion.VersionNo;
                        responseParameter.ApplicationVersionGUID = appVersion.VersionGuid;
                        responseParameter.ApplicationVersionMD5 = appVersion.VersionMd5;
                        responseParameter.ApplicationUrl = TerminalConfStaticParams.TMSSW;
                        responseParameter.ApplicationFile = appVersion.ApplicationFile;
                    }
                    else
                    {
                        // When no update is sent, the terminal's reported version is echoed.
                        responseParameter.ApplicationVersion = requestParameter.ApplicationVer;
                    }
                }
                catch (Exception ex)
                {
                    ListExceptionDetails.Add(new ExceptionDetails(ex));
                }
            }

            // The terminal is saved once, on the first successful login while IsUpdated is false;
            // later logins leave LastUpdate unchanged.
            if (terminal.IsUpdated == false)
            {
                // Mark the terminal as updated
                terminal.IsUpdated = true;
                terminal.LastUpdate = DateTime.Now;
                TerminalDBHelper.SaveTerminal(terminal);
            }
        }

        /// <summary>
        /// Returns the last STAN as text. It returns "0" when batchId is 0 or less, when nothing is
        /// found, or when the stored value does not parse as an int.
        /// </summary>
        private string GetLastStan(int merchantRefId, int nodeId, int batchId)
        {
            int lastStanInt = 0;
            if (batchId > 0)
            {
                string lastStan = TransactionDBHelper.GetLastStanForTransaction(merchantRefId, nodeId, batchId, null);
                if (!string.IsNullOrWhiteSpace(lastStan))
                {
                    // A failed parse leaves lastStanInt at 0.
                    int.TryParse(lastStan, out lastStanInt);
                }
            }
            return lastStanInt.ToString();
        }

        /// <summary>
        /// Finds the open batch for a merchant on a node, creating one if needed, and returns its
        /// id and status through the out parameters.
        /// </summary>
        private void GetBatchData(int merchantRefId, int nodeId, LoginResponseMerchant loginResponseMerchant, out decimal batchId, out int batchStatus)
        {
            TerminalMerchantBatch terminalMerchantBatch = TerminalMerchantBatchDBHelper.GetTerminalMerchantBatch(merchantRefId, nodeId);
            // With no batch row yet, batch 1 is created as Open and saved.
            if (terminalMerchantBatch == null)
            {
                TerminalMerchantBatch terminalMerchantBatch1 = new TerminalMerchantBatch
                {
                    NodeId = Convert.ToInt32(nodeId),
                    MerchantRefId = merchantRefId,
                    BatchId = batchId = 1,
                    Status = batchStatus = (int)BatchStatuses.Open,
                    OpenDate = DateTime.Now
                };

                TerminalMerchantBatch terminalMerchantBatchTemp = terminalMerchantBatch1;
                TerminalMerchantBatchDBHelper.SaveTerminalMerchantBatch(terminalMerchantBatchTemp);
            }
            else
            {
                switch (terminalMerchantBatch.Status)
                {
                    case (int)BatchStatuses.Pending:
                        // A Pending batch starts the next batch: stored id 4 gives a new Open row
                        // with id 5. The ++ also changes BatchId on the loaded object, which is
                        // not saved here.
                        TerminalMerchantBatch terminalMerchantBatch2 = new TerminalMerchantBatch { NodeId = Convert.ToInt32(nodeId), MerchantRefId = merchantRefId, BatchId = batchId = ++terminalMerchantBatch.BatchId, Status = batchStatus = (int)BatchStatuses.Open, OpenDate = DateTime.Now };
                        TerminalMerchantBatch terminalMerchantBatch2Temp = terminalMerchantBatch2;
                        TerminalMerchantBatchDBHelper.SaveTerminalMerchantBatch(terminalMerchantBatch2Temp);
                        break;
                    // An Open batch is returned unchanged, and so is any other status, by the
                    // default case, without opening a new batch.
                    case (int)BatchStatuses.Open:
                        batchId = terminalMerchantBatch.BatchId;
                        batchStatus = terminalMerchantBatch.Status;
                        break;
                    default:
                        batchId = terminalMerchantBatch.BatchId;
                        batchStatus = terminalMerchantBatch.Status;
                        break;
                }
            }
        }

        // for background updates
        public void UpdateUserStatus(int userId)
        {
            try
            {
                var updateUser = UserProfileDBHelper.GetUserProfile(userId, false);

                // A user deleted before the job runs is skipped without error.
                if (updateUser != null)
                {
                    updateUser.LastActivityDate = DateTime.Now;
                    UserProfileDBHelper.SaveUserProfile(updateUser);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and rethrown so the background job ends as failed.
                LogManager.LogException(ex, 0L);
                throw ex;
            }
        }

    }
}
