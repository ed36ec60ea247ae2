/*
 * Searches paid invoice payments for a merchant terminal by sending a paged query to the invoice
 * cloud service and mapping the reply into the response's transaction list. ValidateRequest sets
 * isRequestValid from the required-field check. If that passed, BeforeExecute may check the secure
 * hash, then looks up the merchant and terminal, confirms they are linked and stores them for the
 * communication log. Execute reads the same flag, so ValidateRequest has to run first; an invalid
 * request becomes an InvalidRequest failure inside Execute's try block. On success and on failure
 * the response is serialized and a communication log saved, and failures also log the exception.
 */
using System;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.CubeMessages.InvoiceCloudMessages;
using Common.Message.IntegrationMessages.Invoice;
using Framework.Core;
using Framework.Manager;
using SOLRANEX.HostsCommunicatorEngine;
using Newtonsoft.Json;
using SOLRANEX.DBHelper;
using SOLRANEX.Security;
using System.Threading;
using System.Collections.Generic;
using System.Linq;

namespace SOLRANEX.CubeManagement.Invoice
{
    public class InvoicePaymentsSearch<T, R> : CubeOperationBase<T, R>
        where T : InvoicePaymentsSearchReq, new()
        where R : InvoicePaymentsSearchRes, new()
    {
        /// <summary>
        /// Id of the saved communication log, set through the out parameter of
        /// SaveCommunicationLogsAndExceptionLogs. The catch path attaches the encrypted response to
        /// it only when it is above zero.
        /// </summary>
        private long currCommunicationLog = 0;
        /// <summary>
        /// Set by ValidateRequest and possibly cleared by the secure hash check in BeforeExecute;
        /// Execute refuses to call the service while it is false.
        /// </summary>
        private bool isRequestValid = false;
        /// <summary>
        /// The exception that made validation fail, kept so Execute can attach it as the inner
        /// exception of the InvalidRequest failure.
        /// </summary>
        private Exception validationEx = null;

        /// <summary>
        /// Filled by ValidateTerminalWithMerchant; these stay null when validation stops earlier,
        /// which is why FillCommunicationLogObj reads them with null-conditional access.
        /// </summary>
        private Merchant requestMerchant = null;
        private Terminal requestTerminal = null;
        private long? bankId = null;

        /// <summary>
        /// Builds the log record from the request time and, when available, the looked-up merchant
        /// and terminal; either reference field is null if BeforeExecute did not reach the lookup.
        /// </summary>
        public override CommunicationLog FillCommunicationLogObj(T request)
        {
            CommunicationLog communicationLog = new CommunicationLog()
            {
                RequestDateTime = request.DateTimeLocalTrxn,
                MerchantRefId = requestMerchant?.MerchantRefId,
                TerminalNodeId = requestTerminal?.NodeId,
            };
            return communicationLog;
        }

        /// <summary>
        /// Only records the result of the required-field check; the hash and database checks happen
        /// later in BeforeExecute.
        /// </summary>
        protected override void ValidateRequest(T requestParameter)
        {
            isRequestValid = ValidateRequiredFields(requestParameter);
        }

        /// <summary>
        /// Resolves the merchant and terminal from the request codes and requires a
        /// terminal-merchant link between them, throwing a business exception at the first missing
        /// record. The codes were only checked for blankness, so Convert.ToDecimal throws
        /// FormatException on a non-numeric value.
        /// </summary>
        private void ValidateTerminalWithMerchant(T request)
        {
            decimal terminalId = Convert.ToDecimal(request.CardAcceptorTerminalID);
            decimal merchantId = Convert.ToDecimal(request.CardAcceptorIDcode);

            requestMerchant = MerchantDBHelper.GetMerchantByMerchantId(merchantId);
            if (requestMerchant == null)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.MerchantNotExistsError);
            }

            requestTerminal = TerminalDBHelper.GetTerminalByTerminalId(terminalId);
            if (requestTerminal == null)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotExistsError);
            }

            // The link is looked up by the terminal's node id and the merchant's reference id, not
            // by the raw codes from the request.
            TerminalMerchant terminalMerchant = TerminalMerchantDBHelper
                .GetTerminalMerchantByNodeId(requestTerminal.NodeId, requestMerchant.MerchantRefId);
            if (terminalMerchant == null)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotMerchant);
            }
        }

        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            if (isRequestValid)
            {
                FillInternalRequest(requestParameter);
                // The hash is checked only when the SecureHashEnabled setting is on; a mismatch
                // clears isRequestValid instead of throwing.
                if (SysConfigurationManager
                        .GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                {
                    isRequestValid = ValidateRequestSecureHash(requestParameter);
                }
            }
            // Runs only if the required fields and, when enabled, the hash passed. An exception
            // from this lookup is thrown here, outside Execute's try block, so it does not go
            // through Execute's error mapping.
            if (isRequestValid)
            {
                ValidateTerminalWithMerchant(requestParameter);
            }

        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            try
            {
                // Turning a failed validation into an exception lets the catch block below produce
                // the InvalidData message and log the request like any other failure.
                if (!isRequestValid)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest, validationEx);
                }

                var lang = requestParameter.RequestLanguage;
                // Only the exact value of CUBELang.ar selects Arabic; a null, blank or any other
                // value, including different casing, falls back to English.
                if (!string.IsNullOrWhiteSpace(lang)
                   && lang == CUBELang.ar.ToString())
                {
                    RequestLanguage = CUBELang.ar;
                }
                else // default
                {
                    RequestLanguage = CUBELang.en;
                }
                // The culture set here also affects the ToString calls used when mapping the
                // results below.
                Thread.CurrentThread.CurrentCulture =
                    GetCulture(RequestLanguage);

                // Fails with the biller merchant id error if the merchant code has no record.
                Merchant merchantCrit = MerchantDBHelper.GetMerchantByMerchantId(Convert.ToDecimal(requestParameter.CardAcceptorIDcode));
                if (merchantCrit == null)
                {
                    throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidFetchBillerMerchantId);
                }
                // A zero or negative page size is forced to 1, so the page calculation below never
                // divides by zero.
                if (requestParameter.DisplayLength <= 0)
                {
                    requestParameter.DisplayLength = 1;
                }
                // CurrentPage comes from the row offset: DisplayStart 20 with DisplayLength 10
                // gives 20 / 10 + 1 = 3, and integer division means an offset of 25 also gives
                // page 3. Convert.ToInt64 throws if a code is not a whole number.
                var request = new InvoicePaymentsSearchExReq()
                {
                    MerchantId = Convert.ToInt64(requestParameter.CardAcceptorIDcode),
                    TerminalId = Convert.ToInt64(requestParameter.CardAcceptorTerminalID),
                    AccountName = requestParameter.AccountName,
                    AccountNumber = requestParameter.AccountNumber,
                    DateFrom = requestParameter.DateFrom,
                    DateTo = requestParameter.DateTo,
                    CurrentPage = requestParameter.DisplayStart / requestParameter.DisplayLength + 1,
                    PageSize = requestParameter.DisplayLength
                };
                // ExternalRequest and ExternalResponse keep JSON copies of what was sent to and
                // received from the invoice cloud service.
                ExternalRequest = JsonConvert.SerializeObject(request);

                var response = InvoiceCloudCommunicator.Instance
                    .SendRequest<InvoicePaymentsSearchExRes>(
                    request,
                    InvoiceCloudCommunicatorServices.ExGetPaidInvoice,
                    RequestLanguage);
                ExternalResponse = JsonConvert.SerializeObject(response);

                // A service-side failure is raised as a business exception, so the catch block
                // passes its own message to the caller unchanged.
                if (!response.Success)
                {
                    throw new SOLRANEXBusinessException(response.Message);
                }

                // Each text field that may be null maps to an empty string. PaidDate uses a custom
                // format whose '/' becomes the current culture's date separator, and PaymentMethod
                // is the InvoicePaymentMethod value cast from the raw number. A null or empty list
                // yields an empty Transactions list and a TotalCount of "0".
                if (response.InvoicePaymentsSearchList != null && response.InvoicePaymentsSearchList.Any())
                {
                    ((InvoicePaymentsSearchRes)(object)responseParameter).Transactions =
                        response.InvoicePaymentsSearchList.ConvertAll(i => new InvoicePaymentsSearchModel()
                        {
                            PaidDate = i.PaidDate.ToString("yyyy/MM/dd"),
                            Amount = i.Amount.ToString(),
                            SysRefNum = (i.SystemReferenceNumber != null) ? i.SystemReferenceNumber : string.Empty,
                            NetRefNum = (i.NetworkReferenceNumber != null) ? i.NetworkReferenceNumber : string.Empty,
                            PaymentMethod = ((InvoicePaymentMethod)i.PaymentMethod).ToString(),
                            Currency = i.Currency.ToString(),
                            InvoiceNo = i.InvoiceNumber.ToString(),
                            ExtraInfo = (i.ExtraInformation != null) ? i.ExtraInformation : string.Empty,
                            AccountName = (i.AccountName != null) ? i.AccountName : string.Empty,
                            AccountNumber = (i.AccountNumber != null) ? i.AccountNumber : string.Empty,
                        });
                    ((InvoicePaymentsSearchRes)(object)responseParameter).TotalCount = (response.TotalCount).ToString();
                }
                else
                {
                    ((InvoicePaymentsSearchRes)(object)responseParameter).Transactions = new List<InvoicePaymentsSearchModel>();
                    ((InvoicePaymentsSearchRes)(object)responseParameter).TotalCount = (0).ToString();
                }

                // The response is serialized and the communication log saved only after all its
                // fields are set.
                InternalResponse = JsonConvert.SerializeObject(responseParameter);
                CommunicationLog communicationLog = FillCommunicationLogObj(requestParameter);
                SaveCommunicationLogsAndExceptionLogs(communicationLog, out currCommunicationLog);
            }
            catch (Exception ex)
            {

                // Every failure reports the SystemError action code. The message starts as
                // InvalidData for an InvalidRequest failure or SystemError otherwise, and a
                // business exception replaces either with its own message.
                string errorMessage = string.Empty;
                ((InvoicePaymentsSearchRes)(object)responseParameter).MWActionCode =
                    Convert.ToString((int)ActionCode.SystemError);

                if (ex.Message.Equals(MwServerConstants.InvalidRequest))
                {
                    errorMessage = GetErrorMessage(ErrorMessagesEnum.InvalidData);
                }
                else
                {
                    errorMessage = GetErrorMessage(ErrorMessagesEnum.SystemError);
                }

                if (ex is SOLRANEXBusinessException)
                {
                    errorMessage = ex.Message;
                }
                ((InvoicePaymentsSearchRes)(object)responseParameter).MWMessage = errorMessage;
                // The log is saved before LogException so the exception can be tied to
                // currCommunicationLog.
                InternalResponse = JsonConvert.SerializeObject(responseParameter);
                CommunicationLog communicationLog = FillCommunicationLogObj(requestParameter);
                SaveCommunicationLogsAndExceptionLogs(communicationLog, out currCommunicationLog);
                long errorCode = LogManager.LogException(ex, currCommunicationLog);

                // For a non-business failure with a positive error code, the message is prefixed
                // with that code formatted by ErrorTicketFormat. InternalResponse was serialized
                // before this change, so the updated response is encrypted with RC5DataEncryption
                // and sent again as the response body of the saved log, but only when that log has
                // a positive id.
                if (errorCode > 0 && !(ex is SOLRANEXBusinessException))
                {
                    errorMessage = string.Format(MwServerConstants.ErrorTicketFormat
                        , errorCode) + ":" + errorMessage;

                    ((InvoicePaymentsSearchRes)(object)responseParameter).MWMessage = errorMessage;

                    if (currCommunicationLog > 0)
                    {
                        string responseBody = RC5DataEncryption.EncryptData(JsonConvert.SerializeObject(responseParameter));
                        LogManager.LogCommunicationMessageAsync(null, responseBody, null, null,
                            0, null, null, null, null, 0, null, currCommunicationLog);
                    }
                }
            }
        }

        #region Security
        /// <summary>
        /// Collects the names of the blank required fields, with the secure hash counting only when
        /// the setting is on, and reports them in one exception: with both codes blank, ",A,B" is
        /// trimmed to "A,B" for the message. The exception is caught here, kept in validationEx,
        /// logged, and turned into a false result.
        /// </summary>
        private bool ValidateRequiredFields(T transaction)
        {
            try
            {
                string requestRequired = string.Empty;
                if (string.IsNullOrWhiteSpace(transaction.CardAcceptorIDcode))
                {
                    requestRequired += ("," + MwServerConstants.CardAcceptorIDcode);
                }
                if (string.IsNullOrWhiteSpace(transaction.CardAcceptorTerminalID))
                {
                    requestRequired += ("," + MwServerConstants.CardAcceptorTerminalID);
                }

                if (SysConfigurationManager
                    .GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                {
                    if (string.IsNullOrWhiteSpace(transaction.SecureHash))
                    {
                        requestRequired += ("," + MwServerConstants.SecureHash);
                    }
                }

                if (!string.IsNullOrWhiteSpace(requestRequired))
                {
                    requestRequired = requestRequired.Trim(',');
                    throw new SOLRANEXSystemException(string
                        .Format(MwServerConstants.RequestFieldsRequiredError, requestRequired));
                }
            }
            catch (Exception ex)
            {
                validationEx = ex;
                LogManager.LogException(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Recomputes the hash over the terminal code, merchant code and local transaction time
        /// using the terminal secret key constant, and compares it exactly, case included, with the
        /// SecureHash sent. Any failure, including a mismatch, is stored in validationEx and added
        /// to ListExceptionDetails, and the method returns false instead of throwing.
        /// </summary>
        private bool ValidateRequestSecureHash(T transaction)
        {
            try
            {
                Dictionary<string, string> paramsDict = new Dictionary<string, string>();
                paramsDict.Add(
                     MwServerConstants.CardAcceptorTerminalID,
                    transaction.CardAcceptorTerminalID);
                paramsDict.Add(
                    MwServerConstants.CardAcceptorIDcode,
                    transaction.CardAcceptorIDcode);
                paramsDict.Add(
                   MwServerConstants.DateTimeLocalTrxn,
                   transaction.DateTimeLocalTrxn);

                string concatenatedString = ComposeData(paramsDict);

                string hashValue = string.Empty;
                try
                {
                    hashValue = SecureHash.GenerateSecureHash(concatenatedString
                        , MwServerConstants.TerminalSecretKey);
                }
                catch (Exception ex)
                {
                    // A failure inside hash generation is recorded here and replaced by a
                    // SecureHashError, which the outer catch records again.
                    ListExceptionDetails.Add(new ExceptionDetails(ex));
                    throw new SOLRANEXSystemException(MwServerConstants.SecureHashError);
                }
                if (transaction.SecureHash != hashValue)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
                }
            }
            catch (Exception ex)
            {
                validationEx = ex;
                ListExceptionDetails.Add(new ExceptionDetails(ex));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Joins the non-blank values as key=value pairs separated by '&amp;', ordered by key so
        /// the result does not depend on insertion order; for example {b: "2", a: "1", c: " "}
        /// becomes "a=1&amp;b=2". A null dictionary gives an empty string.
        /// </summary>
        private string ComposeData(Dictionary<string, string> requestParameters)
        {
            //Compose string of request parameters and values for the secure hash.
            if (requestParameters == null)
                return string.Empty;
            string concatenatedString = string.Empty;
            requestParameters = requestParameters.OrderBy(pair => pair.Key).ToDictionary(pair => pair.Key, pair => pair.Value);

            foreach (KeyValuePair<string, string> pair in requestParameters)
            {
                if (pair.Value != null && !String.IsNullOrWhiteSpace(pair.Value))
                {
                    concatenatedString += (String.Format("{0}={1}&", pair.Key, pair.Value));
                }
            }

            // Trim removes the trailing separator left after the last pair.
            return concatenatedString.Trim('&');
        }
        #endregion

    }
}
