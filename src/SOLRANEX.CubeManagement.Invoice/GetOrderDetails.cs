/*
 * Answers an order-details inquiry for an invoice-cloud merchant. The request is checked for
 * required fields, optionally for a secure hash, and for a terminal linked to the named merchant;
 * it is then forwarded to the invoice service, and the service's answer is mapped onto the
 * response. The private fields carry state between the hooks: ValidateRequest sets isRequestValid,
 * BeforeExecute may clear it and fills requestMerchant and requestTerminal, and Execute turns a
 * false flag into a failure. Execute catches every exception, turns it into a FAIL response with a
 * message, and logs it against the communication log entry it saves.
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

namespace SOLRANEX.CubeManagement.Invoice
{
    /// <summary>
    /// Closes the generic operation over the concrete order-details request and response types.
    /// </summary>
    public class GetOrderDetails : GetOrderDetails<GetOrderDetailsReq, GetOrderDetailsRes>
    {
    }
    public class GetOrderDetails<T, R> : CubeOperationBase<T, R>
       where T : GetOrderDetailsReq, new()
       where R : GetOrderDetailsRes, new()
    {
        /// <summary>
        /// Id of the communication log entry written by SaveCommunicationLogsAndExceptionLogs;
        /// while it is not positive, the encrypted re-log of a failed response is skipped.
        /// </summary>
        private long currCommunicationLog = 0;
        /// <summary>
        /// Starts false, so Execute rejects the request unless ValidateRequiredFields, and the hash
        /// check when it is enabled, both returned true.
        /// </summary>
        private bool isRequestValid = false;
        /// <summary>
        /// Exception caught by the failing validation step; Execute passes it as the inner
        /// exception of InvalidRequest so the logged error keeps the real cause.
        /// </summary>
        private Exception validationEx = null;
        /// <summary>
        /// Set by ValidateTerminalWithMerchant and left null when validation stops before or at the
        /// merchant lookup.
        /// </summary>
        private Merchant requestMerchant = null;
        private Terminal requestTerminal = null;
        private long ? bankId = null;

        /// <summary>
        /// Either reference may be null here: the merchant is null if its lookup failed or was
        /// never reached, and the terminal can be null even after the merchant was found, so each
        /// id is written as a nullable int.
        /// </summary>
        public override CommunicationLog FillCommunicationLogObj(T request)
        {
            CommunicationLog communicationLog = new CommunicationLog();
            communicationLog.RequestDateTime = request.DateTimeLocalTrxn;
            
            communicationLog.MerchantRefId = requestMerchant == null ? (int?)null : requestMerchant.MerchantRefId;
            communicationLog.TerminalNodeId = requestTerminal == null ? (int?)null : requestTerminal.NodeId;
            return communicationLog;
        }
        /// <summary>
        /// Parses both ids as decimals, loads the merchant and the terminal, and then requires a
        /// link row between them; each missing record raises a business exception with its own
        /// message. Non-numeric ids make Convert.ToDecimal throw, and none of these exceptions are
        /// caught in this class.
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
        /// <summary>
        /// The result is stored instead of thrown, so the failure is turned into a response in
        /// Execute.
        /// </summary>
        protected override void ValidateRequest(T requestParameter)
        {
            //Validation Section       
            isRequestValid = ValidateRequiredFields(requestParameter);
        }
        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            // The hash is checked only after the required fields passed, so a missing SecureHash
            // never reaches ValidateRequestSecureHash.
            if (isRequestValid)
            {
                //Step: 1. fill internal request
                base.FillInternalRequest(requestParameter);

                if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                {
                    //Step: 2. Validate secure hash
                    isRequestValid = ValidateRequestSecureHash(requestParameter);
                }
            }
            // The database checks run only for requests that passed the earlier steps; the
            // merchant and terminal they load feed the communication log.
            if (isRequestValid)
            {
                ValidateTerminalWithMerchant(requestParameter);
            }
        }
        protected override void Execute(T requestParameter, R responseParameter)
        {
            try
            {
                // Throwing with the InvalidRequest constant as the message is what the catch block
                // matches to pick the invalid-request text.
                if (!isRequestValid){
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest, validationEx);
                }

                string requestLanguage = requestParameter.RequestLanguage;
                // Only an exact, case-sensitive match with the AR name selects Arabic; for example
                // "ar", an empty value or a missing value all fall back to English.
                if(!string.IsNullOrWhiteSpace(requestLanguage) && requestLanguage== CUBELang.AR.ToString()){
                    RequestLanguage = CUBELang.AR;
                }else{
                    RequestLanguage = CUBELang.EN;
                }

                // Applies the culture for the chosen language to this thread, so culture-sensitive
                // formatting later on this thread follows the request language.
                Thread.CurrentThread.CurrentCulture = GetCulture(RequestLanguage);

                // Loads the merchant again, independently of requestMerchant; only merchants
                // flagged as invoice-cloud may query orders.
                Merchant merchant = MerchantDBHelper.GetMerchantByMerchantId(Convert.ToDecimal(requestParameter.CardAcceptorIDcode), false);
                if (merchant == null)
                {
                    throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidFetchBillerMerchantId); 
                }
                if (!merchant.IsInvoiceCloud)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.MerchantNotInvoice);
                }

                //Step: X. Send the request internally
                OrderDetailsInqExternalReq orderDetailsExtReq = new OrderDetailsInqExternalReq()
                {
                OrderId = requestParameter.OrderId,
                MobileNumber = requestParameter.MobileNumber,
                PaymentMethodFromLightBox = null,                    
                    MerchantId = Convert.ToInt64(merchant.MerchantId)
                };

                // The outgoing request and the reply are both serialized as soon as they exist, so
                // they are available for logging even if a later step throws.
                ExternalRequest = JsonConvert.SerializeObject(orderDetailsExtReq);
                OrderDetailsInqExternalRes orderDetailsResponse = InvoiceCloudCommunicator.Instance.SendRequest<OrderDetailsInqExternalRes>(orderDetailsExtReq, InvoiceCloudCommunicatorServices.OrderDetails, RequestLanguage);
                // A null reply is treated as a connection error; as a system exception, it reaches
                // the caller as the general-failure text with an error ticket.
                if (orderDetailsResponse == null)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.ServerConnectionError);
                }
                ExternalResponse = JsonConvert.SerializeObject(orderDetailsResponse);

                // A failure reported by the service is passed to the caller with the service's own
                // message, because business exceptions keep their text.
                if (!orderDetailsResponse.Success)
                {
                    throw new SOLRANEXBusinessException(orderDetailsResponse.Message);
                }

                // Only orders pending generation, pending payment or marked as wrong are returned;
                // any other status is rejected with the localized invalid-status message.
                if (orderDetailsResponse.OrderStatus != OrderStatusEnum.PENDING_GENERATION
                    && orderDetailsResponse.OrderStatus != OrderStatusEnum.PENDING_PAYMENT
                    && orderDetailsResponse.OrderStatus != OrderStatusEnum.WRONG_ORDER)
                {
                    throw new SOLRANEXBusinessException(GetErrorMessage(Common.Constants.ErrorMessagesEnum.InvalidOrderStatus));
                }

                // Converts the amount to hundredths as a whole-number string: 12.5 becomes 1250
                // and then "1250", and the "0" format rounds away any remaining fraction.
                responseParameter.AmountTrxn = (orderDetailsResponse.Amount * 100).ToString("0");
                responseParameter.BillerRefNumber = orderDetailsResponse.BillerRefNumber;
                responseParameter.Currency = orderDetailsResponse.Currency.ToString();
                responseParameter.OrderId = orderDetailsResponse.Id.ToString();
                responseParameter.AccountName = orderDetailsResponse.PayerName;
                // InternalResponse is set before the logs are saved, so at that point it holds the
                // final success response.
                InternalResponse = JsonConvert.SerializeObject(responseParameter);          
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);
            }
            catch (Exception ex)
            {
                // Fail Response Assignments                
                string responseMessage = string.Empty;
                // Every caught exception marks the response as FAIL, whatever its type.
                responseParameter.MWActionCode = Convert.ToString(ActionCodeEnum.FAIL);

                // The message text starts from invalid-request or general failure, depending on
                // whether the exception carries the InvalidRequest constant.
                if (ex.Message.Equals(MwServerConstants.InvalidRequest))
                {
                    responseMessage = GetErrorMessage(Common.Constants.ErrorMessagesEnum.InvalidRequest);
                }
                else
                {
                    responseMessage = GetErrorMessage(Common.Constants.ErrorMessagesEnum.GeneralFailure);
                }
                // Business exceptions override that choice and expose their own message, for
                // example the service's message or an unknown-merchant error.
                if (ex is SOLRANEXBusinessException)
                {
                    responseMessage = ex.Message;
                }
                responseParameter.MWMessage = responseMessage;
                // Fail Response Assignments                

                InternalResponse = JsonConvert.SerializeObject(responseParameter);
                // The logs are saved first so that their id exists, and the exception is then
                // logged against that id.
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);
                long errorTicket = LogManager.LogException(ex, currCommunicationLog);
                // Only non-business exceptions with a positive ticket get the ticket prepended,
                // giving the formatted ticket, a colon, and then the earlier message.
                if (errorTicket > 0 && !(ex is SOLRANEXBusinessException))
                {
                    responseMessage = string.Format(MwServerConstants.ErrorTicketFormat, errorTicket) + ":" + responseMessage;
                    responseParameter.MWMessage = responseMessage;
                    // MWMessage changed after the logs were saved, so the updated response is
                    // encrypted and attached to the same log entry.
                    if (currCommunicationLog > 0)
                    {
                        LogManager.LogCommunicationMessageAsync(communicationMessageId: null, destinationMessageXml: RC5DataEncryption.EncryptData(JsonConvert.SerializeObject(responseParameter)), communicationLogId: currCommunicationLog);
                    }
                }
            }
        }

        /// <summary>
        /// Collects every missing field instead of stopping at the first, so a request with both
        /// ids blank gets one error naming both; SecureHash is required only when the hash check is
        /// enabled in configuration.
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

                // Each name was appended with a leading separator, so the list starts with a
                // comma; Trim(',') removes leading and trailing commas before the list goes into
                // the message.
                if (!string.IsNullOrWhiteSpace(fieldName))
                {
                    fieldName = fieldName.Trim(',');
                    throw new SOLRANEXSystemException(string.Format(MwServerConstants.RequestFieldsRequiredError, fieldName));
                }
                return true;
            }
            catch (Exception ex)
            {
                // The exception is kept for Execute and logged here, and the method returns false
                // instead of throwing.
                validationEx = ex;
                LogManager.LogException(ex);
            }
            return false;
        }

        /// <summary>
        /// Recomputes the hash over the terminal id, merchant id and local transaction time with
        /// the terminal secret key, and compares it with the sent hash by exact, case-sensitive
        /// string equality. Any failure is stored in validationEx and makes the method return
        /// false.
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
                    // Keeps the original generation error in the exception details before
                    // replacing it with the SecureHashError exception.
                    ListExceptionDetails.Add(new Framework.Core.ExceptionDetails(ex));
                    throw new SOLRANEXSystemException(MwServerConstants.SecureHashError);
                }
                // A mismatch raises InvalidRequest, so the caller receives the invalid-request
                // text rather than the general-failure text.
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
        /// Sorts the pairs by key and joins each non-blank value as key=value separated by '&amp;';
        /// for example {b:"2", a:"1", c:" "} gives "a=1&amp;b=2". Sorting makes the string
        /// independent of insertion order, and a pair with a blank value is dropped together with
        /// its key.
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
            // Removes the '&' left after the last pair; a null dictionary, or one where every
            // value is blank, yields an empty string.
            return dataString.Trim('&');
        }
    }    
}
