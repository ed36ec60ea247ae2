/*
 * Answers an order status inquiry. The request fields are checked, and when secure hashing is on,
 * an HMAC over terminal id, merchant id, local transaction time and order id must match. The
 * terminal and merchant must also exist and be linked. Execute then builds a signed external
 * inquiry from the order id and the server's current time, sends it to the invoice cloud service,
 * and copies the status fields into the response. The three overrides share their outcome through
 * isRequestValid and validationEx. The merchant and terminal found in BeforeExecute feed the
 * communication log, and any failure in Execute returns a localized error, sometimes prefixed with
 * an error ticket.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.CubeMessages.InvoiceCloudMessages;
using Common.Message.IntegrationMessages;
using Common.Message.IntegrationMessages.BillPayment;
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
using System.Threading;

namespace SOLRANEX.CubeManagement.Invoice
{
    /// <summary>
    /// This operation handles invoice cloud order inquery requests status.
    /// </summary>
    public class OrderStatusInqService : OrderStatusInqService<OrderStatusInqReq, OrderStatusInqRes>
    { }

    public class OrderStatusInqService<T, R> : CubeOperationBase<T, R>
        where T : OrderStatusInqReq, new()
        where R : OrderStatusInqRes, new()
    {
        #region Private properties
        /// <summary>
        /// Log id returned by SaveCommunicationLogsAndExceptionLogs; the error path attaches the
        /// ticketed response to it only when it is above 0.
        /// </summary>
        private long currCommunicationLog = 0;
        /// <summary>
        /// Set by ValidateRequest, possibly cleared by the hash check in BeforeExecute, and read by
        /// BeforeExecute and Execute.
        /// </summary>
        private bool isRequestValid = false;
        /// <summary>
        /// Validation error passed by Execute as the inner exception of its InvalidRequest error.
        /// </summary>
        private Exception validationEx = null;
        private long? bankId = null;
        /// <summary>
        /// Filled by ValidateTerminalWithMerchant; stays null if validation stopped before the
        /// lookup, and FillCommunicationLogObj then leaves MerchantRefId empty.
        /// </summary>
        private Merchant requestMerchant = null;
        /// <summary>
        /// Filled after the merchant lookup, so it stays null when the merchant is missing or the
        /// terminal lookup fails.
        /// </summary>
        private Terminal requestTerminal = null;
        #endregion

        #region Overrides
        public override CommunicationLog FillCommunicationLogObj(T request)
        {

            // Both lookups may still be null when this runs from an error path, so the
            // null-conditionals leave those log fields null.
            CommunicationLog commLogObj = new CommunicationLog()
            {
                RequestDateTime = request.DateTimeLocalTrxn,
                MerchantRefId = requestMerchant?.MerchantRefId,
                TerminalNodeId = requestTerminal?.NodeId
            };

            return commLogObj;
        }

        /// <summary>
        /// Validates the input parameters
        /// </summary>
        protected override void ValidateRequest(T requestParameter)
        {
            // ValidateRequiredFields catches its own errors, so this only stores true or false.
            isRequestValid = ValidateRequiredFields(requestParameter);
        }

        private void ValidateTerminalWithMerchant(T request)
        {
            // Non-numeric ids make these conversions throw a FormatException, which also leaves
            // this method through BeforeExecute.
            decimal terminalId = Convert.ToDecimal(request.CardAcceptorTerminalID);
            decimal merchantId = Convert.ToDecimal(request.CardAcceptorIDcode);

            // Checks run in a fixed order: merchant, then terminal, then their link. The first
            // failure decides which business error is thrown.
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

            // The link is found by the terminal's node id and the merchant's reference id, not by
            // the raw ids from the request.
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
                FillInternalRequest(requestParameter);

                // Hash checking runs only when configured and only for a request that passed the
                // field checks; its result overwrites the flag.
                if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                {
                    isRequestValid = ValidateRequestSecureHash(requestParameter);
                }
            }

            //Validate terminal with merchant
            if (isRequestValid)
            {
                // This call is outside Execute's try block, so a missing merchant, terminal or
                // link leaves BeforeExecute as an exception instead of becoming a response message
                // here.
                ValidateTerminalWithMerchant(requestParameter);
            }
        }

        /// <summary>
        /// Executes main business logic for operation.
        /// </summary>
        protected override void Execute(T requestParameter, R responseParameter)
        {
            try
            {
                // The InvalidRequest text thrown here is what the catch below maps to the
                // wrong-parameter message.
                if (!isRequestValid)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest, validationEx);
                }

                // Only the exact ESP enum name selects Spanish; any other value, including null,
                // selects English.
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
                // Sets the thread culture before the external call so the reply is handled in the
                // chosen language.
                Thread.CurrentThread.CurrentCulture = GetCulture(RequestLanguage);

                // Prepare external request
                OrderStatusInqExReq extInqReq = new OrderStatusInqExReq
                {
                    OrderId = Convert.ToInt64(requestParameter.OrderId),
                    TxnDateTime = DateTime.Now.ToString("yyMMddHHmmss")
                };
                // The hmac is computed from the order id and timestamp set just above, and it is
                // set before serializing so the logged ExternalRequest includes it.
                extInqReq.hmac = InvoiceCloudCommunicator.Instance.GetOrderStatusHmac(extInqReq);
                ExternalRequest = JsonConvert.SerializeObject(extInqReq);

                // Send request to invoice cloud service
                OrderStatusInqExRes extInqRes = InvoiceCloudCommunicator.Instance.SendRequest<OrderStatusInqExRes>(extInqReq, InvoiceCloudCommunicatorServices.OrderStatusInquiry, RequestLanguage);
                // A failed reply becomes a business exception, but the catch below replaces its
                // text with the generic unknown-error message.
                if (!extInqRes.Success)
                {
                    throw new SOLRANEXBusinessException(extInqRes.Message);
                }
                // The external reply is serialized only after the Success check, so it is not
                // recorded by this method when the service reports failure.
                ExternalResponse = JsonConvert.SerializeObject(extInqRes);

                // Prepare output masseges
                responseParameter.OrderStatus = extInqRes.OrderStatus;
                // OrderStatusCode is converted to text because the response carries every field as
                // a string.
                responseParameter.OrderStatusCode = extInqRes.OrderStatusCode.ToString();
                responseParameter.TransactionRefNo = extInqRes.TransactionRefNo;
                responseParameter.BraroNiaTxnSource = extInqRes.BraroNiaTxnSource;
                responseParameter.Success = true.ToString();

                // The internal response is taken after all fields are filled, so the saved log
                // matches what is returned.
                InternalResponse = JsonConvert.SerializeObject(responseParameter);

                // Save Logs
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);
            }
            catch (Exception ex)
            {
                // A single catch handles validation, business and system errors alike.
                responseParameter.Success = false.ToString();

                string errorMessage;
                // Only the InvalidRequest text gets the wrong-parameter message; every other
                // failure, including the service's own message, gets the generic unknown-error
                // message.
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
                    // The ticket prefix comes after InternalResponse was saved, so the updated
                    // response is encrypted and logged below against the saved log id.
                    errorMessage = string.Format(MwServerConstants.ErrorTicketFormat, errorCode) + ":" + errorMessage;
                    responseParameter.Message = errorMessage;

                    // Skips the extra log entry when no communication log id was returned.
                    if (currCommunicationLog > 0)
                    {
                        string encResponseMsg = RC5DataEncryption.EncryptData(JsonConvert.SerializeObject(responseParameter));
                        LogManager.LogCommunicationMessageAsync(null, encResponseMsg, null, null, responseMessageId: 0, null, null, null, null, 0, null, currCommunicationLogId: currCommunicationLog, null);
                    }
                }
            }
        }
        #endregion

        #region Private functions
        /// <summary>
        /// Validate required fields
        /// </summary>
        private bool ValidateRequiredFields(T requestParameter)
        {
            try
            {
                string missingParams = string.Empty;

                // Each missing field adds its name with a leading comma, so one error names every
                // missing field.
                if (string.IsNullOrWhiteSpace(requestParameter.CardAcceptorIDcode))
                {
                    missingParams += "," + MwServerConstants.CardAcceptorIDcode;
                }

                if (string.IsNullOrWhiteSpace(requestParameter.CardAcceptorTerminalID))
                {
                    missingParams += "," + MwServerConstants.CardAcceptorTerminalID;
                }

                if (string.IsNullOrWhiteSpace(requestParameter.DateTimeLocalTrxn))
                {
                    missingParams += "," + MwServerConstants.DateTimeLocalTrxn;
                }

                if (string.IsNullOrWhiteSpace(requestParameter.OrderId))
                {
                    missingParams += "," + MwServerConstants.OrderId;
                }

                // SecureHash is required only when secure hashing is enabled, matching the
                // condition in BeforeExecute.
                if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                {
                    if (string.IsNullOrWhiteSpace(requestParameter.SecureHash))
                    {
                        missingParams += "," + MwServerConstants.SecureHash;
                    }
                }

                if (!string.IsNullOrWhiteSpace(missingParams))
                {
                    // Trims the leading comma, so ",A,B" becomes "A,B" in the error message.
                    missingParams = missingParams.Trim(new char[] { ',' });
                    throw new SOLRANEXSystemException(string.Format(MwServerConstants.RequestFieldsRequiredError, missingParams));
                }
                return true;
            }
            catch (Exception ex)
            {
                // The error is caught here and stored, so validation reports failure by returning
                // false rather than throwing.
                validationEx = ex;
                LogManager.LogException(ex);
            }
            return false;
        }

        /// <summary>
        /// This function validates the secure hash
        /// </summary>
        private bool ValidateRequestSecureHash(T requestParameter)
        {
            try
            {
                // The four signed fields are the same ones ValidateRequiredFields checks, so none
                // of them is blank when hashing is reached.
                Dictionary<string, string> hmacDict = new Dictionary<string, string>();
                hmacDict.Add(MwServerConstants.CardAcceptorTerminalID, requestParameter.CardAcceptorTerminalID);
                hmacDict.Add(MwServerConstants.CardAcceptorIDcode, requestParameter.CardAcceptorIDcode);
                hmacDict.Add(MwServerConstants.DateTimeLocalTrxn, requestParameter.DateTimeLocalTrxn);
                hmacDict.Add(MwServerConstants.OrderId, requestParameter.OrderId);

                // Uses the shared SecureHashGenerator to build the text that is hashed with the
                // terminal secret key.
                string strHmac = SecureHashGenerator.ComposeData(hmacDict);
                string generatedHMAC = string.Empty;
                try
                {
                    // A failure in the hash routine is recorded and replaced by a SecureHashError,
                    // which the outer catch turns into false.
                    generatedHMAC = SecureHash.GenerateSecureHash(strHmac, MwServerConstants.TerminalSecretKey);
                }
                catch (Exception ex)
                {
                    ListExceptionDetails.Add(new ExceptionDetails(ex));
                    throw new SOLRANEXSystemException(MwServerConstants.SecureHashError);
                }

                // The caller's SecureHash must match exactly, since the comparison is ordinal and
                // case-sensitive; any difference throws InvalidRequest.
                if (requestParameter.SecureHash != generatedHMAC)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Stores the hash error for Execute's inner exception and records it before
                // returning false.
                validationEx = ex;
                ListExceptionDetails.Add(new ExceptionDetails(ex));
            }
            return false;
        }
        #endregion
    }
}
