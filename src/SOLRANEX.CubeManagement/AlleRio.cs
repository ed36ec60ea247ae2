/*
 * Handles one AlleRio request end to end. It checks required fields, replays, an optional secure
 * hash and the terminal-to-merchant link, then turns the service code into an external request,
 * sends it through AlleRioCommunicator and copies the JSON reply into the response. The
 * isRequestValid flag starts false and only ValidateRequest can first set it true, so
 * ValidateRequest must run before BeforeExecute, whose checks each run only while the flag stays
 * true. Execute refuses to call out when the flag is false. The merchant and terminal found during
 * validation are kept in fields so FillCommunicationLogObj can stamp the log, and any failure
 * becomes a FailureByBank action code with a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Framework.Core;
using SOLRANEX.Utilities;
using Common.Exceptions;
using Common.Constants;
using Common.DbPropertyLayer;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.DBHelper;
using Framework.Manager;
using Common.Message.CubeMessages;
using Common.Message.IntegrationMessages;
using RestSharp;
using Newtonsoft.Json;
using System.Net;
using SOLRANEX.Adapters;
using SOLRANEX.Security;

namespace SOLRANEX.CubeManagement
{
    public class ExecuteAlleRio<T, R> : CubeOperationBase<T, R>
         where T : AlleRioReq, new()
         where R : AlleRioRes, new()
    {
        /// <summary>
        /// Id of the communication log row saved for this request, filled by
        /// SaveCommunicationLogsAndExceptionLogs. It stays 0 until a save has happened, and the
        /// catch in Execute writes the encrypted error response only when it is above 0.
        /// </summary>
        private long currCommunicationLog = 0;
        /// <summary>
        /// Shared gate across the validation steps; each step runs only while this is still true,
        /// and Execute throws InvalidRequest if it ends false.
        /// </summary>
        private bool isRequestValid = false;
        /// <summary>
        /// The exception from whichever validation step failed. Execute passes it as the inner
        /// exception when rejecting the request.
        /// </summary>
        private Exception validationEx = null;
        /// <summary>
        /// Filled by ValidateTerminalWithMerchant and read by FillCommunicationLogObj. It stays
        /// null if validation stopped before the merchant lookup, so the log then gets no
        /// MerchantRefId.
        /// </summary>
        private Merchant merchant = null;
        private Terminal terminal = null;
        /// <summary>
        /// Set from the merchant's BankId only when every terminal and merchant check passes.
        /// </summary>
        private long? bankId = null;

        /// <summary>
        /// Builds the log entry from the request time plus whatever terminal and merchant
        /// validation managed to load; the null-conditional reads keep this working when those
        /// lookups never ran.
        /// </summary>
        public override CommunicationLog FillCommunicationLogObj(T request)
        {
            var mLog = new CommunicationLog
            {
                RequestDateTime = request.DateTimeLocalTrxn,
                TerminalNodeId = terminal?.NodeId,
                MerchantRefId = merchant?.MerchantRefId
            };

            return mLog;
        }
        protected override void ValidateRequest(T requestParameter)
        {
            // Only this step can first set the flag true, so every later check depends on it.
            isRequestValid = ValidateRequiredFields(requestParameter);
        }

        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            if (isRequestValid)
            {
                // Rejects a terminal id and local time pair that already appears in the
                // communication log, which blocks the same request from being executed twice.
                isRequestValid = ValidateRequestReplay(requestParameter.CardAcceptorTerminalID, requestParameter.DateTimeLocalTrxn);
                if (isRequestValid)
                {
                    FillInternalRequest(requestParameter);
                    if (isRequestValid)
                    {
                        // The hash check is skipped when SecureHashEnabled is off;
                        // ValidateRequiredFields reads the same setting to decide whether
                        // SecureHash is mandatory.
                        if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                        {
                            isRequestValid = ValidateRequestSecureHash(requestParameter);
                        }
                        if (isRequestValid)
                        {
                            // Runs last and fills the merchant, terminal and bankId fields that
                            // the log entry uses.
                            isRequestValid = ValidateTerminalWithMerchant(requestParameter,out bankId);
                        }
                    }
                }
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            try
            {
                if (!isRequestValid)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest, validationEx);
                }

                string action = string.Empty;
                AlleRioRequestBase externalReq = null;
                // Each service code selects both the AlleRio action and the shape of the outgoing
                // body. An unknown code throws before anything is sent and ends in the catch below
                // as a FailureRequestMessage.
                switch (requestParameter.ServiceCode)
                {
                    case "00":
                        action = AlleRioActions.InquireLatest;
                        externalReq = ComposeInquireLatestExternalReq(requestParameter);
                        break;
                    case "01":
                        action = AlleRioActions.TransactionInquiry;
                        externalReq = ComposeTransactionInquiryExternalReq(requestParameter);
                        break;
                    case "02":
                        action = AlleRioActions.LatestOrderInquiry;
                        externalReq = ComposeLatestOrderInquiryExternalReq(requestParameter);
                        break;
                    case "03":
                        action = AlleRioActions.OrderInquiry;
                        externalReq = ComposeOrderInquiryExternalReq(requestParameter);
                        break;
                    case "04":
                        action = AlleRioActions.RequestToPay;
                        externalReq = ComposeRequestToPayExternalReq(requestParameter);
                        break;
                    default:
                        throw new SOLRANEXSystemException(AlleRioConstants.InvalidServiceCode);

                }
                // ExternalRequest and ExternalResponse hold JSON copies of what was sent and
                // received, so they can be stored with the communication log.
                ExternalRequest = JsonConvert.SerializeObject(externalReq);
                IRestResponse allerioRes = AlleRioCommunicator.Instance.SendRequest(externalReq, action);
                ExternalResponse = JsonConvert.SerializeObject(allerioRes);
                // ErrorException is set when the call itself failed rather than when the service
                // answered with an error status. In that case it is rethrown so the catch builds
                // the failure response.
                if (allerioRes.ErrorException == null)
                {
                    AlleRioResponseBase internalRes = null;
                    // The reply body is parsed with the same service code as the request, so each
                    // code's response type matches its request type.
                    switch (requestParameter.ServiceCode)
                    {
                        case "00":
                             internalRes = ComposeInquireLatestInternalRes(allerioRes.Content, responseParameter);
                            break;
                        case "01":
                             internalRes = ComposeTransactionInquiryInternalRes(allerioRes.Content, responseParameter);
                            break;
                        case "02":
                             internalRes = ComposeLatestOrderInquiryInternalRes(allerioRes.Content, responseParameter);
                            break;
                        case "03":
                             internalRes = ComposeOrderInquiryInternalRes(allerioRes.Content, responseParameter);
                            break;
                        case "04":
                             internalRes = ComposeRequestToPayInternalRes(allerioRes.Content, responseParameter);
                            break;
                    }
                    // Any answered status other than 200 or 201 is reported as "404". For example,
                    // a 500 reply still has its body copied in but gets StatusCode "404".
                    if (allerioRes.StatusCode == HttpStatusCode.OK || allerioRes.StatusCode == HttpStatusCode.Created)
                    {
                        responseParameter.StatusCode = 200.ToString();
                    }
                    else
                    {
                        responseParameter.StatusCode = 404.ToString();
                    }

                }
                else
                {
                    throw allerioRes.ErrorException;
                }

                InternalResponse = JsonConvert.SerializeObject(responseParameter);
                // The log is saved only after the response is complete, so InternalResponse holds
                // the final JSON.
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);
            }
            catch (Exception ex)
            {
                string errMsg = string.Empty;
                // Every exception in this method, including validation failures and transport
                // errors, is reported as FailureByBank.
                responseParameter.MWActionCode = Convert.ToString(((int)ActionCodeEnum.FailureByBank));
                // A failed validation is rejected at the top with the InvalidRequest constant as
                // its message, and that case gets the invalid-request text. Everything else gets
                // the generic failure text.
                if (ex.Message.Equals(MwServerConstants.InvalidRequest))
                {
                    errMsg = GetErrorMessage(ErrorMessagesEnum.InvalidRequest);
                }
                else
                {
                    errMsg = GetErrorMessage(ErrorMessagesEnum.FailureRequestMessage);
                }
                responseParameter.MWMessage = errMsg;
                InternalResponse = JsonConvert.SerializeObject(responseParameter);
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);

                // The exception is tied to the log row just saved, or to 0 if that save gave no
                // id.
                long exceptionId = LogManager.LogException(ex, currCommunicationLog);

                if (exceptionId > 0)
                {
                    // Puts the ticket in front of the message. For example, exception id 57 gives
                    // the ErrorTicketFormat text for 57, then ":", then the original message.
                    errMsg = string.Format(MwServerConstants.ErrorTicketFormat, exceptionId) + ":" + errMsg;
                    responseParameter.MWMessage = errMsg;
                    if (currCommunicationLog > 0)
                    {
                        // The final response, now carrying the ticket, is encrypted and attached
                        // to the same log row as a sub-communication with master id 0.
                        var encryptedData = RC5DataEncryption.EncryptData(JsonConvert.SerializeObject(responseParameter));
                        long masterCommunicationId = 0;
                        long subCommunicationId = currCommunicationLog;
                        LogManager.LogCommunicationMessageAsync(null, encryptedData, null,
                                    null, masterCommunicationId, null, null, null, null, 0, null, subCommunicationId);
                    }
                }
            }
        }

        #region Requests
        /// <summary>
        /// Reference-number lookup for service code "01"; ValidateRequiredFields has already
        /// ensured ReferenceNumber is present for this code.
        /// </summary>
        private AlleRioRequestBase ComposeTransactionInquiryExternalReq(T requestParameter)
        {
            var external = new TransactionInquiryReq();
            external.reference_number = requestParameter.ReferenceNumber;

            return external;
        }

        /// <summary>
        /// Service code "00" needs only the merchant, taken from CardAcceptorIDcode.
        /// </summary>
        private AlleRioRequestBase ComposeInquireLatestExternalReq(T requestParameter)
        {
            var external = new InquireLatestReq();

            external.merchant_id = requestParameter.CardAcceptorIDcode;

            return external;
        }

        /// <summary>
        /// Service code "03" looks up by OrderId, which ValidateRequiredFields requires for this
        /// code.
        /// </summary>
        private AlleRioRequestBase ComposeOrderInquiryExternalReq(T requestParameter)
        {
            var external = new OrderInquiryReq();

            external.order_id = requestParameter.OrderId;

            return external;
        }

        /// <summary>
        /// Service code "02" needs only the merchant, taken from CardAcceptorIDcode.
        /// </summary>
        private AlleRioRequestBase ComposeLatestOrderInquiryExternalReq(T requestParameter)
        {
            var external = new LatestOrderInquiryReq();

            external.merchant_id = requestParameter.CardAcceptorIDcode;

            return external;
        }
        /// <summary>
        /// Service code "04" builds a payment request. The amount is converted to a whole number of
        /// cents, and the mobile number is sent as the wallet notification target.
        /// </summary>
        private AlleRioRequestBase ComposeRequestToPayExternalReq(T requestParameter)
        {
            var external = new RequestToPayReq();

            // Convert.ToInt64 throws on a value it cannot convert, which ends the request in the
            // catch of Execute.
            external.amount_cents = Convert.ToInt64( requestParameter.AmountTrxn);
            external.currency = requestParameter.CurrencyCodeTrxn;
            external.merchant_id = requestParameter.CardAcceptorIDcode;
            external.merchant_order_id = requestParameter.OrderId;
            external.wallet_notification = requestParameter.MobileNo;

            return external;
        }
        #endregion
        #region Responses
        /// <summary>
        /// Copies the "00" reply into the flat response, turning numeric and boolean fields into
        /// strings. If the body deserializes to null, the response fields are left untouched.
        /// </summary>
        private AlleRioResponseBase ComposeInquireLatestInternalRes(string externalContent, R responseParameter)
        {
            var external = new InquireLatestRes();
            external = JsonConvert.DeserializeObject<InquireLatestRes>(externalContent);
            if (external != null)
            {
                responseParameter.id = Convert.ToString(external.id);
                responseParameter.amount_cents = Convert.ToString(external.amount_cents);
                responseParameter.success = Convert.ToString(external.success);
                responseParameter.created_at = external.created_at;
                responseParameter.currency = external.currency;
                responseParameter.is_void = Convert.ToString(external.is_void);
                responseParameter.is_refund = Convert.ToString(external.is_refund);
                responseParameter.refunded_amount_cents = Convert.ToString(external.refunded_amount_cents);
                responseParameter.order_id = Convert.ToString(external.order_id);
                responseParameter.profile_id = Convert.ToString(external.profile_id);
                responseParameter.ReferenceNumber = external.reference_number;
                responseParameter.wallet_notification = external.wallet_notification;
                responseParameter.approval_code = external.approval_code;
                responseParameter.message = external.message;
             }

            return external;
        }

        /// <summary>
        /// Same field mapping as the "00" reply, applied to the reply for service code "01".
        /// </summary>
        private AlleRioResponseBase ComposeTransactionInquiryInternalRes(string externalContent, R responseParameter)
        {
            var external = new TransactionInquiryRes();
            external = JsonConvert.DeserializeObject<TransactionInquiryRes>(externalContent);
            if (external != null)
            {
                responseParameter.id = Convert.ToString(external.id);
                responseParameter.amount_cents = Convert.ToString(external.amount_cents);
                responseParameter.success = Convert.ToString(external.success);
                responseParameter.created_at = external.created_at;
                responseParameter.currency = external.currency;
                responseParameter.is_void = Convert.ToString(external.is_void);
                responseParameter.is_refund = Convert.ToString(external.is_refund);
                responseParameter.refunded_amount_cents = Convert.ToString(external.refunded_amount_cents);
                responseParameter.order_id = Convert.ToString(external.order_id);
                responseParameter.profile_id = Convert.ToString(external.profile_id);
                responseParameter.ReferenceNumber = external.reference_number;
                responseParameter.wallet_notification = external.wallet_notification;
                responseParameter.approval_code = external.approval_code;
                responseParameter.message = external.message;
            }

            return external;
        }

        /// <summary>
        /// Order replies carry merchant_order_id and paid_amount_cents instead of the transaction
        /// flags such as success, is_void and is_refund.
        /// </summary>
        private AlleRioResponseBase ComposeOrderInquiryInternalRes(string externalContent, R responseParameter)
        {
            var external = new OrderInquiryRes();
            external = JsonConvert.DeserializeObject<OrderInquiryRes>(externalContent);
            if (external != null)
            {
                responseParameter.id = Convert.ToString(external.id);
                responseParameter.amount_cents = Convert.ToString(external.amount_cents);
                responseParameter.created_at = external.created_at;
                responseParameter.currency = external.currency;
                responseParameter.wallet_notification = external.wallet_notification;
                responseParameter.merchant_order_id = external.merchant_order_id;
                responseParameter.paid_amount_cents = Convert.ToString(external.paid_amount_cents);
                responseParameter.message = external.message;
            }

            return external;
        }

        /// <summary>
        /// Same order field mapping as the "03" reply, applied to the reply for service code "02".
        /// </summary>
        private AlleRioResponseBase ComposeLatestOrderInquiryInternalRes(string externalContent, R responseParameter)
        {
            var external = new LatestOrderInquiryRes();
            external = JsonConvert.DeserializeObject<LatestOrderInquiryRes>(externalContent);
            if (external != null)
            {
                responseParameter.id = Convert.ToString(external.id);
                responseParameter.amount_cents = Convert.ToString(external.amount_cents);
                responseParameter.created_at = external.created_at;
                responseParameter.currency = external.currency;
                responseParameter.wallet_notification = external.wallet_notification;
                responseParameter.merchant_order_id = external.merchant_order_id;
                responseParameter.paid_amount_cents = Convert.ToString(external.paid_amount_cents);
                responseParameter.message = external.message;
            }

            return external;
        }
        /// <summary>
        /// Payment replies are mapped with the same order fields, so the caller reads them the same
        /// way as order inquiries.
        /// </summary>
        private AlleRioResponseBase ComposeRequestToPayInternalRes(string externalContent, R responseParameter)
        {
            var external = new RequestToPayRes();
            external = JsonConvert.DeserializeObject<RequestToPayRes>(externalContent);
            if (external != null)
            {
                responseParameter.id = Convert.ToString(external.id);
                responseParameter.amount_cents = Convert.ToString(external.amount_cents);
                responseParameter.created_at = external.created_at;
                responseParameter.currency = external.currency;
                responseParameter.wallet_notification = external.wallet_notification;
                responseParameter.merchant_order_id = external.merchant_order_id;
                responseParameter.paid_amount_cents = Convert.ToString(external.paid_amount_cents);
                responseParameter.message = external.message;
            }

            return external;
        }
        #endregion

        /// <summary>
        /// Returns false instead of throwing so BeforeExecute can stop quietly. The exception is
        /// kept in validationEx and logged with no communication log id.
        /// </summary>
        private bool ValidateRequestReplay(string terminalId, string requestDateTime)
        {
            try
            {
                decimal termId;
                // A terminal id that is not numeric leaves termId at 0, and the replay check then
                // runs with 0.
                decimal.TryParse(terminalId, out termId);
                bool isReplayed = CommunicationLogDBHelper.CheckRequestReplay(termId, requestDateTime);
                if (isReplayed)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.RequestAlreadyExecuted);
                }
                return true;
            }
            catch (Exception ex)
            {
                validationEx = ex;
                long exceptionId = LogManager.LogException(ex, 0);
                return false;
            }
        }

        /// <summary>
        /// Gathers every missing field before failing, so one error names them all. For example, if
        /// the ServiceCode and SecureHash fields are both blank, the list becomes
        /// ",ServiceCode,SecureHash" and the Trim(',') below removes the leading comma.
        /// </summary>
        private bool ValidateRequiredFields(AlleRioReq transaction)
        {
            try
            {
                string invalidFields = string.Empty;
                if (string.IsNullOrWhiteSpace(transaction.CardAcceptorIDcode))
                {
                    invalidFields = invalidFields + "," + MwServerConstants.CardAcceptorIDcode;
                }
                if (string.IsNullOrWhiteSpace(transaction.CardAcceptorTerminalID))
                {
                    invalidFields = invalidFields + "," + MwServerConstants.CardAcceptorTerminalID;
                }
                if (string.IsNullOrWhiteSpace(transaction.DateTimeLocalTrxn))
                {
                    invalidFields = invalidFields + "," + MwServerConstants.DateTimeLocalTrxn;
                }
                if (string.IsNullOrWhiteSpace(transaction.ServiceCode))
                {
                    invalidFields = invalidFields + "," + MwServerConstants.ServiceCode;
                }
                else if (transaction.ServiceCode == "01" && string.IsNullOrWhiteSpace(transaction.ReferenceNumber))
                {
                    invalidFields = invalidFields + "," + MwServerConstants.ReferenceNumber;
                }
                else if (transaction.ServiceCode == "03" && string.IsNullOrWhiteSpace(transaction.OrderId))
                {
                    invalidFields = invalidFields + "," + MwServerConstants.OrderId;
                }

                if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                {
                    if (string.IsNullOrWhiteSpace(transaction.SecureHash))
                    {
                        invalidFields = invalidFields + "," + MwServerConstants.SecureHash;
                    }
                }

                if (!string.IsNullOrWhiteSpace(invalidFields))
                {
                    invalidFields = invalidFields.Trim(',');
                    throw new SOLRANEXSystemException(string.Format(MwServerConstants.RequestFieldsRequiredError, invalidFields));
                }
                return true;
            }
            catch (Exception ex)
            {
                validationEx = ex;
                long exceptionId = LogManager.LogException(ex, 0);
                return false;
            }
        }

        /// <summary>
        /// Hashes the terminal id, merchant id and local time with the terminal secret key and
        /// compares the result with the hash sent in the request. An exact string match is
        /// required.
        /// </summary>
        private bool ValidateRequestSecureHash(AlleRioReq transaction)
        {
            try
            {
                Dictionary<string, string> dataComponents = new Dictionary<string, string>();
               
                dataComponents.Add(MwServerConstants.CardAcceptorTerminalID, transaction.CardAcceptorTerminalID);
                dataComponents.Add(MwServerConstants.CardAcceptorIDcode, transaction.CardAcceptorIDcode);
                dataComponents.Add(MwServerConstants.DateTimeLocalTrxn, transaction.DateTimeLocalTrxn);

                var composedData = ComposeData(dataComponents);

                string retSecureHash = string.Empty;

                try
                {
                    retSecureHash = SecureHash.GenerateSecureHash(composedData, MwServerConstants.TerminalSecretKey);
                }
                catch (Exception exp)
                {
                    // The hashing error is recorded before being replaced, so its details are not
                    // lost behind the generic SecureHashError.
                    ListExceptionDetails.Add(new ExceptionDetails(exp, null));
                    throw new SOLRANEXSystemException(MwServerConstants.SecureHashError);
                }

                if (transaction.SecureHash != retSecureHash)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
                }
                return true;
            }
            catch (Exception ex)
            {
                validationEx = ex;
                ListExceptionDetails.Add(new ExceptionDetails(ex, null));
                return false;
            }
        }

        /// <summary>
        /// Builds the text to hash by ordering the pairs by key and joining the non-blank ones as
        /// key=value separated by "&amp;". For example, {B:"2", A:"1", C:""} gives "A=1&amp;B=2". A
        /// null dictionary gives an empty string.
        /// </summary>
        private string ComposeData(Dictionary<string, string> requestParameters)
        {
            if (requestParameters == null)
            {
                return string.Empty;
            }

            string retData = string.Empty;
            requestParameters = requestParameters.OrderBy(pair => pair.Key).ToDictionary(pair => pair.Key, pair => pair.Value);
            foreach (var item in requestParameters)
            {
                if (item.Value != null && !string.IsNullOrWhiteSpace(item.Value))
                {
                    retData += string.Format("{0}={1}&", item.Key, item.Value);
                }
            }
            // Removes the trailing "&" left by the last appended pair.
            return retData.Trim('&');
        }

        /// <summary>
        /// Checks in order that the merchant exists, the terminal exists, the terminal is linked to
        /// the merchant, the merchant has a bank and AlleRio is enabled for it. The first failure
        /// stops the checks and returns false.
        /// </summary>
        private bool ValidateTerminalWithMerchant(AlleRioReq transaction, out long? bankId)
        {
            bankId = null;
            try
            {
                // Convert.ToDecimal throws on text that is not numeric; the catch turns that into
                // a false result with the error kept in validationEx.
                decimal termId = Convert.ToDecimal(transaction.CardAcceptorTerminalID);
                decimal merchantId = Convert.ToDecimal(transaction.CardAcceptorIDcode);

                // The merchant and terminal fields are set as soon as they are loaded, so the log
                // entry can carry them even if a later check fails.
                merchant = MerchantDBHelper.GetMerchantByMerchantId(merchantId, false);
                if (merchant == null)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.MerchantNotExistsError);
                }

                terminal = TerminalDBHelper.GetTerminalByTerminalId(termId);
                if (terminal == null)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotExistsError);
                }

                var terminalMerchant = TerminalMerchantDBHelper.GetTerminalMerchantByNodeId(terminal.NodeId, merchant.MerchantRefId);
                if (terminalMerchant == null)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotMerchant);
                }
                if (!merchant.BankId.HasValue)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.InvalidMerchantBank);
                }
                if (!merchant.IsAlleRioEnabled)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.MerchantNotPM);
                }
                
                bankId = merchant.BankId;

                return true;
            }
            catch (Exception ex)
            {
                validationEx = ex;
                ListExceptionDetails.Add(new ExceptionDetails(ex, null));
                return false;
            }
        }
    }
}
