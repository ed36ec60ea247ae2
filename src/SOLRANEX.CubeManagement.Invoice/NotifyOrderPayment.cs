/*
 * Confirms payment of an invoice-cloud order. Validation rejects replayed requests, missing
 * fields, a wrong secure hash, and a terminal not linked to the merchant. Execute then maps the
 * payment method to a source name, sends the invoice service a confirmation carrying a new payment
 * reference, and for the Braronia method also stores a cash transaction. The fields carry state
 * between the hooks: isRequestValid and validationEx hold the validation result, requestId is both
 * the replay key and the logged request time, requestMerchant and requestTerminal feed the stored
 * transaction and the log, and transactionLogId links that transaction to the log. Every exception
 * becomes a FAIL response and is logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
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

namespace SOLRANEX.CubeManagement.Invoice
{
    public class NotifyOrderPayment<T, R> : CubeOperationBase<T, R>
       where T : NotifyOrderPaymentReq, new()
       where R : NotifyOrderPaymentRes, new()
    {
        /// <summary>
        /// Id of the communication log entry once it is saved; the encrypted re-log of a failed
        /// response needs it to be positive.
        /// </summary>
        private long currCommunicationLog = 0;
        /// <summary>
        /// Starts false; it is set only through ValidateRequiredFields and then narrowed by the
        /// replay and hash checks in BeforeExecute.
        /// </summary>
        private bool isRequestValid = false;
        /// <summary>
        /// Exception from the failing validation step, passed to Execute as the inner exception of
        /// InvalidRequest.
        /// </summary>
        private Exception validationEx = null;
        /// <summary>
        /// Source name sent to the invoice service, set by the payment-method switch; it stays null
        /// for methods outside the four handled cases, and Execute rejects that.
        /// </summary>
        private string braroNiaTxnSource = null;
        private Merchant requestMerchant = null;
        private Terminal requestTerminal = null;
        /// <summary>
        /// Replay key built in BeforeExecute from the transaction time and the type name; null if
        /// validation failed before it was built.
        /// </summary>
        private string requestId = null;
        private long ? bankId = null;
        /// <summary>
        /// Set only for Braronia payments, from StoreCashTransaction, and otherwise null;
        /// FillCommunicationLogObj copies it into the log.
        /// </summary>
        private long? transactionLogId;
        /// <summary>
        /// Unlike the order inquiry, RequestDateTime here holds requestId, the same string the
        /// replay check is given, and the log also records the stored transaction's id.
        /// </summary>
        public override CommunicationLog FillCommunicationLogObj(T request)
        {
            CommunicationLog communicationLog = new CommunicationLog();
            communicationLog.RequestDateTime = requestId;
            communicationLog.MerchantRefId = requestMerchant == null ? (int?)null : requestMerchant.MerchantRefId;
            communicationLog.TerminalNodeId = requestTerminal == null ? (int?)null : requestTerminal.NodeId;
            communicationLog.TransactionLogId = transactionLogId;
            return communicationLog;
        }
        /// <summary>
        /// The result is stored rather than thrown, so Execute can build the failure response.
        /// </summary>
        protected override void ValidateRequest(T requestParameter)
        {
            //Validation Section       
            isRequestValid = ValidateRequiredFields(requestParameter);
        }
        
        /// <summary>
        /// Loads the merchant and the terminal by their parsed decimal ids and requires a link row
        /// between them; each missing record raises a business exception with its own message, and
        /// these are not caught in this class.
        /// </summary>
        private void ValidateTerminalWithMerchant(T request)
        {
            decimal terminalId = Convert.ToDecimal(request.CardAcceptorTerminalID);
            decimal merchantId = Convert.ToDecimal(request.CardAcceptorIDcode);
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
                // A blank or null time is written back into the request as an empty string; such
                // requests then get a requestId equal to the type name alone, so they all share
                // one replay key per terminal.
                if (string.IsNullOrWhiteSpace(requestParameter.DateTimeLocalTrxn))
                    requestParameter.DateTimeLocalTrxn = string.Empty;
                // Formatting typeof(...) yields the full generic type name, so the key differs
                // from the keys of other operations that send the same time string.
                requestId = string.Format("{0}{1}", requestParameter.DateTimeLocalTrxn, typeof(NotifyOrderPayment<T, R>));
                //Step: 1.Validate request replay operation, 
                isRequestValid = ValidateRequestReplay(requestParameter.CardAcceptorTerminalID, requestId);
                if (isRequestValid) // step 2: fill internal request
                {
                    base.FillInternalRequest(requestParameter);
                    // Same configuration flag that made SecureHash a required field in
                    // ValidateRequiredFields.
                    if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                    {
                        //Step: 3. Validate secure hash
                        isRequestValid = ValidateRequestSecureHash(requestParameter);
                    }
                }
                // The terminal and merchant check runs only when both the replay and the hash
                // steps passed.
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
                // The InvalidRequest message lets the catch block choose the invalid-request text.
                if (!isRequestValid)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest, validationEx);
                }


                string requestLanguage = requestParameter.RequestLanguage;
                // Only an exact, case-sensitive match with the AR name selects Arabic; any other
                // value falls back to English.
                if (!string.IsNullOrWhiteSpace(requestLanguage) && requestLanguage == CUBELang.AR.ToString())
                {
                    RequestLanguage = CUBELang.AR;
                }
                else
                {
                    RequestLanguage = CUBELang.EN;
                }

                Thread.CurrentThread.CurrentCulture = GetCulture(RequestLanguage);

                // Loads the merchant again, independently of requestMerchant; only invoice-cloud
                // merchants may confirm payments.
                Merchant merchant = MerchantDBHelper.GetMerchantByMerchantId(Convert.ToDecimal(requestParameter.CardAcceptorIDcode), false);
                if (merchant == null)
                {
                    throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidFetchBillerMerchantId); 
                }
                if (!merchant.IsInvoiceCloud)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.MerchantNotInvoice);
                }

                // Each of the four handled methods maps to its own enum name; any other value
                // leaves the source unset.
                switch (requestParameter.PaymentMethod)
                {
                    case InvoicePaymentMethod.Prepaid://Prepaid
                        braroNiaTxnSource = InvoicePaymentMethod.Prepaid.ToString();
                        break;
                    case InvoicePaymentMethod.Braronia://braronia
                        braroNiaTxnSource = InvoicePaymentMethod.Braronia.ToString();
                        break;
                    case InvoicePaymentMethod.PaskyWithqrcode://PaskyWithqrcode
                        braroNiaTxnSource = InvoicePaymentMethod.PaskyWithqrcode.ToString();
                        break;
                    case InvoicePaymentMethod.Clicktopay://Clicktopay
                        braroNiaTxnSource = InvoicePaymentMethod.Clicktopay.ToString();
                        break;
                }
                // An unhandled method is a system exception, so the caller sees the
                // general-failure text with an error ticket.
                if (string.IsNullOrWhiteSpace(braroNiaTxnSource))
                {
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidPaymentMethod);
                }

                // The "N" format gives 32 hex digits without hyphens; the same value is sent to
                // the service and returned to the caller as ReferenceNumber.
                string paymentRefNumber = Guid.NewGuid().ToString("N");
                //Step: X. Send the request internally
                ConfirmPaymentOrderExternalReq orderDetailsExtReq = new ConfirmPaymentOrderExternalReq()
                {                    
                    OrderRefId= requestParameter.OrderId,
                    BraroNiaTxnSource = braroNiaTxnSource,
                    PaymentRefNumber = paymentRefNumber
                };

                // The request and the reply are serialized as soon as each exists, so both can be
                // logged if a later step throws.
                ExternalRequest = JsonConvert.SerializeObject(orderDetailsExtReq);
                ConfirmPaymentOrderExternalRes notifyResponse = InvoiceCloudCommunicator.Instance.SendRequest<ConfirmPaymentOrderExternalRes>(orderDetailsExtReq, InvoiceCloudCommunicatorServices.ConfirmPaymentOrder, RequestLanguage);
                // A null reply is treated as a connection error.
                if (notifyResponse == null)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.ServerConnectionError);
                }
                ExternalResponse = JsonConvert.SerializeObject(notifyResponse);

                // A failure reported by the service is passed on with the service's own message.
                if (!notifyResponse.Success)
                {
                    throw new SOLRANEXBusinessException(notifyResponse.Message);
                }
                // Only Braronia payments record a cash transaction, using a second fresh
                // reference, the request amount as given, and the merchant and terminal loaded in
                // BeforeExecute. This runs after the service accepted the confirmation, so an
                // exception here still produces a failure response.
                if (requestParameter.PaymentMethod == InvoicePaymentMethod.Braronia)
                {
                    string refNumber = Guid.NewGuid().ToString("N");
                    long amountTrxn = requestParameter.AmountTrxn;

                    transactionLogId = StoreCashTransaction(amountTrxn, requestMerchant, requestTerminal, refNumber, orderId: requestParameter.OrderId.ToString(), transactionType: TransactionTypeLookup.BillsPayment);
                }
                
                // InternalResponse is set and transactionLogId is filled before the logs are
                // saved, so the saved entry carries both.
                responseParameter.ReferenceNumber = paymentRefNumber; 
                InternalResponse = JsonConvert.SerializeObject(responseParameter);          
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);
            }
            catch (Exception ex)
            {
// Fail Response Assignments                
                string responseMessage = string.Empty;
                // Every caught exception marks the response as FAIL.
                responseParameter.MWActionCode = Convert.ToString(ActionCodeEnum.FAIL);

                // The message text starts as invalid-request or general failure; a business
                // exception, for example a replay or an unknown merchant, then overrides it with
                // its own message.
                if (ex.Message.Equals(MwServerConstants.InvalidRequest))
                {
                    responseMessage = GetErrorMessage(Common.Constants.ErrorMessagesEnum.InvalidRequest);
                }
                else
                {
                    responseMessage = GetErrorMessage(Common.Constants.ErrorMessagesEnum.GeneralFailure);
                }
                if (ex is SOLRANEXBusinessException)
                {
                    responseMessage = ex.Message;
                }
                responseParameter.MWMessage = responseMessage;

// Fail Response Assignments                      

                InternalResponse = JsonConvert.SerializeObject(responseParameter);
                // The logs are saved first so that the exception can be logged against their id.
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);
                long errorTicket = LogManager.LogException(ex, currCommunicationLog);
                // Only non-business exceptions with a positive ticket get the ticket prefix, and
                // the changed response is then encrypted and attached to the same log entry.
                if (errorTicket > 0 && !(ex is SOLRANEXBusinessException))
                {
                    responseMessage = string.Format(MwServerConstants.ErrorTicketFormat, errorTicket) + ":" + responseMessage;
                    responseParameter.MWMessage = responseMessage;
                    if (currCommunicationLog > 0)
                    {
                        LogManager.LogCommunicationMessageAsync(communicationMessageId: null, destinationMessageXml: RC5DataEncryption.EncryptData(JsonConvert.SerializeObject(responseParameter)), communicationLogId: currCommunicationLog);
                    }
                }
            }
        }

        /// <summary>
        /// Lists every missing field in one error, and requires SecureHash only when the hash check
        /// is enabled; it returns false and keeps the exception instead of throwing.
        /// </summary>
        private bool ValidateRequiredFields(T transaction)
        {
            string fieldName;
            try
            {
                fieldName = string.Empty;
                if (string.IsNullOrWhiteSpace(transaction.CardAcceptorIDcode))
                {
                    fieldName = fieldName + MwServerConstants.Comma + MwServerConstants.CardAcceptorIDcode;
                }
                if (string.IsNullOrWhiteSpace(transaction.CardAcceptorTerminalID))
                {
                    fieldName = fieldName + MwServerConstants.Comma + MwServerConstants.CardAcceptorTerminalID;
                }
                if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                {
                    if (string.IsNullOrWhiteSpace(transaction.SecureHash))
                    {
                        fieldName = fieldName + MwServerConstants.Comma + MwServerConstants.SecureHash;
                    }
                }

                if (!string.IsNullOrWhiteSpace(fieldName))
                {
                    // Trim(',') removes the leading separator left by the first appended name.
                    fieldName = fieldName.Trim(',');
                    throw new SOLRANEXSystemException(string.Format(MwServerConstants.RequestFieldsRequiredError, fieldName));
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
        /// Recomputes the hash over the terminal id, merchant id and transaction time with the
        /// terminal secret key and requires an exact match; a generation error becomes
        /// SecureHashError and a mismatch becomes InvalidRequest, and either makes the method
        /// return false.
        /// </summary>
        private bool ValidateRequestSecureHash(T transaction)
        {
            try
            {

                Dictionary<string, string> requestParameters = new Dictionary<string, string>();
                requestParameters.Add(MwServerConstants.CardAcceptorTerminalID, transaction.CardAcceptorTerminalID);
                requestParameters.Add(MwServerConstants.CardAcceptorIDcode, transaction.CardAcceptorIDcode);
                requestParameters.Add(MwServerConstants.DateTimeLocalTrxn, transaction.DateTimeLocalTrxn);

                String dataToCompose = ComposeData(requestParameters);
                String generatedSecureHash = string.Empty;
                try
                {
                    generatedSecureHash = SecureHash.GenerateSecureHash(dataToCompose, MwServerConstants.TerminalSecretKey);
                }
                catch (Exception ex)
                {
                    ListExceptionDetails.Add(new Framework.Core.ExceptionDetails(ex));
                    throw new SOLRANEXSystemException(MwServerConstants.SecureHashError);
                }
                if (transaction.SecureHash != generatedSecureHash)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
                }
                return true;
            }
            catch (Exception ex)
            {
                validationEx = ex;
                ListExceptionDetails.Add(new Framework.Core.ExceptionDetails(ex));
            }
            return false;
        }

        /// <summary>
        /// Sorts by key and joins non-blank values as key=value pairs separated by '&amp;'; for
        /// example {b:"2", a:"1", c:""} gives "a=1&amp;b=2".
        /// </summary>
        private string ComposeData(Dictionary<string, string> requestParameters)
        {
            if (requestParameters == null)
                return string.Empty;
            string dataString = string.Empty;
            requestParameters = requestParameters.OrderBy(pair => pair.Key).ToDictionary(pair => pair.Key, pair => pair.Value);

            foreach (KeyValuePair<string, string> parameter in requestParameters)
            {
                if (parameter.Value != null && !string.IsNullOrWhiteSpace(parameter.Value))
                    dataString += string.Format("{0}={1}&", parameter.Key, parameter.Value);
            }
            return dataString.Trim('&');
        }
        /// <summary>
        /// An unparsable terminal id leaves TerminalID at 0 and is checked as 0. If a log entry
        /// already exists for this terminal and key, RequestAlreadyExecuted is raised; that error,
        /// and any database error, is stored and makes the method return false.
        /// </summary>
        private Boolean ValidateRequestReplay(string terminalId,string requestDateTime)
        {
            decimal TerminalID; 
            decimal.TryParse(terminalId, out TerminalID);
            try
            {
                bool IsCommunicationLogExist = SOLRANEX.DBHelper.CommunicationLogDBHelper.CheckRequestReplay(TerminalID, requestDateTime);
                if (IsCommunicationLogExist)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.RequestAlreadyExecuted);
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
    }    
}
