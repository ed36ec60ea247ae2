/*
 * Serves a request for an invoice merchant's biller services by validating the request, calling
 * InvoiceCloudCommunicator's biller lookup and mapping the reply into the response.
 * ValidateRequest sets isRequestValid from the required-field check. BeforeExecute then fills the
 * internal request, checks the secure hash when enabled, and checks that the terminal belongs to
 * the merchant. Execute turns a failed validation into an exception that its own catch handles.
 * The fields carry validity, the validation exception and the looked-up merchant and terminal
 * between these steps, so ValidateRequest must run first: isRequestValid starts false and would
 * otherwise reject every request.
 */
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
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace SOLRANEX.CubeManagement.Invoice
{
    public class FetchBillerServices<T, R> : CubeOperationBase<T, R>
        where T : FetchBillerServicesReq, new()
        where R : FetchBillerServicesRes, new()
    {
        /// <summary>
        /// Set through the out parameter of SaveCommunicationLogsAndExceptionLogs; the catch block
        /// sends the encrypted response log only when this is above zero.
        /// </summary>
        private long currCommunicationLog = 0;
        private bool isRequestValid = false;
        /// <summary>
        /// Holds the exception from field or hash validation; Execute passes it as the inner
        /// exception when it rejects the request.
        /// </summary>
        private Exception validationEx = null;
        /// <summary>
        /// Null until ValidateTerminalWithMerchant runs, so a request rejected earlier is logged
        /// with a null merchant reference.
        /// </summary>
        private Merchant requestMerchant = null;
        private Terminal requestTerminal = null;
        private long? bankId;

        /// <summary>
        /// Uses the null-conditional operator because the merchant and terminal may not have been
        /// looked up yet when validation fails.
        /// </summary>
        public override CommunicationLog FillCommunicationLogObj(T request)
        {
            var commLog = new CommunicationLog
            {
                RequestDateTime = request.DateTimeLocalTrxn,
                MerchantRefId = requestMerchant?.MerchantRefId,
                TerminalNodeId = requestTerminal?.NodeId,
            };
            return commLog;
        }


        protected override void ValidateRequest(T requestParameter)
        {
            isRequestValid = ValidateRequiredFields((FetchBillerServicesReq)requestParameter);
        }
        /// <summary>
        /// Each missing record throws its own business exception, and nothing here catches it. A
        /// non-numeric ID makes Convert.ToDecimal throw FormatException, which is also not caught
        /// here.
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
            // The merchant and terminal must also be linked to each other; finding both separately
            // is not enough.
            var terminalMerchant = TerminalMerchantDBHelper.GetTerminalMerchantByNodeId(requestTerminal.NodeId, requestMerchant.MerchantRefId);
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
                // The hash is checked only when SecureHashEnabled is on, the same flag that makes
                // SecureHash a required field.
                if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                {
                    isRequestValid = ValidateRequestSecureHash((FetchBillerServicesReq)requestParameter);
                }
            }
            // Re-tested because the hash check may have just turned the request invalid; the
            // database lookups are skipped in that case.
            if (isRequestValid)
            {
                ValidateTerminalWithMerchant(requestParameter);
            }
        }
        protected override void Execute(T requestParameter, R responseParameter)
        {
            try
            {
                // Thrown inside the try so that the catch below builds the error response and
                // writes the logs.
                if (!isRequestValid)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest, validationEx);
                }
                #region Localization

                var reqLang = requestParameter.RequestLanguage;
                // Only a value equal to the ARABIC enum name selects Arabic; null, blank or any
                // other text falls back to English.
                if (!string.IsNullOrWhiteSpace(reqLang) && reqLang == CUBELang.ARABIC.ToString())
                {
                    RequestLanguage = CUBELang.ARABIC;
                }
                else
                {
                    RequestLanguage = CUBELang.ENGLISH;
                }
                Thread.CurrentThread.CurrentCulture = GetCulture(RequestLanguage);

                #endregion
                // The merchant is read again to check IsInvoiceCloud, and a missing record here
                // gives the invoice-specific error instead of the generic one.
                var merchant = MerchantDBHelper.GetMerchantByMerchantId(Convert.ToDecimal(requestParameter.CardAcceptorIDcode), false);
                if (merchant == null)
                {
                    throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidFetchBillerMerchantId);
                }
                if (!merchant.IsInvoiceCloud)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.MerchantNotInvoice);
                }
                FetchBillerReq transaction = new FetchBillerReq
                {
                    MerchantId = requestParameter.CardAcceptorIDcode,
                    Version = requestParameter.Version,
                    GetCashOutServices = requestParameter.GetCashOutServices
                };
                // The outgoing and incoming payloads are kept as JSON on the base-class
                // ExternalRequest and ExternalResponse properties.
                ExternalRequest = JsonConvert.SerializeObject(transaction);
                FetchBillerRes externalResponse = InvoiceCloudCommunicator.Instance.SendRequest<FetchBillerRes>(transaction, InvoiceCloudCommunicatorServices.BillerLookup, RequestLanguage, true);

                ExternalResponse = JsonConvert.SerializeObject(externalResponse);

                // The upstream Message becomes the business exception text, and the catch passes
                // that text back to the caller unchanged.
                if (externalResponse.Success == false)
                {
                    throw new SOLRANEXBusinessException(externalResponse.Message);
                }
                //prepare response to IPP
                responseParameter.FlowMask = externalResponse.FlowMask;
                responseParameter.AccountFieldId = externalResponse.AccountFieldId.ToString();
                responseParameter.Version = externalResponse.Version;
                // Booleans are sent as the strings "1" and "0"; the same pattern is used for
                // Required below.
                responseParameter.IsCashOutServices = externalResponse.IsCashOutServices ? 1.ToString() : 0.ToString();
                if (externalResponse.Services != null && externalResponse.Services.Any())
                {
                    responseParameter.Services = externalResponse.Services.ConvertAll(
                                tm => new ServiceData
                                {
                                    Id = tm.Id.ToString(),
                                    SPId = tm.ParentId == null ? 0.ToString() : tm.ParentId.ToString(),
                                    Name = tm.Name,
                                    Fields = (tm.Fileds != null) ? tm.Fileds.ConvertAll(fm => new FieldData
                                    {
                                        Id = fm.Id.ToString(),
                                        SubType = fm.SubType,
                                        PlaceHolder = fm.PlaceHolder,
                                        Required = fm.Required ? 1.ToString() : 0.ToString()
                                    }) : new List<FieldData>()
                                });

                    responseParameter.BillerName = responseParameter.CategoryName = "A";
                }
                if (externalResponse.Payments != null && externalResponse.Payments.Any())
                    responseParameter.Payments = externalResponse.Payments
                        .Select(payment => new PayemntMethodData
                        {
                            Id = payment.Id.ToString(),
                            Method = payment.Method
                        }).ToList();
                // Null lists are replaced with empty ones, so the serialized response always has
                // Payments and Services arrays even when upstream returned none.
                if (responseParameter.Payments == null)
                    responseParameter.Payments = new List<PayemntMethodData>();
                if (responseParameter.Services == null)
                    responseParameter.Services = new List<ServiceData>();

                InternalResponse = JsonConvert.SerializeObject(responseParameter);
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog, null);
            }
            catch (Exception ex)
            {
                string resultDescription = string.Empty;
                // Every failure path sets the action code to "2". Only MWMessage differs between
                // the cases below.
                responseParameter.MWActionCode = Convert.ToString(2);
                // An exception whose message equals InvalidRequest gets the generic
                // invalid-request text instead of its own message. Other business exceptions
                // expose their message, and anything else gets the general system error.
                if (ex.Message.Equals(MwServerConstants.InvalidRequest))
                {
                    resultDescription = GetErrorMessage(ErrorMessagesEnum.InvalidRequestSwitch);
                }
                else if (ex is SOLRANEXBusinessException)
                {
                    resultDescription = ex.Message;
                }
                else
                {
                    resultDescription = GetErrorMessage(ErrorMessagesEnum.GeneralSystemError);
                }
                responseParameter.MWMessage = resultDescription;
                InternalResponse = JsonConvert.SerializeObject(responseParameter);
                // The communication log is saved before the exception log, because the exception
                // log needs the currCommunicationLog id it produces.
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog, null);
                //send to exception log

                long resultLogRefId = LogManager.LogException(ex, currCommunicationLog, null);
                // When exception logging returns a positive reference id, that id is put in front
                // of the message using ErrorTicketFormat. For reference 57 and message M, this
                // gives the formatted id, then ":", then M.
                if (resultLogRefId > 0)
                {
                    resultDescription = string.Format(MwServerConstants.ErrorTicketFormat, resultLogRefId) + ":" + resultDescription;
                    responseParameter.MWMessage = resultDescription;
                    if (currCommunicationLog > 0)
                    {
                        // The response is serialized again after the message change, so this
                        // second, RC5-encrypted log holds the prefixed message that the saved log
                        // at 185 did not have.
                        var externalResponseLog = RC5DataEncryption.EncryptData(JsonConvert.SerializeObject(responseParameter));
                        LogManager.LogCommunicationMessageAsync(null, externalResponseLog, null, null, 0, null, null, null, null, 0, null, currCommunicationLog, null);
                    }
                }
            }
        }

        private bool ValidateRequiredFields(FetchBillerServicesReq transaction)
        {
            // Each missing field adds ",Name". With two fields A and B missing this builds ",A,B",
            // and the Trim below turns it into "A,B" for the error text.
            var requiredFields = string.Empty;

            try
            {
                if (string.IsNullOrWhiteSpace(transaction.CardAcceptorIDcode))
                {
                    requiredFields += "," + MwServerConstants.CardAcceptorIDcode;
                }
                if (string.IsNullOrWhiteSpace(transaction.CardAcceptorTerminalID))
                {
                    requiredFields += "," + MwServerConstants.CardAcceptorTerminalID;
                }
                if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                {
                    if (string.IsNullOrWhiteSpace(transaction.SecureHash))
                    {
                        requiredFields += "," + MwServerConstants.SecureHash;

                    }
                }
                if (!string.IsNullOrWhiteSpace(requiredFields))
                {
                    requiredFields = requiredFields.Trim(',');
                    // Thrown only to reach the catch below, which stores it, logs it with
                    // communication log id 0 and returns false.
                    throw new SOLRANEXSystemException(string.Format(MwServerConstants.RequestFieldsRequiredError, requiredFields));
                }
            }
            catch (Exception ex)
            {
                validationEx = ex;
                LogManager.LogException(ex, 0, null);
                return false;
            }
            return true;
        }
        private bool ValidateRequestSecureHash(FetchBillerServicesReq transaction)
        {
            try
            {
                // Only the terminal ID, merchant ID and local transaction time are hashed; other
                // request fields do not affect the hash.
                var requestParameters = new Dictionary<string, string>();
                requestParameters.Add(MwServerConstants.CardAcceptorTerminalID, transaction.CardAcceptorTerminalID);
                requestParameters.Add(MwServerConstants.CardAcceptorIDcode, transaction.CardAcceptorIDcode);
                requestParameters.Add(MwServerConstants.DateTimeLocalTrxn, transaction.DateTimeLocalTrxn);

                var requestString = ComposeData(requestParameters);
                var secureHash = string.Empty;
                try
                {
                    secureHash = SecureHash.GenerateSecureHash(requestString, MwServerConstants.TerminalSecretKey);
                }
                catch (Exception ex)
                {
                    // The underlying hashing error is recorded before it is replaced by the more
                    // general SecureHashError.
                    ListExceptionDetails.Add(new ExceptionDetails(ex, null));
                    throw new SOLRANEXSystemException(MwServerConstants.SecureHashError);
                }
                // The comparison is exact and case-sensitive, so the caller's hash must match the
                // generated string character for character.
                if (transaction.SecureHash != secureHash)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
                }
            }
            catch (Exception ex)
            {

                // Unlike ValidateRequiredFields, hash failures are only added to
                // ListExceptionDetails and are not logged here.
                validationEx = ex;
                ListExceptionDetails.Add(new ExceptionDetails(ex, null));
                return false;

            }
            return true;

        }


        private string ComposeData(Dictionary<string, string> requestParameters)
        {
            // Builds a "key=value&key=value" string from the dictionary after sorting it by key.
            if (requestParameters == null) return string.Empty;

            var postData = string.Empty;
            // Sorting by key makes the hashed string the same whatever order the parameters were
            // added in. Adding b=2 and then a=1 still yields "a=1&b=2".
            requestParameters = requestParameters.OrderBy(pair => pair.Key).ToDictionary(pair => pair.Key, pair => pair.Value);
            foreach (KeyValuePair<string, string> pair in requestParameters)
            {
                // A pair whose value is null or whitespace is left out entirely, key included, so
                // a missing transaction time changes the string rather than appearing as "key=".
                if (pair.Value != null && !string.IsNullOrWhiteSpace(pair.Value))
                {
                    postData += string.Format("{0}={1}&", pair.Key, pair.Value);
                }
            }
            // Trim removes the trailing "&" left by the loop. When every value is blank the result
            // is an empty string.
            return postData.Trim('&');
        }
    }
}
