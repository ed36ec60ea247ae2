/*
 * Serves an invoice lookup for a merchant terminal by checking the request, asking the invoice
 * cloud service for one page of invoices, and mapping the reply into the response. ValidateRequest
 * checks required fields and BeforeExecute optionally checks the secure hash and the
 * terminal–merchant link. Both set the shared isRequestValid flag, which Execute reads, so Execute
 * relies on those two hooks having run first. The reason for any validation failure is kept in
 * validationEx and passed on as the inner exception. Success and failure both end with a
 * communication log entry, and failures also get an exception log entry tied to it.
 */
using Newtonsoft.Json;
using SOLRANEX.Adapters.Entities;
using SOLRANEX.Adapters.Logging.CommonLog;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.CubeMessages.InvoiceCloudMessages;
using Common.Message.IntegrationMessages.Invoice;
using Framework.Core;
using Framework.Manager;
using SOLRANEX.DBHelper;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.Security;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLRANEX.CubeManagement.Invoice
{
    /// <summary>
    /// Generic operation over request/response types derived from FetchInvoiceReq and
    /// FetchInvoiceRes; its state fields carry results from one hook to the next for a single
    /// request.
    /// </summary>
    public class FetchInvoice<T, R> : CubeOperationBase<T, R>
        where T : FetchInvoiceReq, new()
        where R : FetchInvoiceRes, new()
    {
        /// <summary>
        /// Id filled through the out parameter of SaveCommunicationLogsAndExceptionLogs; the catch
        /// block uses it to link the exception log and the encrypted response to that entry.
        /// </summary>
        private long currCommunicationLog = 0;
        /// <summary>
        /// Starts false and stays false unless ValidateRequiredFields succeeds; BeforeExecute can
        /// set it back to false when the hash does not match.
        /// </summary>
        private bool isRequestValid = false;
        /// <summary>
        /// Holds the exception from whichever validation step failed last, so Execute can wrap it.
        /// </summary>
        private Exception validationEx = null;
        private long? bankId;
        /// <summary>
        /// Set by ValidateTerminalWithMerchant; if validation stopped before that point, the log
        /// object gets a null MerchantRefId.
        /// </summary>
        private Merchant requestMerchant = null;
        private Terminal requestTerminal = null;
        /// <summary>
        /// Builds the log entry from the request time and from the merchant and terminal found
        /// during validation; the null-conditional reads let it run even when they were never
        /// loaded.
        /// </summary>
        public override CommunicationLog FillCommunicationLogObj(T request)
        {
            return new CommunicationLog
            {
                RequestDateTime = request.DateTimeLocalTrxn,
                MerchantRefId = requestMerchant?.MerchantRefId,
                TerminalNodeId = requestTerminal?.NodeId
            };
        }
        protected override void ValidateRequest(T requestParameter)
        {
            // Only the presence of fields is checked here; the hash and database checks wait until
            // BeforeExecute.
            isRequestValid = ValidateRequiredFields(requestParameter);
        }
        /// <summary>
        /// Both ids are converted from strings to decimals for lookup. A merchant, a terminal and a
        /// link between them must all exist, otherwise a business exception is thrown with the
        /// matching message. A non-numeric id makes Convert.ToDecimal throw instead.
        /// </summary>
        private void ValidateTerminalWithMerchant(T request)
        {
            decimal terminalId = Convert.ToDecimal(request.CardAcceptorTerminalID),
                merchantId = Convert.ToDecimal(request.CardAcceptorIDcode);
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
            TerminalMerchant terminalMerchant = TerminalMerchantDBHelper.GetTerminalMerchantByNodeId(requestTerminal.NodeId, requestMerchant.MerchantRefId);
            if (terminalMerchant == null)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotMerchant);
            }
        }
        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            if (isRequestValid)
            {
                // Runs before the hash check, so it runs even for requests whose hash later fails.
                FillInternalRequest(requestParameter);
                if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                {
                    // The hash is checked only when the configuration enables it, which matches
                    // ValidateRequiredFields requiring SecureHash only in that case.
                    isRequestValid = ValidateRequestSecureHash(requestParameter);
                }
                if (isRequestValid)
                {
                    ValidateTerminalWithMerchant(requestParameter);
                }
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            try
            {
                if (!isRequestValid)
                {
                    // The fixed InvalidRequest message is what the catch block matches on to pick
                    // the generic invalid-request text.
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest, validationEx);
                }
                string requestLanguage = requestParameter.RequestLanguage;
                // Only an exact match with the En name selects English; null, blank or any other
                // value falls back to Local, and the thread culture follows that choice.
                if (!string.IsNullOrWhiteSpace(requestLanguage) && requestLanguage == CUBELang.En.ToString())
                {
                    RequestLanguage = CUBELang.En;
                }
                else
                {
                    RequestLanguage = CUBELang.Local;
                }
                System.Threading.Thread.CurrentThread.CurrentCulture = GetCulture(RequestLanguage);
                // The merchant is looked up again here, and it must be enabled for the invoice
                // cloud.
                Merchant requestBiller = MerchantDBHelper.GetMerchantByMerchantId(Convert.ToDecimal(requestParameter.CardAcceptorIDcode),false);
                if (requestBiller == null)
                {
                    throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidFetchBillerMerchantId);
                }
                if (!requestBiller.IsInvoiceCloud)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.MerchantNotInvoice);
                }
                // A non-positive page size becomes 5, which also keeps the page calculation below
                // from dividing by zero.
                if (requestParameter.DisplayLength<=0) 
                    requestParameter.DisplayLength = 5;
               // Converts a row offset into a one-based page number: DisplayStart 10 with
               // DisplayLength 5 gives page 10/5+1 = 3.
               FetchInvoiceExReq requestParameterEx = new FetchInvoiceExReq
                {
                    MerchantId = requestParameter.CardAcceptorIDcode,
                    TerminalId = requestParameter.CardAcceptorTerminalID,
                    ServiceId = requestParameter.ServiceId,
                    CurrentPage = ((requestParameter.DisplayStart)/ requestParameter.DisplayLength) + 1,
                    PageSize = requestParameter.DisplayLength
                };
                if (requestParameter.Fields != null)
                {
                    // Field ids are converted to long, so a non-numeric id throws and ends in the
                    // system-error path.
                    requestParameterEx.Fields = requestParameter.Fields.ConvertAll(f => new FieldExData {Id = Convert.ToInt64(f.Id) , Value = f.Value });
                }

                // The outgoing and incoming payloads are stored as JSON on the operation, to be
                // written with the communication log.
                ExternalRequest = JsonConvert.SerializeObject(requestParameterEx);

                FetchInvoiceExRes invoicesRes = InvoiceCloudCommunicator.Instance.SendRequest<FetchInvoiceExRes>(requestParameterEx, InvoiceCloudCommunicatorServices.FetchInvoice, RequestLanguage, true);
                ExternalResponse = JsonConvert.SerializeObject(invoicesRes);
                // Success is compared with true, so a null Success also counts as failure, and the
                // service's own message becomes the business error text.
                if (invoicesRes.Success!=true)
                {
                    throw new SOLRANEXBusinessException(invoicesRes.Message);
                }
               
                responseParameter.AccountName = invoicesRes.AccountName;
                if (responseParameter.AccountName == null)
                {
                    responseParameter.AccountName = string.Empty;
                }
                if (invoicesRes.Invoices != null && invoicesRes.Invoices.Any())
                {
                    // Amount is given twice: with two decimals, and scaled by 100 with no
                    // decimals, e.g. 12.5 gives "12.50" and "1250". Null strings become empty, and
                    // the due date is formatted as yyyy/MM/dd.
                    responseParameter.Invoices = invoicesRes.Invoices.ConvertAll(i => new InvoiceData
                    {
                        Amount = i.Amount.ToString("0.00"),
                        AmountTrxn = (i.Amount * 100).ToString("0"),
                        Currency = i.Currency ?? string.Empty,
                        InvoiceNo = i.InvoiceNo ?? string.Empty,
                        DueDate = i.DueDate.ToString("yyyy/MM/dd"),
                        AllowPartialPayment = i.AllowPartialPayment.ToString(),
                        DisplayData = i.DisplayData ?? string.Empty,
                        Title = i.Title ?? string.Empty,
                        ValidationMsg = i.ValidationMsg ?? string.Empty
                    });
                    responseParameter.TotalCount = invoicesRes.TotalCount.ToString();
                }
                else
                {
                    // An empty or missing invoice list yields an empty list and a count of "0"
                    // rather than nulls.
                    responseParameter.Invoices = new List<InvoiceData>();
                    responseParameter.TotalCount = 0.ToString();
                }
                InternalResponse = JsonConvert.SerializeObject(responseParameter);
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);
            }
            catch (Exception ex)
            {
                string error = string.Empty;
                // Every failure returns action code "2". The message text depends on the kind of
                // exception: the invalid-request text, the business message as is, or a generic
                // system error.
                responseParameter.MWActionCode = (2).ToString();
                if (ex.Message.Equals(MwServerConstants.InvalidRequest))
                {
                    error = GetErrorMessage(ErrorMessagesEnum.InvalidRequest);
                }
                else if (ex is SOLRANEXBusinessException)
                {
                    error = ex.Message;
                }
                else
                {
                    error = GetErrorMessage(ErrorMessagesEnum.SystemError);
                }
                responseParameter.MWMessage = error;
                InternalResponse = JsonConvert.SerializeObject(responseParameter);
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);
                long exceptionId = LogManager.LogException(ex, currCommunicationLog);
                // Only non-business failures that received a positive exception id get the ticket
                // prefix. When a communication log exists, the updated response is encrypted with
                // RC5 and attached to it.
                if (exceptionId > 0 && !(ex is SOLRANEXBusinessException))
                {
                    error = String.Format(MwServerConstants.ErrorTicketFormat, exceptionId) + ":" + error;
                    responseParameter.MWMessage = error;
                    if (currCommunicationLog > 0)
                    {
                        string responseToCenter = RC5DataEncryption.EncryptData(Newtonsoft.Json.JsonConvert.SerializeObject(responseParameter));
                            LogManager.LogCommunicationMessageAsync(null, responseToCenter, null, null, 0, null, null, null, null, 0, null, currCommunicationLog);
                    }
                }
            }
        }

        /// <summary>
        /// Missing names are collected with leading commas and trimmed at the end, e.g. both ids
        /// missing gives "CardAcceptorIDcode,CardAcceptorTerminalID" in the required-fields
        /// message. Any exception is logged and stored in validationEx, and the method returns
        /// false instead of throwing.
        /// </summary>
        private bool ValidateRequiredFields(T transaction)
        {
            try
            {
                var errorList = "";
                if (string.IsNullOrWhiteSpace(transaction.CardAcceptorIDcode))
                {
                    errorList += "," + MwServerConstants.CardAcceptorIDcode;
                }
                if (string.IsNullOrWhiteSpace(transaction.CardAcceptorTerminalID))
                {
                    errorList += "," + MwServerConstants.CardAcceptorTerminalID;
                }
                if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                {
                    if (string.IsNullOrWhiteSpace(transaction.SecureHash))
                    {
                        errorList += "," + MwServerConstants.SecureHash;
                    }
                }
                if (!string.IsNullOrWhiteSpace(errorList))
                {
                    errorList = errorList.Trim(new char[] { ',' });
                    throw new SOLRANEXSystemException(string.Format(MwServerConstants.RequestFieldsRequiredError, errorList));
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
        /// Hashes the terminal id, merchant id and local transaction time with the key constant and
        /// compares the result with the SecureHash sent in the request. A failure while generating
        /// the hash and a mismatch both end here as false, with the reason stored in validationEx.
        /// </summary>
        private bool ValidateRequestSecureHash(T transaction)
        {
            try
            {
                Dictionary<string, string> requestParameters = new Dictionary<string, string>();
                requestParameters.Add(MwServerConstants.CardAcceptorTerminalID, transaction.CardAcceptorTerminalID);
                requestParameters.Add(MwServerConstants.CardAcceptorIDcode, transaction.CardAcceptorIDcode);
                requestParameters.Add(MwServerConstants.DateTimeLocalTrxn, transaction.DateTimeLocalTrxn);
                string composedData = ComposeData(requestParameters);
                string secureHash = ""; 
                try
                {
                    secureHash = SecureHash.GenerateSecureHash(composedData, MwServerConstants.TerminalSecretKey);
                }
                catch (Exception ex)
                {
                    ListExceptionDetails.Add(new ExceptionDetails(ex));
                    throw new SOLRANEXSystemException(MwServerConstants.SecureHashError);
                }
                if (transaction.SecureHash != secureHash)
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
        /// Sorts the pairs by key and joins the non-blank ones as key=value with '&amp;', trimming
        /// the trailing '&amp;': {B:"2", A:"1", C:" "} gives "A=1&amp;B=2". A null dictionary gives
        /// an empty string.
        /// </summary>
        private string ComposeData(Dictionary<string, string> requestParameters)
        {
            if (requestParameters == null)
                return string.Empty;
            string composedString = string.Empty;
            requestParameters = requestParameters.OrderBy(pair => pair.Key).ToDictionary(pair => pair.Key, pair => pair.Value);
            foreach (KeyValuePair<string, string> item in requestParameters)
            {
                if (item.Value != null && !string.IsNullOrWhiteSpace(item.Value))
                {
                    composedString += string.Format("{0}={1}&", item.Key, item.Value);
                }
            }
            return composedString.Trim(new char[] { '&' });
        }
    }
    /// <summary>
    /// Non-generic class that fixes the generic FetchBillerServices to the FetchBillerServicesReq
    /// and FetchBillerServicesRes types.
    /// </summary>
    public class FetchBillerServices : FetchBillerServices<FetchBillerServicesReq, FetchBillerServicesRes>
    {
        public FetchBillerServices() : base()
        {
        }
    }
}
