/*
 * Stores a base64 signature image on an already saved transaction. ValidateRequest only checks
 * required fields and stores the outcome in isRequestValid. BeforeExecute then runs, in turn, the
 * replay check, FillInternalRequest, the optional secure-hash check and the merchant/terminal
 * lookup, each only while the flag is still true. Execute reads the flag, finds the transaction by
 * STAN, merchant, terminal, batch, auth code and RRN, and saves the decoded signature. Because the
 * flag, validationEx and the looked-up merchant and terminal are instance fields, ValidateRequest,
 * BeforeExecute and Execute must run in that order on the same instance.
 */
using Framework.Core;
using Common.Message.CubeMessages;
using Framework.Manager;
using SOLRANEX.HostsCommunicatorEngine;
using System;
using System.Collections.Generic;
using Common.DbPropertyLayer;
using SOLRANEX.Utilities;
using SOLRANEX.Security;
using SOLRANEX.DBHelper;
using System.Linq;
using Common.Constants;
using Common.Exceptions;
using Newtonsoft.Json;

namespace SOLRANEX.CubeManagement
{
    public class UpdateSignature : UpdateSignature<TransactionSignature, SignatureResponseModel>
    {
        public UpdateSignature() : base()
        {

        }
    }

    public class UpdateSignature<T, R> : CubeOperationBase<T, R>
        where T : TransactionSignature, new()
        where R : SignatureResponseModel, new()
    {
        /// <summary>
        /// Id of the communication log row written by SaveCommunicationLogsAndExceptionLogs. The
        /// error path links the exception log to it and logs the encrypted reply only when it is
        /// positive.
        /// </summary>
        private long currCommunicationLog;
        /// <summary>
        /// Holds the exception from the last failed validation step. Execute passes it as the inner
        /// exception of its InvalidRequest error.
        /// </summary>
        private Exception validationEx = null;

        /// <summary>
        /// Both lookups are set only by ValidateTerminalWithMerchant. They stay null when that step
        /// did not run, which is why FillCommunicationLogObj reads them with ?.
        /// </summary>
        private Merchant requestMerchant = null;
        private Terminal requestTerminal = null;

        /// <summary>
        /// indicates if the user requests is valid for processing. if the request has been verified and not 
        /// exist or having more data than allowed, the flag would be marked as false.
        /// </summary>
        private bool isRequestValid;
        /// <summary>
        /// Called on both the success and the error path of Execute. Merchant and terminal
        /// references are null whenever validation stopped before the lookup.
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
        /// check the transaction data against internal logic inside the server. this method is 
        /// a warpper method for other checking methods.
        /// </summary>
        /// <param name="requestParameter">holds transaction data</param>
        protected override void ValidateRequest(T requestParameter)
        {

            // Only presence is checked here. Replay, hash and merchant/terminal checks are
            // deferred to BeforeExecute, which reads this flag first.
            isRequestValid = this.ValidateRequiredFields(requestParameter);

        }

        /// <summary>
        /// This function will check the consistecy of the requested mid tid
        /// </summary>
        private void ValidateTerminalWithMerchant(T request)
        {
            // The required-field check only rules out blank IDs, so text such as "12A" throws
            // FormatException here, and it propagates from BeforeExecute instead of clearing
            // isRequestValid.
            decimal terminalId = Convert.ToDecimal(request.terminalID);
            decimal mid = Convert.ToDecimal(request.merchantID);

            //1.check mid
            requestMerchant = MerchantDBHelper.GetMerchantByMerchantId(mid);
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
        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            // Each later step runs only if the earlier ones left the flag true. For example, a
            // replay failure skips FillInternalRequest, the hash check and the lookup.
            if (isRequestValid)
            {
                isRequestValid = ValidateRequestReplay(requestParameter.terminalID, requestParameter.DateTimeLocalTrxn);
                if (isRequestValid)
                {
                    FillInternalRequest(requestParameter);

                    // The same configuration switch also makes SecureHash a required field in
                    // ValidateRequiredFields.
                    if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                    {
                        isRequestValid = this.ValidateRequestSecureHash(requestParameter);
                    }
                }

                if (isRequestValid)
                {
                    // Unlike the other checks, this one signals failure by throwing rather than by
                    // returning false.
                    ValidateTerminalWithMerchant(requestParameter);
                }
            }

        }

        /// <summary>
        /// The entry point for performing the execute methods
        /// </summary>
        protected override void Execute(T requestParameter, R responseParameter)
        {
            try
            {
                //check validation flag
                if (!isRequestValid)
                {
                    // The catch below matches this exact message to reply with
                    // InvalidRequestMessage rather than InternalServerError.
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest, validationEx);
                }
                //1. get all input data
                decimal mid = decimal.Parse(requestParameter.merchantID);
                // TryParse leaves 0 when parsing fails, so an empty BatchID or RRN is searched as
                // 0. By contrast, decimal.Parse on the IDs throws, which lands in the catch as an
                // internal server error.
                int.TryParse(requestParameter.BatchID, out int batchInt);
                decimal tid = decimal.Parse(requestParameter.terminalID);
                string messageSource = requestParameter.STAN;
                string authCode = requestParameter.AuthCode;
                decimal.TryParse(requestParameter.RRN, out decimal rrnLong);


                //2. read transacation from the db
                Transaction transaction = TransactionDBHelper.GetTransactionForUpdateSignature(messageSource, mid, tid, batchInt, authCode, rrnLong);
                //3. update transaction return success or fail
                if (transaction != null)
                {
                    // Invalid base64 throws FormatException before SaveTransaction, so nothing is
                    // stored and the catch replies with code "2".
                    transaction.Signature = Convert.FromBase64String(requestParameter.sigData);
                    TransactionDBHelper.SaveTransaction(transaction);
                    // "0" means the signature was saved. A missing transaction also gets "2", but
                    // with the FailedStatusResponse message instead of an error ticket.
                    responseParameter.ResponseCode = Convert.ToString(0);
                    responseParameter.Message = string.Empty;
                }
                else
                {
                    responseParameter.ResponseCode = Convert.ToString(2);
                    responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.FailedStatusResponse);
                }
                //4. fill the internal response
                InternalResponse = JsonConvert.SerializeObject(responseParameter);




                //5. Save the Data
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);

            }
            catch (Exception ex)
            {
                // Every exception in the try ends here with response code "2". The log save is
                // repeated here, so it also runs when the failure came from the first save.
                string errorMessage = string.Empty;
                responseParameter.ResponseCode = Convert.ToString(2);
                if (ex.Message.Equals(MwServerConstants.InvalidRequest))
                {
                    errorMessage = GetErrorMessage(ErrorMessagesEnum.InvalidRequestMessage);
                }
                else
                {
                    errorMessage = GetErrorMessage(ErrorMessagesEnum.InternalServerError);
                }
                responseParameter.Message = errorMessage;
                // InternalResponse is serialized before any ticket is added, so it keeps the
                // message without the ticket prefix.
                InternalResponse = JsonConvert.SerializeObject(responseParameter);

                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);

                // Only a positive ticket number changes the reply.
                long errorTicket = LogManager.LogException(ex, currCommunicationLog);

                if (errorTicket > 0)
                {
                    // The message becomes the formatted ticket, a colon, and then the original
                    // message.
                    errorMessage = string.Format(MwServerConstants.ErrorTicketFormat, errorTicket) + ":" + errorMessage;
                    responseParameter.Message = errorMessage;

                    if (currCommunicationLog > 0)
                    {
                        // The ticketed reply is encrypted and attached to the same communication
                        // log row, and only when that row id is positive.
                        string encryptedMessage = RC5DataEncryption.EncryptData(JsonConvert.SerializeObject(responseParameter));

                        LogManager.LogCommunicationMessageAsync(null, encryptedMessage, null, null, 0, null, null, null, null, 0, null, currCommunicationLog, null);
                    }

                }
            }

        }

        #region Validation Methods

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

                // Any failure, including a replay, is turned into false. The exception is kept for
                // Execute and is also logged.
                validationEx = ex;
                LogManager.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Checks the required fields of the request
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        private bool ValidateRequiredFields(TransactionSignature transaction)
        {
            string invalidFields;

            try
            {

                // Each missing field is appended with a leading comma. If merchantID and sigData
                // are missing, the text is "," + CardAcceptorIDcode + "," + SignitaureData; the
                // Trim below strips the outer comma and leaves the names joined by single commas.
                invalidFields = string.Empty;

                if (String.IsNullOrWhiteSpace(transaction.merchantID))
                {
                    invalidFields = invalidFields + "," + MwServerConstants.CardAcceptorIDcode;
                }
                if (String.IsNullOrWhiteSpace(transaction.terminalID))
                {
                    invalidFields = invalidFields + "," + MwServerConstants.CardAcceptorTerminalID;
                }
                if (String.IsNullOrWhiteSpace(transaction.sigData))
                {
                    invalidFields = invalidFields + "," + MwServerConstants.SignitaureData;
                }
                if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                {
                    if (String.IsNullOrWhiteSpace(transaction.SecureHash))
                    {
                        invalidFields = invalidFields + "," + MwServerConstants.SecureHash;
                    }
                }


                if (!String.IsNullOrWhiteSpace(invalidFields))
                {
                    invalidFields = invalidFields.Trim(new Char[] { ',' });
                    // Thrown only to be caught below, so the caller sees false, and validationEx
                    // carries this message.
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

        /// <summary>
        /// check the security of the request, by generation secure hash for all application request
        /// parameters and check if it matches the secure hash passed with the request.
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        private bool ValidateRequestSecureHash(TransactionSignature transaction)
        {
            try
            {

                Dictionary<String, String> requestParameters = new Dictionary<String, String>();
                // Four values are hashed; ComposeData drops any that are blank and orders the rest
                // by key.
                requestParameters.Add(MwServerConstants.TID, transaction.terminalID);
                requestParameters.Add(MwServerConstants.MID, transaction.merchantID);
                requestParameters.Add(MwServerConstants.RRN, transaction.RRN.ToString());
                requestParameters.Add(MwServerConstants.DateTimeLocalTrxn, transaction.DateTimeLocalTrxn);
                //add all request parameters
                string strToBeHashed = this.ComposeData(requestParameters);
                string secureHash = string.Empty;

                try
                {
                    // A generator failure is recorded and then rethrown as SecureHashError. The
                    // outer catch turns it into false and records it a second time.
                    secureHash = SecureHash.GenerateSecureHash(strToBeHashed, MwServerConstants.TerminalSecretKey);
                }
                catch (Exception exHashGenerator)
                {
                    this.ListExceptionDetails.Add(new ExceptionDetails(exHashGenerator));
                    throw new SOLRANEXSystemException(MwServerConstants.SecureHashError);
                }


                // The string comparison is ordinal and case-sensitive, so a hash that differs only
                // in letter case is rejected.
                if (transaction.SecureHash != secureHash)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
                }

                return true;
            }
            catch (Exception ex)
            {

                validationEx = ex;
                this.ListExceptionDetails.Add(new ExceptionDetails(ex));
                // Unlike the other validators, this one adds the exception to ListExceptionDetails
                // instead of calling LogManager.LogException.
                return false;
            }
        }
        #endregion Validation Methods

        /// <summary>
        /// encode all parameters to be ready for hashing
        /// </summary>
        /// <param name="requestParameters">secuer has parameters with its values</param>
        /// <returns></returns>
        private string ComposeData(Dictionary<String, String> requestParameters)
        {

            // Builds key=value pairs joined by '&' in key order, skipping null or blank values.
            // For example, {"b":"2", "a":"1", "c":" "} gives "a=1&b=2".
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

            // Removes the trailing '&'. An empty map, or one whose values are all blank, yields an
            // empty string.
            return strToBeHashed.Trim(new Char[] { '&' });
        }
    }
}
