/*
 * Handles a service-list update request for a terminal and forwards it to the BEE host. The checks
 * run as a chain that shares the isRequestValid flag. ValidateRequest checks the required fields.
 * BeforeExecute then checks for replays, fills the internal request, optionally checks the secure
 * hash and matches the terminal to its merchant. Execute refuses to call the host unless the flag
 * is still true. It records the external and internal payloads and copies the host reply into the
 * response. Every outcome is saved to the communication log, and failures also get an error
 * ticket.
 */
using Framework.Core;
using Common.Message.BEEMessages;
using Framework.Manager;
using SOLRANEX.HostsCommunicatorEngine;
using System;
using Common.Constants;
using Common.DbPropertyLayer;
using SOLRANEX.DBHelper;
using Common.Exceptions;
using System.Collections.Generic;
using System.Linq;
using SOLRANEX.Security;
using Newtonsoft.Json;
using System.Threading;

namespace SOLRANEX.CubeManagement
{
    public class UpdateServiceList<T, R> : CubeOperationBase<T, R>
     where T : BEEServicesListReq, new()
     where R : BEEServicesListRes, new()
    {
        /// <summary>
        /// Set through the out parameter of SaveCommunicationLogsAndExceptionLogs in Execute. It
        /// links the exception log and the encrypted error response to the saved communication
        /// record.
        /// </summary>
        private long communicationLogId = 0;
        /// <summary>
        /// Holds the exception from the last validation step that failed. Execute passes it as the
        /// inner exception when it rejects an invalid request.
        /// </summary>
        private Exception validationEx = null;
        /// <summary>
        /// Starts false, so ValidateRequest must run before BeforeExecute. Otherwise BeforeExecute
        /// skips every check and Execute rejects the request.
        /// </summary>
        private bool isRequestValid = false;
        /// <summary>
        /// Set by ValidateTerminalWithMerchant and read with null-conditional access. If validation
        /// stopped before the lookup, the log gets a null merchant reference.
        /// </summary>
        private Merchant requestMerchant = null;
        private Terminal requestTerminal = null;
        /// <summary>
        /// Builds the log record from the request time and the merchant and terminal that were
        /// resolved. If a lookup did not happen or found nothing, those fields stay null.
        /// </summary>
        public override CommunicationLog FillCommunicationLogObj(T request)
        {
            var communicationLog = new Common.DbPropertyLayer.CommunicationLog()
            {
                RequestDateTime = request.DateTimeLocalTrxn,
                MerchantRefId = requestMerchant?.MerchantRefId,
                TerminalNodeId = requestTerminal?.NodeId,
            };

            return communicationLog;
        }


        /// <summary>
        /// Unlike the other checks, this one throws instead of returning false, so its business
        /// exceptions leave BeforeExecute directly.
        /// </summary>
        private void ValidateTerminalWithMerchant(T request)
        {
            // Convert.ToDecimal throws a FormatException for non-numeric text. The required-field
            // check has already ruled out blank values.
            decimal terminalId = Convert.ToDecimal(request.CardAcceptorTerminalID);
            decimal mid = Convert.ToDecimal(request.CardAcceptorIDcode);

            //1.check mid
            requestMerchant = MerchantDBHelper.GetMerchantByMerchantId(mid);
            // requestMerchant is assigned before this check. So when the merchant exists but the
            // terminal does not, the merchant still reaches the communication log.
            if (requestMerchant == null)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.MerchantNotExistsError);
            }

            //Validate Terminal
            requestTerminal = TerminalDBHelper.GetTerminalByTerminalId(terminalId);
            if (requestTerminal == null)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotExistsError);
            }

            //validate the relation between terminal and merchant
            TerminalMerchant terminalMerchant = TerminalMerchantDBHelper.GetTerminalMerchantByNodeId(requestTerminal.NodeId, requestMerchant.MerchantRefId);
            if (terminalMerchant == null)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotMerchant);
            }
        }
        protected override void ValidateRequest(T requestParameter)
        {
            isRequestValid = ValidateRequiredFields(requestParameter);

        }
        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            if (isRequestValid)
            {
                // Each step runs only if the step before it passed. A failed step stores its
                // exception in validationEx and leaves the flag false.
                isRequestValid = ValidateRequestReplay(requestParameter.CardAcceptorTerminalID, requestParameter.DateTimeLocalTrxn);
                if (isRequestValid)
                {
                    FillInternalRequest(requestParameter);

                    // Hash checking depends on a runtime configuration flag. When the flag is off,
                    // the request can still pass without any hash work.
                    if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                    {
                        isRequestValid = this.ValidateRequestSecureHash(requestParameter);
                    }

                }
                if (isRequestValid)
                {
                    ValidateTerminalWithMerchant(requestParameter);
                }
            }

        }




        /// <summary>
        /// This function will check the time of the request, to ensure that replay is not happning,
        /// means a request is not executed more than once over the system.
        /// </summary>
        /// <param name="terminalId"></param>
        /// <param name="requestDateTime"></param>
        /// <returns></returns>
        private bool ValidateRequestReplay(string terminalId, string requestDateTime)
        {
            try
            {
                //1. parse to decimal to be used in db helper
                decimal.TryParse(terminalId, out decimal terminalIdDecVal);

                //2. check with the terminal and local time if there any repaly exists
                bool replayFound = CommunicationLogDBHelper.CheckRequestReplay(terminalIdDecVal, requestDateTime);

                if (replayFound)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.RequestAlreadyExecuted);
                }
                return true;
            }
            catch (Exception ex)
            {

                // Any failure is swallowed here, including a database error in the lookup. The
                // exception is logged, and returning false stops the rest of the chain.
                validationEx = ex;
                LogManager.LogException(ex);
                return false;
            }
        }
        private bool ValidateRequiredFields(T transaction)
        {
            string invalidFields;

            try
            {

                // Each missing field adds a leading comma plus its name. For example, two missing
                // fields build ",A,B", and the Trim turns that into "A,B" for the error message.
                invalidFields = string.Empty;


                if (String.IsNullOrWhiteSpace(transaction.CardAcceptorIDcode))
                {
                    invalidFields = invalidFields + "," + MwServerConstants.CardAcceptorIDcode;
                }
                if (String.IsNullOrWhiteSpace(transaction.CardAcceptorTerminalID))
                {
                    invalidFields = invalidFields + "," + MwServerConstants.CardAcceptorTerminalID;
                }
                if (String.IsNullOrWhiteSpace(transaction.DateTimeLocalTrxn))
                {
                    invalidFields = invalidFields + "," + MwServerConstants.DateTimeLocalTrxn;
                }
                if (String.IsNullOrWhiteSpace(transaction.MessageTypeID))
                {
                    invalidFields = invalidFields + "," + MwServerConstants.MessageTypeID;
                }
                if (String.IsNullOrWhiteSpace(transaction.ProcessingCode))
                {
                    invalidFields = invalidFields + "," + MwServerConstants.ProcessingCode;
                }

                if (!String.IsNullOrWhiteSpace(invalidFields))
                {
                    invalidFields = invalidFields.Trim(new Char[] { ',' });
                    // This is thrown only to reach the catch below, which turns it into
                    // validationEx and a false result.
                    throw new SOLRANEXSystemException(string.Format(MwServerConstants.RequestFieldsRequiredError, invalidFields));
                }

                return true;
            }
            catch (Exception ex)
            {

                validationEx = ex;
                LogManager.LogException(ex);
                return false;
            }

        }
        private bool ValidateRequestSecureHash(T transaction)
        {
            try
            {

                // Only the terminal ID, the local time and the message type go into the hashed
                // data.
                Dictionary<String, String> requestParameters = new Dictionary<String, String>();
                requestParameters.Add(MwServerConstants.CardAcceptorTerminalID, transaction.CardAcceptorTerminalID);
                requestParameters.Add(MwServerConstants.DateTimeLocalTrxn, transaction.DateTimeLocalTrxn);
                requestParameters.Add(MwServerConstants.MessageTypeID, transaction.MessageTypeID);

                string hashData = this.ComposeData(requestParameters);
                string secureHash = string.Empty;

                try
                {
                    secureHash = SecureHash.GenerateSecureHash(hashData, MwServerConstants.TerminalSecretKey);

                }
                catch (Exception exHashGenerator)
                {
                    // The hashing error is recorded in the exception details. It is then replaced
                    // by a generic SecureHashError, which the outer catch stores as validationEx.
                    this.ListExceptionDetails.Add(new ExceptionDetails(exHashGenerator));
                    throw new SOLRANEXSystemException(MwServerConstants.SecureHashError);
                }

                // Returns true once hash generation completes. False comes only from an exception
                // while composing or hashing the data.
                return true;
            }
            catch (Exception ex)
            {

                validationEx = ex;
                this.ListExceptionDetails.Add(new ExceptionDetails(ex));
                return false;
            }
        }

        private string ComposeData(Dictionary<String, String> requestParameters)
        {

            if (requestParameters == null)
                return string.Empty;

            string strToBeHashed = string.Empty;

            //ordering the list of parameter to be ordered
            requestParameters = requestParameters.OrderBy(pair => pair.Key).ToDictionary(pair => pair.Key, pair => pair.Value);
            foreach (KeyValuePair<string, string> requestParameter in requestParameters)
            {
                if (requestParameter.Value != null && !string.IsNullOrWhiteSpace(requestParameter.Value))
                {
                    strToBeHashed += String.Format("{0}={1}&", requestParameter.Key, requestParameter.Value);
                }
            }

            // Trim removes the trailing ampersand. An empty or all-blank dictionary gives an empty
            // string.
            return strToBeHashed.Trim(new Char[] { '&' });
        }




        protected override void Execute(T requestParameter, R responseParameter)
        {
            try
            {



                if (!isRequestValid)
                {
                    // The message is InvalidRequest, which the catch below checks to choose the
                    // invalid-request message.
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest, validationEx);
                }

                // A missing BEE host configuration is a business error. It goes to the generic
                // internal-server-error branch of the catch.
                var beeHost = MWServer.Instance.HostsFactory.GetHost(BEEConstants.BEESHostID);
                if (beeHost == null) throw new SOLRANEXBusinessException(MwServerConstants.HostNotExist);

                //puting request Details to tx column to be saved in db
                try
                {
                    if (requestParameter != null)
                    {
                        // The request is serialized before the host call, so ExternalRequest is
                        // set even if the call fails.
                        string serializeObj = Newtonsoft.Json.JsonConvert.SerializeObject(requestParameter);

                        ExternalRequest = serializeObj;
                    }

                }
                catch (Exception ex)
                {
                    ListExceptionDetails.Add(new ExceptionDetails(ex));
                    throw ex;
                }


                //This Implementation for Change Host 
                BEEHostsCommunicator.Instance.ServerIP = beeHost.ServerIP;
                BEEHostsCommunicator.Instance.ServerPort = beeHost.ServerPort;
                BEEHostsCommunicator.Instance.IsSSLEnabled = beeHost.IsSSLEnabled;


                var beeResponse = new BEEServicesListRes();

                beeResponse = BEEHostsCommunicator.Instance.BeeUpdateServiceslist(requestParameter);


                // The raw host reply is recorded before it is mapped. This means even non-zero
                // statuses are kept in full.
                ExternalResponse = JsonConvert.SerializeObject(beeResponse);

                //Fill InternalResponse
                if (beeResponse.status == "0")
                {
                    responseParameter.ListVersion = beeResponse.ListVersion;
                    responseParameter.status = beeResponse.status;
                    responseParameter.statusText = beeResponse.statusText;
                }
                else
                {
                    responseParameter.status = beeResponse.status;
                    responseParameter.statusText = beeResponse.statusText;
                }

                InternalResponse = JsonConvert.SerializeObject(responseParameter);

                //Save the Data
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out communicationLogId);


            }
            catch (Exception ex)
            {
                if (responseParameter == null)
                {
                    responseParameter = new R();
                }
                string errorMessage;

                // The transaction state is read from a named thread-local data slot. If it equals
                // MwtxConnected, ActionCode is the NO value with a failed-status message.
                // Otherwise it is the YES value with either the invalid-request or the
                // internal-error message.
                if (Thread.GetData(Thread.GetNamedDataSlot(MwServerConstants.TxState)) != null &&
               Convert.ToString(Thread.GetData(Thread.GetNamedDataSlot(MwServerConstants.TxState))) == MwServerConstants.MwtxConnected)
                {
                    responseParameter.ActionCode = Convert.ToString(SecureResponseTypes.SecureResponseSuccessNO);
                    errorMessage = GetErrorMessage(ErrorMessagesEnum.FailedStatusResponse);
                }
                else if (ex.Message.Equals(MwServerConstants.InvalidRequest))
                {
                    responseParameter.ActionCode = Convert.ToString(SecureResponseTypes.SecureResponseSuccessYes);
                    errorMessage = GetErrorMessage(ErrorMessagesEnum.InvalidRequestMessage);
                }
                else
                {
                    responseParameter.ActionCode = Convert.ToString(SecureResponseTypes.SecureResponseSuccessYes);
                    errorMessage = GetErrorMessage(ErrorMessagesEnum.InternalServerError);
                }
                responseParameter.status = errorMessage;
                // InternalResponse is serialized before the ticket prefix is added. The saved
                // internal response therefore holds the message without the ticket.
                InternalResponse = JsonConvert.SerializeObject(responseParameter);

                //Save the Data
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out communicationLogId);

                // Passing the log ID links the exception record to the communication record saved
                // just above.
                long errorTicket = LogManager.LogException(ex, communicationLogId);

                if (errorTicket > 0)
                {
                    // A positive ticket is formatted with ErrorTicketFormat and placed before the
                    // message, separated by a colon.
                    errorMessage = string.Format(MwServerConstants.ErrorTicketFormat, errorTicket) + ":" + errorMessage;
                    responseParameter.status = errorMessage;

                    // The encrypted response is logged only when the communication record got a
                    // positive ID. This is the copy that carries the ticket-prefixed status.
                    if (communicationLogId > 0)
                    {
                        string encryptedMessage = RC5DataEncryption.EncryptData(JsonConvert.SerializeObject(responseParameter));

                        LogManager.LogCommunicationMessageAsync(null, encryptedMessage, null, null, 0, null, null, null, null, 0, null, communicationLogId, null);
                    }

                }
            }

        }
    }
}
