/*
 * Handles a request for a terminal's most recent order. It checks the request fields, optionally
 * verifies an HMAC over the terminal id and transaction time, confirms the terminal exists, and
 * relays the query to the invoice cloud service through InvoiceCloudCommunicator. ValidateRequest
 * and BeforeExecute set the shared isRequestValid flag and validationEx, and Execute turns a false
 * flag into an InvalidRequest system exception. On success the external reply is copied into
 * string fields of the response, with the amount scaled by 100. Every path through Execute
 * serializes the response into InternalResponse and saves a communication log. Business errors
 * return their own message, while other errors are logged and may carry an error ticket number.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.CubeMessages.InvoiceCloudMessages;
using Common.Message.IntegrationMessages.Invoice;
using Framework.Core;
using Framework.Manager;
using Newtonsoft.Json;
using SOLRANEX.Adapters;
using SOLRANEX.DBHelper;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.Security;
using SOLRANEX.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace SOLRANEX.CubeManagement.Invoice
{
    public class GetTerminalLastOrder<T, R> : CubeOperationBase<T, R>
        where T : GetLastOrderReq, new()
        where R : GetLastOrderRes, new()
    {
        #region Private properties
        /// <summary>
        /// Id of the saved communication log, filled through the out parameter of
        /// SaveCommunicationLogsAndExceptionLogs; the error paths attach the ticketed response to
        /// it only when it is above 0.
        /// </summary>
        private long currCommunicationLog = 0;
        /// <summary>
        /// Starts false and becomes true only when ValidateRequiredFields passes; BeforeExecute may
        /// set it back to false after the hash check, and Execute reads the final value.
        /// </summary>
        private bool isRequestValid = false;
        /// <summary>
        /// Holds the exception that failed validation, so Execute can pass it as the inner
        /// exception of its InvalidRequest error.
        /// </summary>
        private Exception validationEx = null;
        private long? bankId = null;
        /// <summary>
        /// Stays null until Execute finds the terminal, so a log written for a request that failed
        /// earlier has no node id.
        /// </summary>
        private Terminal terminalDetails = null;
        #endregion

        #region Overrides
        public override CommunicationLog FillCommunicationLogObj(T request)
        {

            // The null-conditional keeps this safe when validation or the terminal lookup failed;
            // TerminalNodeId is then null.
            CommunicationLog commLogObj = new CommunicationLog()
            {
                RequestDateTime = request.TxnDateTime,
                TerminalNodeId = terminalDetails?.NodeId
            };

            return commLogObj;
        }

        /// <summary>
        /// Validates the input parameters
        /// </summary>
        protected override void ValidateRequest(T requestParameter)
        {
            // Any failure is caught inside ValidateRequiredFields, so this only records true or
            // false and never throws.
            isRequestValid = ValidateRequiredFields(requestParameter);
        }

        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            // Skips both steps for a request that already failed field checks, so a missing HMAC
            // is not hashed and compared.
            if (isRequestValid)
            {
                FillInternalRequest(requestParameter);

                if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                {
                    // Overwrites the flag, so a wrong hash turns a request that passed the field
                    // checks into an invalid one.
                    isRequestValid = ValidateRequestSecureHash(requestParameter);
                }
            }
        }

        /// <summary>
        /// Executes main business logic for operation
        /// </summary>
        protected override void Execute(T requestParameter, R responseParameter)
        {
            try
            {
                // The thrown message is the InvalidRequest constant, and the
                // SOLRANEXSystemException catch below returns that message to the caller.
                if (!isRequestValid)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest, validationEx);
                }

                // Only a value exactly equal to the ESP enum name selects Spanish; null, blank or
                // any other text, including a different letter case, falls back to English.
                string StrReqLanguage = requestParameter.RequestLanguage;
                // Set request language
                if (!string.IsNullOrWhiteSpace(StrReqLanguage) && StrReqLanguage == CUBELang.ESP.ToString())
                {
                    RequestLanguage = CUBELang.ESP;
                }
                else
                {
                    RequestLanguage = CUBELang.EN;
                }
                // The thread culture is set before any lookup or formatting, so later
                // culture-sensitive work uses the chosen language.
                Thread.CurrentThread.CurrentCulture = GetCulture(RequestLanguage);

                // A non-numeric TerminalId makes Convert.ToDecimal throw a FormatException, which
                // the general catch reports as an unknown error.
                terminalDetails = TerminalDBHelper.GetTerminalByTerminalId(Convert.ToDecimal(requestParameter.TerminalId));
                if (terminalDetails == null)
                {
                    throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidInitiateOrderTerminalId);
                }

                // Prepare external request
                GetLastOrderExReq getLastOrderReq = new GetLastOrderExReq
                {
                    TerminalId = Convert.ToInt64(requestParameter.TerminalId)
                };
                // The external request is serialized before sending, so it is recorded even if the
                // call fails.
                ExternalRequest = JsonConvert.SerializeObject(getLastOrderReq);

                // Send request to invoice cloud service
                GetLastOrderExRes extInqRes = InvoiceCloudCommunicator.Instance.SendRequest<GetLastOrderExRes>(getLastOrderReq, InvoiceCloudCommunicatorServices.GetLastOrder, RequestLanguage);
                ExternalResponse = JsonConvert.SerializeObject(extInqRes);
                // A reply with Success false becomes a business exception whose text is the
                // service's own message, returned unchanged to the caller.
                if (!extInqRes.Success)
                {
                    throw new SOLRANEXBusinessException(extInqRes.Message);
                }

                // Prepare output masseges
                responseParameter.TerminalId = extInqRes.TerminalId.ToString("0");
                // TerminalId and MerchantId above use the "0" format, so they are written as whole
                // numbers without group separators.
                responseParameter.OrderId = extInqRes.OrderId.ToString();
                responseParameter.PayerName = extInqRes.PayerName;
                responseParameter.PaymentMethod = extInqRes.PaymentMethod.ToString();
                responseParameter.MerchantId = extInqRes.MerchantId.ToString("0");
                // The amount is scaled to hundredths and written as a whole number, for example
                // 12.34 becomes "1234" and 12.5 becomes "1250".
                responseParameter.Amount = (extInqRes.Amount * 100).ToString("0");
                // Success and the other response fields are strings, so the flag is sent as the
                // text of a bool.
                responseParameter.Success = true.ToString();
                responseParameter.Message = extInqRes.Message;
                // InternalResponse is taken after every response field is filled, so the saved log
                // holds the final reply.
                InternalResponse = JsonConvert.SerializeObject(responseParameter);

                // Save Logs
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);
            }
            catch (SOLRANEXBusinessException ex)
            {
                // Business errors are only added to ListExceptionDetails before the save; unlike
                // the catches below, they are not passed to LogManager.LogException and get no
                // ticket.
                ListExceptionDetails.Add(new ExceptionDetails(ex));

                responseParameter.Success = false.ToString();

                string errorMessage = ex.Message;

                responseParameter.Message = errorMessage;
                InternalResponse = JsonConvert.SerializeObject(responseParameter);

                // Save Logs
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);
            }
            catch (SOLRANEXSystemException ex)
            {
                // Catches the InvalidRequest thrown at the top of the try as well as the hash and
                // required-field errors wrapped in it, and returns the exception message as it is.
                responseParameter.Success = false.ToString();

                string errorMessage = ex.Message;

                responseParameter.Message = errorMessage;
                InternalResponse = JsonConvert.SerializeObject(responseParameter);

                // Save Logs
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);

                // Log the error with the error code
                long errorCode = LogManager.LogException(ex, currCommunicationLog);

                // Append the error code to the error message
                if (errorCode > 0)
                {
                    // The ticket prefix is added after InternalResponse was saved, so the saved
                    // copy lacks it; the encrypted response logged below carries the ticketed
                    // message instead.
                    errorMessage = string.Format(MwServerConstants.ErrorTicketFormat, errorCode) + ":" + errorMessage;
                    responseParameter.Message = errorMessage;

                    // Without a saved log id there is nothing to attach the ticketed response to,
                    // so that step is skipped.
                    if (currCommunicationLog > 0)
                    {
                        string encResponseMsg = RC5DataEncryption.EncryptData(JsonConvert.SerializeObject(responseParameter));
                        LogManager.LogCommunicationMessageAsync(null, encResponseMsg, null, null, responseMessageId: 0, null, null, null, null, 0, null, currCommunicationLogId: currCommunicationLog, null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Covers every other failure, for example a FormatException from converting the
                // terminal id or an error thrown by the communicator.
                string errorMessage = string.Empty;
                responseParameter.Success = false.ToString();

                // Maps the InvalidRequest text to the localized wrong-parameter message; any other
                // text gets the localized unknown-error message instead of the raw exception text.
                if (ex.Message.Equals(MwServerConstants.InvalidRequest))
                {
                    errorMessage = GetErrorMessage(ErrorMessagesEnum.CUBE_ERROR_WRONG_PARAM);
                }
                else
                {
                    errorMessage = GetErrorMessage(ErrorMessagesEnum.CUBE_ERROR_UNKNOWN);
                }

                responseParameter.Message = errorMessage;
                InternalResponse = JsonConvert.SerializeObject(responseParameter);

                // Save Logs
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);

                // Log the error with the error code
                long errorCode = LogManager.LogException(ex, currCommunicationLog);

                // Append the error code to the error message
                if (errorCode > 0)
                {
                    errorMessage = string.Format(MwServerConstants.ErrorTicketFormat, errorCode) + ":" + errorMessage;
                    responseParameter.Message = errorMessage;

                    if (currCommunicationLog > 0)
                    {
                        string encResponseMsg = RC5DataEncryption.EncryptData(JsonConvert.SerializeObject(responseParameter));
                        LogManager.LogCommunicationMessageAsync(null, encResponseMsg, null, null, responseMessageId: 0, null, null, null, null, 0, null, currCommunicationLogId: currCommunicationLog, null);
                    }
                }
            }
        }
        #endregion


        /// <summary>
        /// Validate required fields
        /// </summary>
        private bool ValidateRequiredFields(T transaction)
        {
            // Missing field names are collected first, so one error lists all of them rather than
            // only the first.
            string missingParams;
            try
            {
                missingParams = string.Empty;

                if (string.IsNullOrWhiteSpace(transaction.TerminalId))
                {
                    missingParams += "," + MwServerConstants.CardAcceptorTerminalID;
                }

                // The HMAC is required only when secure hashing is switched on in configuration,
                // matching the check in BeforeExecute.
                if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                {
                    if (string.IsNullOrWhiteSpace(transaction.HMAC))
                    {
                        missingParams += "," + MwServerConstants.SecureHash;
                    }
                }

                if (!string.IsNullOrWhiteSpace(missingParams))
                {
                    // Each name was added with a leading comma, so trimming gives a plain list;
                    // for example ",A,B" becomes "A,B".
                    missingParams = missingParams.Trim(new char[] { ',' });
                    throw new SOLRANEXSystemException(string.Format(MwServerConstants.RequestFieldsRequiredError, missingParams));
                }
                return true;
            }
            catch (Exception ex)
            {
                // The method throws and catches its own error, so the only outcomes are true or
                // false plus this stored exception.
                validationEx = ex;
                LogManager.LogException(ex);
            }
            // Reached only through the catch; the success path returns true inside the try.
            return false;
        }

        /// <summary>
        /// This function validates the secure hash
        /// </summary>
        private bool ValidateRequestSecureHash(T transaction)
        {
            try
            {
                // The signed fields are the terminal id and the local transaction time.
                // TxnDateTime is not among the required fields, so when it is blank ComposeData
                // leaves it out of the signed text.
                Dictionary<string, string> requestParameter = new Dictionary<string, string>();
                requestParameter.Add(MwServerConstants.CardAcceptorTerminalID, transaction.TerminalId);
                requestParameter.Add(MwServerConstants.DateTimeLocalTrxn, transaction.TxnDateTime);
                string strHmac = ComposeData(requestParameter);
                string generatedHMAC = string.Empty;
                try
                {
                    // Any failure of the hash routine is recorded, then replaced by a
                    // SecureHashError system exception, which the outer catch turns into a false
                    // result.
                    generatedHMAC = SecureHash.GenerateSecureHash(strHmac, MwServerConstants.TerminalSecretKey);
                }
                catch (Exception ex)
                {
                    ListExceptionDetails.Add(new ExceptionDetails(ex));
                    throw new SOLRANEXSystemException(MwServerConstants.SecureHashError);
                }

                // The caller's HMAC must match the generated value exactly, since the comparison
                // is ordinal and case-sensitive.
                if (transaction.HMAC != generatedHMAC)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Stores the mismatch or hash error for Execute and records it; returning false
                // rather than throwing lets BeforeExecute simply set the flag.
                validationEx = ex;
                ListExceptionDetails.Add(new ExceptionDetails(ex));
            }
            return false;
        }

        /// <summary>
        /// Compose the Data to be written in buffer in plain text format
        /// </summary>
        /// <param name="requestParameters"></param>
        /// <returns></returns>
        private string ComposeData(Dictionary<string, string> requestParameters)
        {
            // A null dictionary gives an empty string instead of an exception.
            if (requestParameters == null)
                return string.Empty;

            string dataToComposed = string.Empty;

            //Arrange HashTable Data in Ascending order of Keys
            requestParameters = requestParameters.OrderBy(pair => pair.Key)
                                                 .ToDictionary(pair => pair.Key, pair => pair.Value);
            //Convert HashTable Data into String
            foreach (KeyValuePair<string, string> pair in requestParameters)
            {
                // Entries whose value is null or whitespace are left out entirely, so they change
                // the signed text only by being absent.
                if (pair.Value != null && !string.IsNullOrWhiteSpace(pair.Value))
                {
                    // Entries are joined as key=value pairs in key order; for example {b:"2",
                    // a:"1", c:" "} gives "a=1&b=2&" before the trim.
                    dataToComposed += string.Format("{0}={1}&", pair.Key, pair.Value);
                }
            }
            // Removes the trailing separator left by the loop, giving "a=1&b=2" in the example
            // above.
            return dataToComposed.Trim(new char[] { '&' });
        }
    }
}
