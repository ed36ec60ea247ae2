/*
 * Shared base for PWMS cube operations that validates a request in stages, calls a host through an
 * overridable hook, and logs the outcome. ValidateRequest checks the required fields.
 * BeforeExecute then runs, in order, the replay check, FillInternalRequest, the optional
 * secure-hash check and the terminal-to-merchant check, each only if the previous step passed.
 * Execute either throws for an invalid request or calls CallPWMSHost, and in both cases it saves a
 * communication log. The steps share isRequestValid, validationEx and the merchant, terminal and
 * bank fields, so they must run in that order on the same instance.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.CubeMessages.PWMS;
using Common.Message.IntegrationMessages.PWMS;
using Framework.Core;
using Framework.Manager;
using Newtonsoft.Json;
using SOLRANEX.DBHelper;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.Security;
using SOLRANEX.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLRANEX.CubeManagement.PWMS
{
    public abstract class PWMSOperationBase<T, R> : CubeOperationBase<T, R>
        where T : PWMSRequestBase, new()
        where R : PWMSResponseBase, new()
    {
        #region Fields

        /// <summary>
        /// Communication log id returned by SaveCommunicationLogsAndExceptionLogs; the failure path
        /// in Execute uses it to tie the exception log and the re-logged response to the same
        /// entry.
        /// </summary>
        protected long currCommunicationLog = 0;

        /// <summary>
        /// Overwritten by each validation stage, so it holds the result of the last stage that ran;
        /// Execute rejects the request when it is false.
        /// </summary>
        protected bool isRequestValid = false;
        /// <summary>
        /// Exception from the last failed validation stage; Execute wraps it as the inner exception
        /// of the InvalidRequest error.
        /// </summary>
        protected Exception validationEx = null;

        /// <summary>
        /// These four fields are filled only by ValidateTerminalWithMerchant, so they stay null
        /// when an earlier stage fails; requestTerminal may later be replaced by a DigiQR terminal
        /// in production.
        /// </summary>
        protected Merchant requestMerchant = null;
        protected Terminal requestTerminal = null;
        protected BankConfiguration requestBankConfiguration = null;
        protected long? bankId = null;

        #endregion

        #region Protected Methods

        /// <summary>
        /// Default does nothing, so an operation that doesn't override it returns the response
        /// object unchanged but still has it serialized and logged.
        /// </summary>
        protected virtual void CallPWMSHost(T requestParameter, R responseParameter)
        {

        }

        /// <summary>
        /// Uses null-conditional access because the merchant and terminal are null whenever
        /// validation stopped before or inside ValidateTerminalWithMerchant.
        /// </summary>
        public override CommunicationLog FillCommunicationLogObj(T request)
        {
            return new CommunicationLog()
            {
                RequestDateTime = request.DateTimeLocalTrxn,
                MerchantRefId = requestMerchant?.MerchantRefId,
                TerminalNodeId = requestTerminal?.NodeId
            };
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Only the required-field check runs here; every check that needs the database or
        /// configuration is deferred to BeforeExecute.
        /// </summary>
        protected override void ValidateRequest(T requestParameter)
        {
            isRequestValid = ValidateRequiredFields(requestParameter);
        }

        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            base.BeforeExecute(requestParameter, responseParameter);

            // Each later stage runs only if all earlier ones passed, so validationEx keeps the
            // first failure.
            if (isRequestValid)
            {
                isRequestValid = ValidateRequestReplay(requestParameter.CardAcceptorTerminalID, requestParameter.DateTimeLocalTrxn);
                if (isRequestValid)
                {
                    // Runs once the replay check has passed, before the secure hash is verified,
                    // so it also runs for requests whose hash later fails.
                    FillInternalRequest(requestParameter);
                    // The hash is checked only when SecureHashEnabled is on;
                    // ValidateRequiredFields reads the same flag, so SecureHash is known to be
                    // non-blank here.
                    if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                    {
                        isRequestValid = ValidateRequestSecureHash(requestParameter);
                    }

                    if (isRequestValid)
                    {
                        // The out argument writes directly into the bankId field, so that field is
                        // assigned even if a later check in the method fails.
                        isRequestValid = ValidateTerminalWithMerchant(requestParameter, out bankId);
                    }
                }
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            try
            {
                if (!isRequestValid)
                {
                    // The catch block below tells this case apart by comparing ex.Message with the
                    // same InvalidRequest constant.
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest, validationEx);
                }
                // Any exception from the host call, including a failed connection, reaches the
                // catch block and is reported as a server connection problem.
                CallPWMSHost(requestParameter, responseParameter);
                InternalResponse = JsonConvert.SerializeObject(responseParameter);
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out this.currCommunicationLog, null);
            }
            catch (Exception ex)
            {
                // Success is a string field, so it becomes "False".
                responseParameter.Success = false.ToString();
                string message;
                if (ex.Message.Equals(MwServerConstants.InvalidRequest))
                {
                    message = GetErrorMessage(ErrorMessagesEnum.InvalidRequest);
                }
                else
                {
                    message = GetErrorMessage(ErrorMessagesEnum.ServerConnectionProblem);
                }

                responseParameter.Message = message;
                InternalResponse = JsonConvert.SerializeObject(responseParameter);
                // A communication log is saved on both paths; on this path it records the error
                // response built above.
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out this.currCommunicationLog, null);
                long exceptionLogId = LogManager.LogException(ex, this.currCommunicationLog);
                // The ticket prefix is added only when the exception was actually logged with a
                // positive id, giving "<ticket>:<message>".
                if (exceptionLogId > 0)
                {
                    message =
                        string.Format(MwServerConstants.ErrorTicketFormat, exceptionLogId) +
                        ":" +
                        message;
                    responseParameter.Message = message;
                    // The log saved above still holds the message without the ticket, so the
                    // updated response is encrypted and logged again against the same
                    // communication log id.
                    if (currCommunicationLog > 0)
                    {
                        string data = RC5DataEncryption.EncryptData(JsonConvert.SerializeObject(responseParameter));
                        long operationId = 0;
                        LogManager.LogCommunicationMessageAsync(
                            requestData: string.Empty, responseData: data, remoteAddress: string.Empty, remoteHost: string.Empty, operationId,
                            portalUserId: null, appUserId: null, agentUserId: null, terminalNodeId: null,
                            isCubeRequest: (int)IsCubeRequest.YES, activityTypeId: string.Empty, communicationLogId: currCommunicationLog, appUsername: string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Rejects a request whose terminal ID and local date-time have already been recorded. If
        /// terminalId isn't numeric, TryParse leaves 0 and the lookup runs with 0.
        /// </summary>
        private bool ValidateRequestReplay(string terminalId, string requestDateTime)
        {
            decimal parsedTerminalId;
            try
            {
                decimal.TryParse(terminalId, out parsedTerminalId);
                bool isRequestExecuted = CommunicationLogDBHelper.CheckRequestReplay(
                    parsedTerminalId, requestDateTime);

                // The business exception is caught just below, kept in validationEx and logged
                // with log id 0, and the method returns false.
                if (isRequestExecuted)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.RequestAlreadyExecuted);
                }
                return true;
            }
            catch (Exception ex)
            {
                validationEx = ex;
                LogManager.LogException(ex, 0);
            }
            return false;
        }

        /// <summary>
        /// Collects every missing field into one comma-separated list instead of stopping at the
        /// first one. With names A and B missing, the list builds as ",A,B", and trimming gives
        /// "A,B" in the error message. A null transaction throws on first access, is caught, and
        /// makes the method return false.
        /// </summary>
        private bool ValidateRequiredFields(T transaction)
        {
            try
            {
                string requiredFields = string.Empty;

                if (String.IsNullOrWhiteSpace(transaction.CardAcceptorIDcode))
                {
                    requiredFields += "," + MwServerConstants.CardAcceptorIDcode;
                }

                if (String.IsNullOrWhiteSpace(transaction.CardAcceptorTerminalID))
                {
                    requiredFields += "," + MwServerConstants.CardAcceptorTerminalID;
                }

                if (String.IsNullOrWhiteSpace(transaction.DateTimeLocalTrxn))
                {
                    requiredFields += "," + MwServerConstants.DateTimeLocalTrxn;
                }

                // SecureHash is required only while hashing is enabled, matching the check in
                // BeforeExecute.
                if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                {
                    if (String.IsNullOrWhiteSpace(transaction.SecureHash))
                    {
                        requiredFields += "," + MwServerConstants.SecureHash;
                    }
                }

                if (!String.IsNullOrWhiteSpace(requiredFields))
                {
                    requiredFields = requiredFields.Trim(',');
                    throw new SOLRANEXSystemException(string.Format(MwServerConstants.RequestFieldsRequiredError, requiredFields));
                }

                return true;
            }
            catch (Exception ex)
            {
                validationEx = ex;
                LogManager.LogException(ex, 0);
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the hash from terminal ID, merchant code and local date-time using the terminal
        /// secret key, and compares it with the sent SecureHash by exact, case-sensitive string
        /// equality.
        /// </summary>
        private bool ValidateRequestSecureHash(T transaction)
        {
            try
            {
                Dictionary<string, string> requestFieldValues = new Dictionary<string, string>();

                requestFieldValues.Add(MwServerConstants.CardAcceptorTerminalID, transaction.CardAcceptorTerminalID);
                requestFieldValues.Add(MwServerConstants.CardAcceptorIDcode, transaction.CardAcceptorIDcode);
                requestFieldValues.Add(MwServerConstants.DateTimeLocalTrxn, transaction.DateTimeLocalTrxn);

                string dataBeforeHash = ComposeData(requestFieldValues);

                String calculatedChecksum = string.Empty;
                try
                {
                    calculatedChecksum = SecureHash.GenerateSecureHash(
                        dataBeforeHash, MwServerConstants.TerminalSecretKey);
                }
                catch (Exception ex)
                {
                    // The generator's own exception is recorded before being replaced by
                    // SecureHashError, and the outer catch records the replacement as well.
                    ListExceptionDetails.Add(new ExceptionDetails(ex, null));
                    throw new SOLRANEXSystemException(MwServerConstants.SecureHashError);
                }

                if (!transaction.SecureHash.Equals(calculatedChecksum))
                {
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
                }
                return true;
            }
            catch (Exception ex)
            {
                validationEx = ex;
                // Unlike the replay and required-field checks, failures here are added to
                // ListExceptionDetails instead of being passed to LogManager.LogException.
                ListExceptionDetails.Add(new ExceptionDetails(ex, null));
            }
            return false;
        }

        /// <summary>
        /// Sorts the pairs by key and joins them as key=value separated by '&amp;'. For example,
        /// {b:2, a:1} gives "a=1&amp;b=2". Null or empty input gives an empty string, and Trim
        /// removes the trailing '&amp;'.
        /// </summary>
        private string ComposeData(Dictionary<string, string> requestParameters)
        {
            if (requestParameters == null) return string.Empty;

            string selectedParameters = string.Empty;

            requestParameters = requestParameters.OrderBy(pair => pair.Key)
             .ToDictionary(pair => pair.Key, pair => pair.Value);

            foreach (KeyValuePair<string, string> pair in requestParameters)
            {
                selectedParameters += string.Format("{0}={1}&", pair.Key, pair.Value);
            }

            return selectedParameters.Trim('&');
        }

        /// <summary>
        /// Checks, in order: the merchant exists, has a wallet account in production, the terminal
        /// exists, the terminal is Tahweel in production, the terminal is the merchant's primary
        /// link, and the merchant has a bank. The environment-specific DigiQR or UPG check follows.
        /// A non-numeric ID makes Convert.ToDecimal throw, so the method returns false.
        /// </summary>
        private bool ValidateTerminalWithMerchant(T transaction, out long? bankId)
        {
            bankId = null;
            try
            {
                decimal parsedTerminalId = Convert.ToDecimal(transaction.CardAcceptorTerminalID);
                decimal parsedCardAcceptorIDcode = Convert.ToDecimal(transaction.CardAcceptorIDcode);
                requestMerchant = MerchantDBHelper.GetMerchantByMerchantId(parsedCardAcceptorIDcode, false);

                if (requestMerchant == null)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.MerchantNotExistsError);
                }
                if (requestMerchant.WalletAccountId == null &&
                    Common.Constants.Resources.SOLRANEX_App_GlobalResources.EnvironmentName.Equals(EnvironmentName.Production.ToString()))
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.MerchantNotWallet);
                }

                requestTerminal = TerminalDBHelper.GetTerminalByTerminalId(parsedTerminalId);
                // Runs before the null BankId check, so a merchant without a bank looks up
                // configuration with bank id 0.
                requestBankConfiguration = CacheManager.Instance.GetBankConfiguration(
                    requestMerchant.BankId.GetValueOrDefault());
                if (requestTerminal == null)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotExistsError);
                }

                if (!requestTerminal.IsTahweel && Common.Constants.Resources.SOLRANEX_App_GlobalResources.EnvironmentName.Equals(EnvironmentName.Production.ToString()))
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.InvalidTerminalChannel);
                }

                TerminalMerchant terminalMerchant =
                    TerminalMerchantDBHelper.GetTerminalMerchantByNodeId(
                        requestTerminal.NodeId,
                        requestMerchant.MerchantRefId);
                if (terminalMerchant == null || !terminalMerchant.IsPrimary)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotMerchant);
                }

                if (requestMerchant.BankId == null)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.InvalidMerchantBank);
                }

                // Assigned before the environment checks, so bankId can be set even when the
                // method then returns false.
                bankId = requestMerchant.BankId;

                if (Common.Constants.Resources.SOLRANEX_App_GlobalResources.EnvironmentName.Equals(EnvironmentName.Production.ToString()))
                {

                    // In production, a terminal whose type id isn't 104 is swapped for the
                    // terminal found by its DigQRNodeId, using 0 when that id is null.
                    if (requestTerminal.TerminalTypeId != 104)
                    {
                        requestTerminal = TerminalDBHelper.GetTerminal(requestTerminal.DigQRNodeId.GetValueOrDefault());
                        if (requestTerminal == null)
                        {
                            throw new SOLRANEXSystemException(MwServerConstants.InvalidDigiQrTerminal);
                        }
                    }
                }
                else
                {

                    // Outside production, the merchant is rejected only when IsUPG equals false.
                    if (requestMerchant.IsUPG == false)
                    {
                        throw new SOLRANEXSystemException(MwServerConstants.InvalidDigiQrTerminal);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                validationEx = ex;
                ListExceptionDetails.Add(new ExceptionDetails(ex, null));
            }
            return false;
        }


        #endregion
    }
}
