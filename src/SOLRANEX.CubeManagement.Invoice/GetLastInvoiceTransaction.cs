/*
 * Answers a terminal's request for its merchant's last invoice transaction by checking the
 * request, resolving merchant and terminal from the database, and relaying a query to the invoice
 * cloud service. ValidateRequest stores the required-field result in isRequestValid and Execute
 * reads that flag, so Execute fails with the invalid-request message unless ValidateRequest
 * returned true first. Execute then optionally checks the secure hash, loads requestMerchant and
 * requestTerminal, and sends the query. Both the success path and the catch block write the
 * communication log, and failures become a Fail action code with a message for the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.CubeMessages.InvoiceCloudMessages;
using Common.Message.IntegrationMessages.Invoice;
using Framework.Core;
using Framework.Manager;
using Newtonsoft.Json;
using SOLRANEX.DBHelper;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.Security;
using SOLRANEX.Utilities;
using System.Threading;
using System.Linq;

namespace SOLRANEX.CubeManagement.Invoice
{
    /// <summary>
    /// Closes the generic operation over the last-invoice-transaction request and response messages
    /// so it can be used without type arguments.
    /// </summary>
    public class GetLastInvoiceTransaction :
        GetLastInvoiceTransaction<GetLastInvoiceTransactionReq, GetLastInvoiceTransactionRes>
    {
    }
    /// <summary>
    /// T and R may be subclasses of the request and response messages and need public parameterless
    /// constructors, as the constraints state.
    /// </summary>
    public class GetLastInvoiceTransaction<T, R> : CubeOperationBase<T, R>
         where T : GetLastInvoiceTransactionReq, new()
         where R : GetLastInvoiceTransactionRes, new()

    {

        /// <summary>
        /// Id of the communication log row returned by SaveCommunicationLogsAndExceptionLogs; the
        /// catch block checks it is above zero before logging the encrypted response against it.
        /// </summary>
        private long currCommunicationLog = 0;
        /// <summary>
        /// Starts false, so a request is rejected unless ValidateRequest sets it and the
        /// secure-hash check, when enabled, leaves it true.
        /// </summary>
        private bool isRequestValid = false;
        /// <summary>
        /// Cause captured by the field or hash validation, passed as the inner exception of the
        /// invalid-request error so its detail reaches the exception log.
        /// </summary>
        private Exception validationEx = null;
        private long? bankId = null;
        /// <summary>
        /// Both stay null until ValidateTerminalWithMerchant finds them; FillCommunicationLogObj
        /// uses null-conditional access because logging can happen before or without that lookup.
        /// </summary>
        private Merchant requestMerchant = null;
        private Terminal requestTerminal = null;

        #region Protected Methods
        /// <summary>
        /// Builds the log record from the request time and the resolved merchant and terminal; the
        /// ids are null when the lookup had not succeeded, for example when a required field was
        /// missing.
        /// </summary>
        public override CommunicationLog FillCommunicationLogObj(T request)
        {
            CommunicationLog communicationLog = new CommunicationLog
            {
                RequestDateTime = request.DateTimeLocalTrxn,
                MerchantRefId = requestMerchant?.MerchantRefId,
                TerminalNodeId = requestTerminal?.NodeId,
            };
            return communicationLog;
        }

        protected override void ValidateRequest(T requestParameter)
        {
            isRequestValid = ValidateRequiredFields(requestParameter);
        }

        private void ValidateTerminalWithMerchant(T request)
        {
            // Both identifiers are parsed as decimal; a non-numeric value throws a FormatException
            // here, which Execute reports with the generic error message rather than as an invalid
            // request.
            decimal terminalId = Convert.ToDecimal(request.CardAcceptorTerminalID);
            decimal merchantId = Convert.ToDecimal(request.CardAcceptorIDcode);
            // The merchant is looked up first; each missing record raises a business exception,
            // whose text Execute returns unchanged to the caller.
            requestMerchant = MerchantDBHelper.GetMerchantByMerchantId(merchantId, false);
            if (requestMerchant == null)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.MerchantNotExistsError);
            }
            requestTerminal = TerminalDBHelper.GetTerminalByTerminalId(terminalId);
            if (requestTerminal == null)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotExistsError);
            }
            // The terminal must also be linked to this merchant by node id and merchant ref id, so
            // a terminal and a merchant that exist separately but are not paired are rejected.
            TerminalMerchant terminalMerchant = TerminalMerchantDBHelper.GetTerminalMerchantByNodeId(requestTerminal.NodeId, requestMerchant.MerchantRefId);
            if (terminalMerchant == null)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotMerchant);
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            try
            {
                // Request detail is recorded and the hash checked only for requests that passed
                // the field check; a hash mismatch turns the flag back to false.
                if (isRequestValid)
                {
                    FillInternalRequest(requestParameter);
                    if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                    {
                        isRequestValid = ValidateRequestSecureHash(requestParameter);
                    }
                }

                if (isRequestValid)
                {
                    // Database lookups run only for a still-valid request, so an invalid request
                    // does not reach the merchant or terminal tables.
                    ValidateTerminalWithMerchant(requestParameter);
                }

                if (!isRequestValid)
                {
                    // Field and hash failures both end here with the same InvalidRequest message,
                    // the specific cause travelling as validationEx.
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest, validationEx);
                }

                string reqLanguage = requestParameter.RequestLanguage;
                // String equality is ordinal, so only an exact match to the fa enum name selects
                // fa; null, blank, "FA" or any other value falls back to en.
                if (!string.IsNullOrWhiteSpace(reqLanguage) && reqLanguage == CUBELang.fa.ToString())
                {
                    RequestLanguage = CUBELang.fa;
                }
                else
                {
                    RequestLanguage = CUBELang.en;
                }
                // The chosen culture is set on the current thread and stays in effect for the rest
                // of this request's work on it.
                Thread.CurrentThread.CurrentCulture = GetCulture(RequestLanguage);

                // Merchants not enabled for the invoice cloud are refused before any external call
                // is made.
                if (!requestMerchant.IsInvoiceCloud)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.MerchantNotInvoice);
                }

                // The external request carries the database MerchantId and TerminalId converted to
                // long, not the raw request strings, and sets IncludeAll to true.
                GetLastInvoiceTransactionExReq getLastInvoiceTransactionExReq = new GetLastInvoiceTransactionExReq
                {
                    MerchantId = Convert.ToInt64(requestMerchant.MerchantId),
                    TerminalId = Convert.ToInt64(requestTerminal.TerminalId),
                    IncludeAll = true,
                };


                // ExternalRequest is set before sending so it already holds the outgoing payload
                // if SendRequest throws.
                ExternalRequest = JsonConvert.SerializeObject(getLastInvoiceTransactionExReq);

                GetLastInvoiceTransactionExRes getLastInvoiceTransactionExRes = InvoiceCloudCommunicator.Instance.
                                    SendRequest<GetLastInvoiceTransactionExRes>(
                                    getLastInvoiceTransactionExReq, InvoiceCloudCommunicatorServices.GetLastInvoiceTransaction, RequestLanguage, true);

                ExternalResponse = JsonConvert.SerializeObject(getLastInvoiceTransactionExRes);

                // A reply flagged unsuccessful is turned into a business exception so the
                // service's own Message is what the caller sees.
                if (!getLastInvoiceTransactionExRes.Success)
                {
                    throw new SOLRANEXBusinessException(getLastInvoiceTransactionExRes.Message);
                }

                responseParameter.DisplayData = getLastInvoiceTransactionExRes.DisplayData;

                // Null display data is replaced by an empty string so the serialized response does
                // not carry null for it.
                if (responseParameter.DisplayData == null) responseParameter.DisplayData = string.Empty;
                InternalResponse = JsonConvert.SerializeObject(responseParameter);

                // Saved after InternalResponse is filled, so the final response is already set
                // when the log row is written.
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);

            }
            catch (Exception ex)
            {
                string responseMessage = string.Empty;
                // Every failure reports the Fail action code, stored as the enum's byte value in
                // text form.
                responseParameter.MWActionCode = Convert.ToString((byte)MWActionCodes.Fail);
                // The message is matched by text, not type: the InvalidRequest system exception
                // maps to the invalid-request error message, business exceptions pass their text
                // through, and anything else gets the generic error message.
                if (ex.Message.Equals(MwServerConstants.InvalidRequest))
                {
                    responseMessage = GetErrorMessage(ErrorMessagesEnum.InvalidRequest);
                }
                else if (ex is SOLRANEXBusinessException)
                {
                    responseMessage = ex.Message;
                }
                else
                {
                    responseMessage = GetErrorMessage(ErrorMessagesEnum.ExceptionError);
                }
                responseParameter.MWMessage = responseMessage;

                InternalResponse = JsonConvert.SerializeObject(responseParameter);

                // The log row is saved first so its id exists for LogException to link the
                // exception to.
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);
                long errorTicket = LogManager.LogException(ex, currCommunicationLog);
                // With a positive ticket the message becomes the formatted ticket, a colon, then
                // the original message; if a log row exists, the updated response is encrypted
                // with RC5DataEncryption and logged asynchronously against that row, since
                // InternalResponse was serialized before the ticket was added.
                if (errorTicket > 0)
                {
                    responseMessage = string.Format(MwServerConstants.ErrorTicketFormat, errorTicket) + ":" + responseMessage;
                    responseParameter.MWMessage = responseMessage;
                    if (currCommunicationLog > 0)
                    {
                        string responseData = RC5DataEncryption.EncryptData(JsonConvert.SerializeObject(responseParameter));
                        LogManager.LogCommunicationMessageAsync(null, responseData, null, null, 0, messageId: currCommunicationLog);
                    }
                }
            }
        }
        /// <summary>
        /// Collects every missing field into one error rather than stopping at the first;
        /// SecureHash is required only while SecureHashEnabled is on. With both ids blank the list
        /// is ",A,B" using the constant names, trimmed to "A,B". Any exception is kept in
        /// validationEx and logged, and false is returned.
        /// </summary>
        private bool ValidateRequiredFields(T request)
        {
            try
            {
                string fieldsRequiredNotSet = string.Empty;
                if (string.IsNullOrWhiteSpace(request.CardAcceptorIDcode))
                {
                    fieldsRequiredNotSet += "," + MwServerConstants.CardAcceptorIDcode;
                }
                if (string.IsNullOrWhiteSpace(request.CardAcceptorTerminalID))
                {
                    fieldsRequiredNotSet += "," + MwServerConstants.CardAcceptorTerminalID;
                }
                if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                {
                    if (string.IsNullOrWhiteSpace(request.SecureHash))
                    {
                        fieldsRequiredNotSet += "," + MwServerConstants.SecureHash;
                    }
                }
                if (!string.IsNullOrWhiteSpace(fieldsRequiredNotSet))
                {
                    fieldsRequiredNotSet = fieldsRequiredNotSet.Trim(',');
                    throw new SOLRANEXSystemException(string.Format(MwServerConstants.RequestFieldsRequiredError,
                                                                            fieldsRequiredNotSet));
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
        /// Rebuilds the signed text from terminal id, merchant id and local transaction time and
        /// compares it exactly, case included, with the supplied SecureHash. Generation errors
        /// become SecureHashError and mismatches InvalidRequest; both are caught below, stored and
        /// added to ListExceptionDetails, so the method returns false instead of throwing.
        /// </summary>
        private bool ValidateRequestSecureHash(T request)
        {
            try
            {
                Dictionary<string, string> requestParameters = new Dictionary<string, string>();
                requestParameters.Add(MwServerConstants.CardAcceptorTerminalID, request.CardAcceptorTerminalID);
                requestParameters.Add(MwServerConstants.CardAcceptorIDcode, request.CardAcceptorIDcode);
                requestParameters.Add(MwServerConstants.DateTimeLocalTrxn, request.DateTimeLocalTrxn);

                string mergedParameters = ComposeData(requestParameters);
                string generatedSecureHash = string.Empty;

                try
                {
                    generatedSecureHash = SecureHash.GenerateSecureHash(mergedParameters, MwServerConstants.TerminalSecretKey);
                }
                catch (Exception ex)
                {
                    ListExceptionDetails.Add(new ExceptionDetails(ex));
                    throw new SOLRANEXSystemException(MwServerConstants.SecureHashError);
                }

                if (request.SecureHash != generatedSecureHash)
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

        #endregion

        #region Privete Methods

        /// <summary>
        /// Produces the text that is hashed: pairs are sorted by key with the default comparer,
        /// pairs with null or blank values are skipped, and the rest are joined as key=value with
        /// '&amp;'. For keys A, B, C with values "1", " ", "3" the result is "A=1&amp;C=3"; a null
        /// dictionary gives an empty string.
        /// </summary>
        private string ComposeData(Dictionary<string, string> requestParameters)
        {
            if (requestParameters == null) return string.Empty;

            string data = string.Empty;
            requestParameters = requestParameters.OrderBy(pair => pair.Key).ToDictionary(pair => pair.Key, pair => pair.Value);

            foreach (var parameter in requestParameters)
            {
                if (parameter.Value != null && !string.IsNullOrWhiteSpace(parameter.Value))
                {
                    data += string.Format("{0}={1}&", parameter.Key, parameter.Value);
                }
            }
            return data.Trim('&');
        }

        #endregion
    }
}
