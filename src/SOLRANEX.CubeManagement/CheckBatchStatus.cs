/*
 * Answers a status query for one terminal-merchant batch. ValidateRequest checks that the required
 * fields are present. BeforeExecute then loads the terminal and merchant, rejects replays, fills
 * the internal request, checks the secure hash when enabled and confirms the terminal belongs to
 * the merchant, running each step only if the earlier ones passed. These methods share results
 * through instance fields: isRequestValid gates each step, validationEx keeps the latest
 * validation failure, and currentTerminal and currentMerchant feed the batch lookups, so Execute
 * depends on both earlier methods having run on the same instance. Execute reports the batch
 * status, or a business-fault code and message, and saves a communication log either way.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.CubeMessages;
using Framework.Core;
using Framework.Manager;
using Newtonsoft.Json;
using SOLRANEX.DBHelper;
using SOLRANEX.Security;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLRANEX.CubeManagement
{
    /// <summary>
    /// Non-generic form bound to CheckBatchStatusReq and CheckBatchStatusRes.
    /// </summary>
    public class CheckBatchStatus : CheckBatchStatus<CheckBatchStatusReq, CheckBatchStatusRes> { }

    public class CheckBatchStatus<T,R> : CubeOperationBase<T,R> where T:CheckBatchStatusReq,new() where R:CheckBatchStatusRes,new()
    {
        /// <summary>
        /// Id returned by SaveCommunicationLogsAndExceptionLogs; the error path treats 0 or less as
        /// no saved log and skips attaching the response to it.
        /// </summary>
        private long currCommunicationLog = 0;
        /// <summary>
        /// Starts false and is overwritten by each validation step, so it is true only when every
        /// check run so far has passed.
        /// </summary>
        private bool isRequestValid = false;

        /// <summary>
        /// Latest exception caught by a validation helper, passed as the inner exception of the
        /// errors thrown later.
        /// </summary>
        private Exception validationEx = null;
        private Terminal currentTerminal = null;
        private Merchant currentMerchant = null;
        private long? bankId;

        /// <summary>
        /// Builds the log entry from the request and whichever terminal and merchant were loaded;
        /// when validation stopped before the lookups these are null and so are MerchantRefId and
        /// TerminalNodeId. BatchID "12" gives BatchId 12, while "abc" or a value beyond int range
        /// gives null instead of failing.
        /// </summary>
        public override CommunicationLog FillCommunicationLogObj(T request)
        {
            var communicationLogs = new CommunicationLog
            {
                RequestDateTime = request.DateTimeLocalTrxn,
                BatchId = int.TryParse(request.BatchID, out int batchId) ? batchId : (int?)null,
                MerchantRefId = currentMerchant?.MerchantRefId,
                TerminalNodeId = currentTerminal?.NodeId
            };
           

            return communicationLogs;
        }

        protected override void ValidateRequest(T requestParameter)
        {
            // Only checks that fields are present; lookups and the hash check wait for
            // BeforeExecute.
            isRequestValid = ValidateRequiredFields(requestParameter);
        }

        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            try
            {
                // When required fields are missing, all lookups are skipped and isRequestValid
                // stays false.
                if (isRequestValid)
                {
                    // Convert.ToInt32 and Convert.ToDecimal throw on non-numeric NID or
                    // CardAcceptorIDcode; the catch below records that and marks the request
                    // invalid.
                    currentTerminal = TerminalDBHelper.GetTerminal(Convert.ToInt32(requestParameter.NID));
                    currentMerchant = MerchantDBHelper.GetMerchantByMerchantId(Convert.ToDecimal(requestParameter.CardAcceptorIDcode));
                    if (currentTerminal == null)
                    {
                        throw new SOLRANEXSystemException(MwServerConstants.TerminalNotExistsError, validationEx);
                    }
                    if (currentMerchant == null)
                    {
                        throw new SOLRANEXSystemException(MwServerConstants.MerchantNotExistsError, validationEx);
                    }

                    // Check replay
                    isRequestValid = ValidateRequestReplay(currentTerminal.TerminalId.ToString(), requestParameter.DateTimeLocalTrxn);
                    // Each later check runs only if the replay check passed.
                    if (isRequestValid)
                    {
                        // fill internal request
                        FillInternalRequest(requestParameter);
                        // Check SecureHash
                        if ((SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled)))
                        {
                            // Same configuration flag that made SecureHash a required field in
                            // ValidateRequiredFields.
                            isRequestValid = ValidateRequestSecureHash(requestParameter);
                        }
                        if (isRequestValid)
                        {
                            // Check terminal with merchant data
                            isRequestValid = ValidateTerminalWithMerchant(requestParameter, out bankId);
                        }
                    }                    
                }
            }
            catch (Exception ex)
            {
                // Any exception here, including a missing terminal or merchant, is recorded and
                // only turns the request invalid; Execute then reports it.
                ListExceptionDetails.Add(new ExceptionDetails(ex));
                isRequestValid = false;
            }
        }


        protected override void Execute(T requestParameter, R responseParameter)
        {
            try
            {
                // A failure in any earlier step surfaces here as InvalidRequest, which the catch
                // maps to the invalid-request message.
                if (!isRequestValid)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest, validationEx);
                }

                // BatchID passed the required-field check, but Convert.ToInt32 can still throw on
                // non-numeric text, which ends in the general error message.
                var terminalMerchantBatch = TerminalMerchantBatchDBHelper.GetTerminalMerchantBatch(currentMerchant.MerchantRefId, currentTerminal.NodeId,
                    Convert.ToInt32(requestParameter.BatchID));

                if (terminalMerchantBatch == null)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidBatch, validationEx);
                }

                responseParameter.MWActionCode = ((int)ResponesCodeMapper.SuccessCode).ToString();
                responseParameter.MWMessage = "Success";

                // Status comes from the batch named in the request.
                responseParameter.Status = terminalMerchantBatch.Status.ToString();

                // Second lookup without a batch id; when it finds a batch, that batch's id
                // replaces the response BatchID, formatted with "0" so no fractional digits or
                // group separators appear.
                var recentBatch = TerminalMerchantBatchDBHelper.GetTerminalMerchantBatch(currentMerchant.MerchantRefId, currentTerminal.NodeId);
                if (recentBatch != null) { 
                    responseParameter.BatchID = recentBatch.BatchId.ToString("0");
                }
                

                // Serialized only after every response field has been set.
                InternalResponse = JsonConvert.SerializeObject(responseParameter);

                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);
                
            }
            catch (Exception ex)
            {
                string responseMessage = string.Empty;
                // Every failure, whether validation or lookup, gets the business-fault code; only
                // the message text differs.
                responseParameter.MWActionCode = Convert.ToString((int)ResponesCodeMapper.BussinessFaultCode);
                // Only an exception whose message equals the InvalidRequest constant gets the
                // invalid-request text; a missing batch or any other error gets the general system
                // error text.
                if (ex.Message.Equals(MwServerConstants.InvalidRequest))
                {
                    responseMessage = GetErrorMessage(ErrorMessagesEnum.InvalidRequest);
                }
                else
                {
                    responseMessage = GetErrorMessage(ErrorMessagesEnum.GeneralSysErrorMessage);
                }
                responseParameter.MWMessage = responseMessage;
                // The response is serialized and the log saved before the ticket prefix is added,
                // so InternalResponse carries the message without it.
                InternalResponse = JsonConvert.SerializeObject(responseParameter);
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);

                // Log excpetion
                long lastExceptionLogID = LogManager.LogException(ex, currCommunicationLog);
                // A positive exception-log id is shown to the caller as a prefix: id 57 gives the
                // ErrorTicketFormat text for 57, then a colon, then the message.
                if (lastExceptionLogID > 0)
                {
                    responseMessage = (string.Format(MwServerConstants.ErrorTicketFormat, lastExceptionLogID)) + ":" + responseMessage;
                    responseParameter.MWMessage = responseMessage;

                    // The prefixed response is encrypted and attached to the saved communication
                    // log only when that log got a positive id.
                    if (currCommunicationLog > 0)
                    {
                        var responseJson = SecureCosmosManager.EncryptData(JsonConvert.SerializeObject(responseParameter));
                        LogManager.LogCommunicationMessageAsync(null, responseJson, null, null, 0, null, null, null, null, 0, null, currCommunicationLog);
                    }
                }
            }
        }

        /// <summary>
        /// Parses the terminal id as a decimal, which is 0 if it does not parse, and asks
        /// CommunicationLogDBHelper whether a request with this terminal and date-time already
        /// exists. A duplicate or a lookup failure is stored in validationEx and
        /// ListExceptionDetails and yields false.
        /// </summary>
        private bool ValidateRequestReplay(string terminalId, string requestDateTime)
        {
            try
            {
                decimal.TryParse(terminalId,out decimal terminalIdValue);
                bool isRequestDuplicate = CommunicationLogDBHelper.CheckRequestReplay(terminalIdValue, requestDateTime);
                if (isRequestDuplicate)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.RequestAlreadyExecuted);
                }
                return true;
            }
            catch (Exception ex)
            {
                validationEx = ex;
                ListExceptionDetails.Add(new ExceptionDetails(ex));
            }
            return false;
        }

        /// <summary>
        /// Collects every missing field into one comma-separated list rather than stopping at the
        /// first. For example, missing BatchID and DateTimeLocalTrxn join the
        /// MwServerConstants.BatchID and MwServerConstants.DateTimeLocalTrxn labels, the leading
        /// comma is trimmed, and one exception names both. SecureHash is required only when the
        /// SecureHashEnabled parameter is on. Unlike the other helpers, this one logs through
        /// LogManager rather than ListExceptionDetails.
        /// </summary>
        private bool ValidateRequiredFields(T request)
        {
            try
            {

                string missedFields = string.Empty;
                if (string.IsNullOrWhiteSpace(request.BatchID))
                {
                    missedFields += "," + MwServerConstants.BatchID;
                }
                
                if (string.IsNullOrWhiteSpace(request.NID))
                {
                    // A missing NID is reported with the TerminalNotFound label.
                    missedFields += "," + MwServerConstants.TerminalNotFound;
                }
                if (string.IsNullOrWhiteSpace(request.DateTimeLocalTrxn))
                {
                    missedFields += "," + MwServerConstants.DateTimeLocalTrxn;
                }
                if ((SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled)))
                {
                    if (string.IsNullOrWhiteSpace(request.SecureHash))
                    {
                        missedFields += "," + MwServerConstants.SecureHash;
                    }
                }

                if (!string.IsNullOrWhiteSpace(missedFields))
                {
                    missedFields = missedFields.Trim(',');
                    throw new SOLRANEXSystemException(string.Format(MwServerConstants.RequestFieldsRequiredError, missedFields));
                }

                return true;
            }
            catch (Exception ex)
            {
                validationEx = ex;
                LogManager.LogException(ex);
            }
            return false;
        }

        /// <summary>
        /// Recomputes the hash over NID, BatchID and DateTimeLocalTrxn as composed by ComposeData,
        /// then compares it with the sent SecureHash by exact, case-sensitive string equality. A
        /// failure to generate the hash becomes SecureHashError and a mismatch becomes
        /// InvalidRequest; both are stored in validationEx and yield false.
        /// </summary>
        private bool ValidateRequestSecureHash(T transaction)
        {
            try
            {
                Dictionary<string, string> data = new Dictionary<string, string>();
                // Dictionary.Add throws on a duplicate key, so the three MwServerConstants keys
                // must differ.
                data.Add(MwServerConstants.NID, transaction.NID);
                data.Add(MwServerConstants.BatchID, transaction.BatchID);
                data.Add(MwServerConstants.DateTimeLocalTrxn, transaction.DateTimeLocalTrxn);
                var dataToHash = ComposeData(data);

                var expectedSecureHash = string.Empty;
                try
                {
                    expectedSecureHash = SecureHash.GenerateSecureHash(dataToHash, MwServerConstants.TerminalSecretKey);
                }
                catch (Exception ex)
                {
                    ListExceptionDetails.Add(new ExceptionDetails(ex));
                    throw new SOLRANEXSystemException(MwServerConstants.SecureHashError);
                }

                if (transaction.SecureHash != expectedSecureHash)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
                }
                return true;
            }
            catch (Exception ex)
            {
                validationEx = ex;
                ListExceptionDetails.Add(new ExceptionDetails(ex));
            }
            return false;
        }

        /// <summary>
        /// Returns an empty string for null input. Entries are sorted by key, null or whitespace
        /// values are dropped, and the rest are joined as key=value with &amp;. For example,
        /// {B:"2", A:"1", C:""} gives "A=1&amp;B=2".
        /// </summary>
        private string ComposeData(Dictionary<string, string> requestParameters)
        {
            if (requestParameters == null)
                return string.Empty;

            string compeosedData = string.Empty;

            // Sorting Parameters
            requestParameters = requestParameters.OrderBy(pair => pair.Key)
                                                .ToDictionary(pair => pair.Key, pair => pair.Value);

            foreach (var keyParam in requestParameters)
            {
                if (keyParam.Value != null && !string.IsNullOrWhiteSpace(keyParam.Value))
                {
                    compeosedData += $"{keyParam.Key}={keyParam.Value}&";
                }
            }

            // Trim removes the & left after the last pair.
            return compeosedData.Trim('&');
        }

        /// <summary>
        /// Check sent merchant id from mobile terminal is exist with bank merchant
        /// </summary>
        private bool ValidateTerminalWithMerchant(T transaction, out long? bankId)
        {
            // An out parameter must be assigned on every path, so bankId starts as null and gets
            // the merchant's BankId only when both checks pass.
            bankId = null;
            try
            {
                // Relies on BeforeExecute having loaded a non-null terminal and merchant; fails
                // when no link exists between the terminal's NodeId and the merchant's
                // MerchantRefId.
                var terminalMerchant = TerminalMerchantDBHelper.GetTerminalMerchantByNodeId(currentTerminal.NodeId, currentMerchant.MerchantRefId);
                if (terminalMerchant == null)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotMerchant);
                }

                // A merchant without a BankId fails even when the terminal link exists.
                if (!currentMerchant.BankId.HasValue)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.InvalidMerchantBank);
                }

                bankId = currentMerchant.BankId;
                return true;
            }
            catch (Exception ex)
            {
                validationEx = ex;
                ListExceptionDetails.Add(new ExceptionDetails(ex));
                return false;
            }
        }

        
    }
}
