/*
 * Sends a new status for a payment order to the invoice cloud service, reusing the cancel request
 * and response messages. Instance fields carry the validation outcome across hooks:
 * ValidateRequest runs the required-field check, and BeforeExecute fills the internal request and,
 * when secure hashing is configured, replaces validity with a hash comparison. Execute then either
 * calls the remote status service or builds an error reply. Every path through Execute writes a
 * communication log entry; failures also get an exception log and, when both ids exist, an
 * encrypted copy of the final reply.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.CubeMessages.InvoiceCloudMessages;
using Common.Message.IntegrationMessages.Invoice;
using Framework.Core;
using Framework.Manager;
using Newtonsoft.Json;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace SOLRANEX.CubeManagement.Invoice
{
    public class ChangePaymentOrderStatus<T, R> : CubeOperationBase<T, R>
        where T : CancelPaymentOrderReq, new()
        where R : CancelPaymentOrderRes, new()
    {
        private long currCommunicationLog = 0;
        long? bankId;
        /// <summary>
        /// ValidateRequest writes this flag and BeforeExecute may overwrite it; Execute acts on
        /// whatever value those hooks left.
        /// </summary>
        bool isRequestValid = false;
        Exception validationEx = null;

        public override CommunicationLog FillCommunicationLogObj(T request)
        {
            return new CommunicationLog
            {
                RequestDateTime = request.TxnDateTime,
            };
        }

        protected override void ValidateRequest(T requestParameter)
        {
            isRequestValid = ValidateRequiredFields(requestParameter);
        }

        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            if (isRequestValid)
            {
                FillInternalRequest(requestParameter);
                if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                {
                    // A mismatch overrides the earlier true result, so a request with all fields
                    // present can still be rejected.
                    isRequestValid = ValidateRequestSecureHash(requestParameter);
                }
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            try
            {
                if (!isRequestValid)
                {
                    // Raised inside the try so the catch produces the invalid-request reply, with
                    // the stored validation error as the inner exception for the exception log.
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest, validationEx);
                }

                string requestLang = requestParameter.RequestLanguage;
                // The language falls back to Arabic unless the value is exactly the English enum
                // name.
                if (!string.IsNullOrWhiteSpace(requestLang) && requestLang == CUBELang.English.ToString())
                {
                    RequestLanguage = CUBELang.English;
                }
                else
                {
                    RequestLanguage = CUBELang.Arabic;
                }

                Thread.CurrentThread.CurrentCulture = GetCulture(RequestLanguage);

                var cancelPaymentOrderExReq = new CancelPaymentOrderExReq()
                {
                    OrderId = requestParameter.OrderId,
                    OrderKey = requestParameter.OrderKey,
                    Status = requestParameter.Status
                };
                ExternalRequest = JsonConvert.SerializeObject(cancelPaymentOrderExReq);
                // Sends the same order id, key and status payload as the cancel operation, but to
                // the status-change service.
                var getLastOrderExRes = InvoiceCloudCommunicator.Instance.SendRequest<GetLastOrderExRes>(cancelPaymentOrderExReq, InvoiceCloudCommunicatorServices.ChangePaymentOrderStatus, RequestLanguage, false);

                if (!getLastOrderExRes.Success)
                {
                    throw new SOLRANEXBusinessException(getLastOrderExRes.Message);
                }

                // Serialized only after the success check, so a rejected reply is not stored in
                // ExternalResponse.
                ExternalResponse = JsonConvert.SerializeObject(getLastOrderExRes);
                responseParameter.Success = true;
                responseParameter.Message = getLastOrderExRes.Message;
                InternalResponse = JsonConvert.SerializeObject(responseParameter);
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);
            }
            catch (Exception ex)
            {
                string customErrorMsg = string.Empty;
                responseParameter.Success = false;

                // Separates validation rejections, which carry the InvalidRequest constant as
                // their message, from all other failures such as a remote business rejection.
                if (ex.Message.Equals(Common.Constants.MwServerConstants.InvalidRequest))
                {
                    customErrorMsg = GetErrorMessage(ErrorMessagesEnum.InvalidRequest);
                }
                else
                {
                    customErrorMsg = GetErrorMessage(ErrorMessagesEnum.GeneralException);
                }

                responseParameter.Message = customErrorMsg;
                InternalResponse = JsonConvert.SerializeObject(responseParameter);

                // LogException needs the communication log id returned here to link the exception
                // to this exchange.
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);

                long loggedExceptionId = LogManager.LogException(ex, currCommunicationLog);
                if (loggedExceptionId > 0)
                {
                    // A positive exception id is prefixed as a ticket: id 7 gives the formatted
                    // ticket, a colon, then the error text.
                    customErrorMsg = string.Format(MwServerConstants.ErrorTicketFormat, loggedExceptionId) + ":" + customErrorMsg;
                    responseParameter.Message = customErrorMsg;

                    if (currCommunicationLog > 0)
                    {
                        // The earlier InternalResponse lacks the ticket, so the updated reply is
                        // encrypted and logged asynchronously against the existing row.
                        string encryptedResponse = RC5DataEncryption.EncryptData(JsonConvert.SerializeObject(responseParameter));
                        LogManager.LogCommunicationMessageAsync(communicationLogId: currCommunicationLog, targetMessage: encryptedResponse);
                    }
                }
            }
        }

        private bool ValidateRequiredFields(T transaction)
        {
            try
            {
                string fldList = string.Empty;
                // OrderId is numeric, so zero counts as absent; the HMAC below is required only
                // while hashing is enabled.
                if (transaction.OrderId == 0)
                {
                    fldList = fldList + "," + MwServerConstants.OrderId;
                }

                if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                {
                    if (string.IsNullOrWhiteSpace(transaction.HMAC))
                    {
                        fldList = fldList + "," + MwServerConstants.SecureHash;
                    }
                }

                if (!string.IsNullOrWhiteSpace(fldList))
                {
                    // Removes the leading comma of the first appended name before formatting the
                    // error.
                    fldList = fldList.Trim(',');
                    throw new SOLRANEXSystemException(string.Format(MwServerConstants.RequestFieldsRequiredError, fldList));
                }

                return true;
            }
            catch (Exception ex)
            {
                // The error is caught locally: it is logged and kept for Execute, and the method
                // returns false instead of throwing.
                validationEx = ex;
                LogManager.LogException(ex);
            }

            return false;
        }

        private bool ValidateRequestSecureHash(T transaction)
        {
            try
            {
                // Only OrderId and TxnDateTime are hashed; OrderKey and Status are not part of the
                // computed data.
                Dictionary<string, string> requestParameters = new Dictionary<string, string>();

                requestParameters.Add(MwServerConstants.OrderId, transaction.OrderId.ToString());
                requestParameters.Add(MwServerConstants.DateTimeLocalTrxn, transaction.TxnDateTime);

                string data = ComposeData(requestParameters);
                string sechash = string.Empty;

                try
                {
                    sechash = SecureHash.GenerateSecureHash(data, MwServerConstants.TerminalSecretKey);
                }
                catch (Exception secHashEx)
                {

                    // The failure is recorded here, then replaced by a SecureHashError that the
                    // outer catch records a second time.
                    ListExceptionDetails.Add(new ExceptionDetails(secHashEx));
                    throw new SOLRANEXSystemException(MwServerConstants.SecureHashError);
                }

                // String inequality is ordinal, so the client must send the hash in exactly the
                // generated letter case.
                if (transaction.HMAC != sechash)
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

        private string ComposeData(Dictionary<string, string> requestParameters)
        {
            if (requestParameters == null)
                return string.Empty;

            string data = string.Empty;
            // Keys are sorted with the culture-aware default comparer, so the composed string does
            // not depend on insertion order.
            requestParameters = requestParameters.OrderBy(pair => pair.Key).ToDictionary(pair => pair.Key, pair => pair.Value);

            foreach (KeyValuePair<string, string> pair in requestParameters)
            {
                // Empty values are skipped, so {a=1, b=""} gives "a=1" rather than "a=1&b=".
                if (pair.Value != null && !string.IsNullOrWhiteSpace(pair.Value))
                {
                    data += string.Format("{0}={1}&", pair.Key, pair.Value);
                }
            }

            // Trims the trailing ampersand; null or empty input yields an empty string.
            return data.Trim('&');
        }
    }
}
