/*
 * Handles an invoice payment notification from a terminal. It checks required fields, derives a
 * replay id from an HMAC of the whole request, optionally verifies a secure hash and checks that
 * the terminal belongs to the merchant. It then forwards the payment to InvoiceCloudCommunicator
 * and maps the reply into the response. ValidateRequest, BeforeExecute and Execute share the
 * isRequestValid flag and validationEx, so they must run in that order; a failed step leaves the
 * flag false and Execute turns it into an InvalidRequest error. Cash payments are also stored
 * locally and may queue a Hangfire job that runs Notify to send an SMS receipt and an optional
 * bank notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Message.CubeMessages.InvoiceCloudMessages;
using Common.Constants;
using Common.DbPropertyLayer;
using SOLRANEX.DBHelper;
using Common.Message.IntegrationMessages.Invoice;
using SOLRANEX.Utilities;
using SOLRANEX.Security;
using Common.Exceptions;
using SOLRANEX.HostsCommunicatorEngine;
using Framework.Manager;
using Common.Message.BankNotificationManagement;
using Hangfire;
using Framework.Core;

namespace SOLRANEX.CubeManagement.Invoice
{
    public class NotifyInvoice<T, R> : CubeOperationBase<T, R> where T : NotifyInvoiceReq, new()
                                                               where R : NotifyInvoiceRes, new()
    {
		/// <summary>
		/// Id of the communication log row written by SaveCommunicationLogsAndExceptionLogs; it
		/// stays 0 until that call, and the catch block attaches the encrypted response only when
		/// it is positive.
		/// </summary>
		private long currCommunicationLog = 0;
		/// <summary>
		/// Validation gate: set by ValidateRequest, narrowed by each step of BeforeExecute, and
		/// checked first in Execute.
		/// </summary>
		private bool isRequestValid = false;
		/// <summary>
		/// Exception from the failing validation step, passed to Execute as the inner exception of
		/// the InvalidRequest error; GetRequestUniqueId does not set it, so a failure there gives a
		/// null inner exception.
		/// </summary>
		private Exception validationEx = null;
		/// <summary>
		/// Filled by ValidateTerminalWithMerchant together with requestTerminal and later read by
		/// FillCommunicationLogObj and the cash transaction; both stay null if that check never
		/// ran.
		/// </summary>
		private Merchant requestMerchant = null;
		private Terminal requestTerminal = null;
		/// <summary>
		/// Unique request id from GetRequestUniqueId, passed to the replay check and logged as
		/// RequestDateTime.
		/// </summary>
		private string requestId = null;
		/// <summary>
		/// Set only on the cash path after the transaction is stored, so the communication log can
		/// reference it.
		/// </summary>
		private long? transactionLogId = null;
		private long? bankId = null;

        #region CUBE Methods
        public override CommunicationLog FillCommunicationLogObj(T request)
        {
            // Built from instance state rather than from the request, so only values filled before
            // a failure are logged: a request rejected before ValidateTerminalWithMerchant logs
            // null merchant and terminal ids.
            CommunicationLog objCommunicationLog = new CommunicationLog { RequestDateTime = this.requestId, MerchantRefId = this.requestMerchant?.MerchantRefId, TerminalNodeId = this.requestTerminal?.NodeId, TransactionLogId = this.transactionLogId };
            return objCommunicationLog;
        }

        protected override void ValidateRequest(T requestParameter)
        {

            // Only the presence of the identifiers and, when enabled, of the secure hash is
            // checked here; a false result makes BeforeExecute skip every further check.
            this.isRequestValid = ValidateRequiredFields(requestParameter);
        }

        /// <summary>
        /// Resolves merchant and terminal by their numeric ids, requires a TerminalMerchant row
        /// linking the terminal's NodeId to the merchant's MerchantRefId, and keeps both on the
        /// instance. Failures throw business exceptions instead of clearing isRequestValid, and
        /// Convert.ToDecimal throws FormatException for non-numeric ids.
        /// </summary>
        private void ValidateTerminalWithMerchant(T request)
        {
            decimal terminalId = Convert.ToDecimal(request.CardAcceptorTerminalID);
            decimal merchantId = Convert.ToDecimal(request.CardAcceptorIDcode);

            this.requestMerchant = MerchantDBHelper.GetMerchantByMerchantId(merchantId, false);
            if (this.requestMerchant == null)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.MerchantNotExistsError);
            }
            this.requestTerminal = TerminalDBHelper.GetTerminalByTerminalId(terminalId);
            if (this.requestTerminal == null)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotExistsError);
            }
            TerminalMerchant terminalMerchant = TerminalMerchantDBHelper.GetTerminalMerchantByNodeId(this.requestTerminal.NodeId, this.requestMerchant.MerchantRefId);
            if (terminalMerchant == null)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotMerchant);
            }

        }

        /// <summary>
        /// Runs the checks one after another, each only if the previous passed: unique id, replay,
        /// secure hash, then the database lookups of ValidateTerminalWithMerchant.
        /// </summary>
        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            if (this.isRequestValid)
            {
                this.isRequestValid = this.GetRequestUniqueId(requestParameter, out this.requestId);
                if (this.isRequestValid)
                {
                    this.isRequestValid = ValidateRequestReplay(requestParameter.CardAcceptorTerminalID, this.requestId);
                    if (this.isRequestValid)
                    {
                        // Called before the hash check, so it runs even for requests whose hash
                        // later fails.
                        this.FillInternalRequest(requestParameter);
                        // When SecureHashEnabled is off the hash check is skipped and
                        // isRequestValid stays true.
                        if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                        {
                            this.isRequestValid = ValidateRequestSecureHash(requestParameter);
                        }

                        if (this.isRequestValid)
                        {
                            ValidateTerminalWithMerchant(requestParameter);
                        }
                    }
                }
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
			try
			{
                // An earlier validation failure surfaces here as a system exception whose message
                // is InvalidRequest, which the catch block maps to the generic invalid-request
                // text.
                if (!this.isRequestValid)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest, this.validationEx);
                }

                // Gets the currency's decimal places by case-insensitive name match; an unknown
                // currency makes First throw and a null one makes ToLower throw, both ending as a
                // SystemError message.
                int decimalFraction = CacheManager.Instance.CurrencyList.First(s => s.Describtion.ToLower() == requestParameter.Currency.ToLower()).DecimalPlace;
                // A positive AmountTrxn overrides Amount; otherwise the caller's Amount is used as
                // is, and either way a non-positive result is rejected below.
                if (requestParameter.AmountTrxn > 0)
                {
                    requestParameter.Amount = AmountConverter.ConvertFromPiaster(requestParameter.AmountTrxn, decimalFraction);                    
                }

                if (requestParameter.Amount <= 0)
                    throw new SOLRANEXBusinessException(MwServerConstants.InvalidRequest);

                string RequestLanguageData = requestParameter.RequestLanguage;
                // Only an exact match with the Arabic enum name selects Arabic; any other or
                // missing value falls back to English, and the thread culture follows that choice.
                if (!string.IsNullOrWhiteSpace(RequestLanguageData) && RequestLanguageData == CUBELang.Arabic.ToString())
                {
                    base.RequestLanguage = CUBELang.Arabic;
                }
                else
                {
                    base.RequestLanguage = CUBELang.English;
                }
                System.Threading.Thread.CurrentThread.CurrentCulture = this.GetCulture(RequestLanguage);

                // Merchant and terminal are looked up again with separate error codes; the cash
                // transaction still uses the instance copies from ValidateTerminalWithMerchant.
                Merchant merchant = MerchantDBHelper.GetMerchantByMerchantId(Convert.ToDecimal(requestParameter.CardAcceptorIDcode), false);
                if (merchant == null)
                {
                    throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidFetchBillerMerchantId);
                }

                Terminal terminal = TerminalDBHelper.GetTerminalByTerminalId(Convert.ToDecimal(requestParameter.CardAcceptorTerminalID));
                if (terminal == null)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.InvalidTerminal);
                }

                // Kept on the instance so the queued Notify job receives the merchant's bank and
                // can read its notification settings.
                bankId = merchant.BankId;

                NotifyInvoiceExReq invReq = new NotifyInvoiceExReq
                {
                    MerchantId = requestParameter.CardAcceptorIDcode,
                    TerminalId = requestParameter.CardAcceptorTerminalID,
                    ServiceId = requestParameter.ServiceId,
                    Amount = requestParameter.Amount,
                    Currency = requestParameter.Currency,
                    PaymentMethod = requestParameter.PaymentMethod,
                    StatusCode = 0,
                    TransactionRefNo = requestParameter.ReferneceNumber,
                    InvoiceNumber = requestParameter.InvoiceNo,
                    CheqNum = requestParameter.CheqNum,
                    SystemTraceNum = requestParameter.SystemTraceNr
                };

                // Field ids go through Convert.ToInt64, so a non-numeric id throws and the request
                // ends with a system error.
                if (requestParameter.Fields != null && requestParameter.Fields.Any())
                {
                    invReq.Fields = requestParameter.Fields.ConvertAll(f => new FieldExData { Id = Convert.ToInt64(f.Id), Value = f.Value });
                }

                if (requestParameter.Services != null && requestParameter.Services.Any())
                {
                    // Each service amount follows the top-level rule: a positive AmountTrxn is
                    // converted with the currency's decimal places, otherwise Amount is taken;
                    // null service fields stay null.
                    invReq.Services = requestParameter.Services.ConvertAll(s => new ServiceExData { Id = Convert.ToInt64(s.Id), Amount = s.AmountTrxn > 0 ? AmountConverter.ConvertFromPiaster(s.AmountTrxn, decimalFraction) : s.Amount, Fileds = s.Fields == null ? null : s.Fields.ConvertAll(f => new FieldExData { Id = Convert.ToInt64(f.Id), Value = f.Value }) });
                }

                // Outgoing and incoming payloads are serialized before the success check, so a
                // rejected call is still logged with both.
                this.ExternalRequest = Newtonsoft.Json.JsonConvert.SerializeObject(invReq);
                NotifyInvoiceExRes invRes = InvoiceCloudCommunicator.Instance.SendRequest<NotifyInvoiceExRes>(invReq, Common.Constants.InvoiceCloudCommunicatorServices.NotifyInvoice, 
                    this.RequestLanguage, true);
                this.ExternalResponse = Newtonsoft.Json.JsonConvert.SerializeObject(invRes);
                // A failed call throws a business exception with the remote message, which the
                // catch block returns as is apart from a possible ticket prefix.
                if (!invRes.Success)
                {
                    throw new SOLRANEXBusinessException(invRes.Message);
                }
                // Reference number and display data are returned as empty strings rather than
                // null.
                responseParameter.ReferenceNumber = string.Empty;
                if (!string.IsNullOrWhiteSpace(invRes.ReferenceNumber))
                {
                    responseParameter.ReferenceNumber = invRes.ReferenceNumber;
                }
                responseParameter.DisplayData = invRes.DisplayData;
                if (responseParameter.DisplayData == null)
                    responseParameter.DisplayData = string.Empty;

                // Only cash payments are stored locally and may trigger an SMS receipt; other
                // methods finish once the response is built.
                if (requestParameter.PaymentMethod == InvoicePaymentMethod.Cash)
                {
                    // The GUID in hex form without dashes names the receipt and becomes part of
                    // its URL below.
                    string receiptId = Guid.NewGuid().ToString("N");
                    // Multiplies by 100 and truncates toward zero, e.g. an Amount of 12.345 gives
                    // 1234.
                    long amount = (long)(requestParameter.Amount * 100);

                    this.transactionLogId = StoreCashTransaction(amount, requestMerchant, requestTerminal,
                                                                receiptId, requestParameter.MobileNo, invRes.ExtraInformation, invRes.InvoiceNumber, requestParameter.SystemTraceNr, null, null, null, TransactionTypeLookup.BraroNia_ReceiptNotification, null, 818);

                    // Needs both the SMS text from the invoice service and the customer's mobile
                    // number; without either, no receipt URL is built and no job is queued.
                    if (!string.IsNullOrWhiteSpace(invRes.SMSReceipt) && !string.IsNullOrWhiteSpace(requestParameter.MobileNo))
                    {
                        string braroNiaRoot = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.BraroNiaRoot);
                        string receiptUrl = string.Format(MwServerConstants.ReceiptLongURLFormat, braroNiaRoot, receiptId);
                        string shortReceiptUrl = UrlShortenerManager.GetShortUrl(receiptUrl);

                        // Falls back to the long URL when the shortener returns blank, so the SMS
                        // always carries a link, appended after a comma: "text" becomes
                        // "text,URL".
                        if (!string.IsNullOrWhiteSpace(shortReceiptUrl))
                        {
                            string shortUrl = string.Format(MwServerConstants.ReceiptShortURLFormat, braroNiaRoot, shortReceiptUrl);
                            invRes.SMSReceipt += "," + shortUrl;
                        }
                        else
                        {
                            invRes.SMSReceipt += "," + receiptUrl;
                        }

                        // Hangfire serializes these arguments into job storage at enqueue time and
                        // later creates a NotifyInvoice instance to run Notify, so the SMS is sent
                        // outside this request and a failure there does not change the response.
                        BackgroundJob.Enqueue(() => Notify(requestParameter, merchant, terminal, invRes,
                                                        currCommunicationLog, bankId));
                    }
                }

                this.InternalResponse = Newtonsoft.Json.JsonConvert.SerializeObject(responseParameter);

                // Saving assigns currCommunicationLog; it runs after transactionLogId is set so
                // the log row carries the cash transaction id.
                this.SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);
            }
            catch (Exception ex)
            {
                string responseMessage = string.Empty;
                // Every failure returns the InvalidResponse action code, and the message is the
                // invalid-request text, the business exception's own text or a generic system
                // error.
                responseParameter.MWActionCode = Convert.ToString((int)ActionsCodes.InvalidResponse);
                // Matched by message text before the type check, so the business exception for a
                // non-positive amount, which carries the same message, also gets the generic
                // invalid-request text.
                if (ex.Message.Equals(MwServerConstants.InvalidRequest))
                {
                    responseMessage = this.GetErrorMessage(ErrorMessagesEnum.InvalidRequest);
                }
                else if (ex is SOLRANEXBusinessException)
                {
                    responseMessage = ex.Message;
                }
                else
                {
                    responseMessage = this.GetErrorMessage(ErrorMessagesEnum.SystemError);
                }

                responseParameter.MWMessage = responseMessage;
                this.InternalResponse = Newtonsoft.Json.JsonConvert.SerializeObject(responseParameter);

                // The log is saved before LogException so its id can be linked to the exception
                // record.
                this.SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);

                long ticket = LogManager.LogException(ex, currCommunicationLog);
                // A positive ticket is prefixed to the message as the ErrorTicketFormat text, a
                // colon and the message. InternalResponse was serialized without the prefix, so
                // the prefixed response is encrypted and added to the existing log entry.
                if (ticket > 0)
                {
                    responseMessage = string.Format(MwServerConstants.ErrorTicketFormat, ticket) + ":" + responseMessage;
                    responseParameter.MWMessage = responseMessage;

                    if (currCommunicationLog > 0)
                    {
                        string responseBody = RC5DataEncryption.EncryptData(Newtonsoft.Json.JsonConvert.SerializeObject(responseParameter));
                        LogManager.LogCommunicationMessageAsync(null, responseBody, nextCommunicatinLogId: currCommunicationLog);
                    }
                }
            }
        }

        /// <summary>
        /// Runs as the Hangfire job queued by Execute. It builds a bank notification only when the
        /// bank has a positive HostRefIdForNotification and passes null otherwise; null merchant or
        /// terminal leave those ids null. SMSReceipt is passed to SendSms as both message
        /// arguments, and exceptions are logged and rethrown so Hangfire records the job as failed.
        /// </summary>
        public void Notify(T requestParameter, Merchant merchant, Terminal terminal, NotifyInvoiceExRes invRes, long currCommunicationLog, long? bankId)
		{
			try
			{
				BankNotificationModel bankNotification = null;
				if (bankId.HasValue)
				{
					BankConfiguration bankConfiguration = CacheManager.Instance.GetBankConfiguration(bankId.GetValueOrDefault());
					if (bankConfiguration != null && bankConfiguration.HostRefIdForNotification.GetValueOrDefault() > 0)
					{
						bankNotification = new BankNotificationModel()
						{
							MerchantId = merchant?.MerchantId.ToString(),
							MerchantName = merchant?.MerchantName,
							TerminalId = terminal?.TerminalId.ToString(),
							Action = BankNotificationManagementConstants.SendReceipt,
							TransactionAmount = Convert.ToString(requestParameter.AmountTrxn),
							ExternalReceiptNo = requestParameter.InvoiceNo,
							MerchantRefId = merchant?.MerchantRefId.ToString(),
							TerminalNodeId = terminal?.NodeId.ToString()
						};
					}
				}
				SOLRANEXOperationBase<T, R>.SendSms(requestParameter.MobileNo, invRes.SMSReceipt, invRes.SMSReceipt, currCommunicationLog, bankId, bankNotification);
			}
			catch (Exception ex)
			{
				LogManager.LogException(ex);
				throw ex;
			}
		}

        #endregion

        #region Utility Methods
        /// <summary>
        /// Each missing field is added with a leading comma and the commas are trimmed at the end,
        /// so both ids missing gives their two names joined by one comma in a single message. The
        /// exception is caught, kept in validationEx and logged, turning it into a false result.
        /// </summary>
        private bool ValidateRequiredFields(T transaction)
        {
            try
            {
                string missingFields = string.Empty;
                if (string.IsNullOrWhiteSpace(transaction.CardAcceptorIDcode))
                {
                    missingFields += "," + MwServerConstants.CardAcceptorIDcode;
                }
                if (string.IsNullOrWhiteSpace(transaction.CardAcceptorTerminalID))
                {
                    missingFields += "," + MwServerConstants.CardAcceptorTerminalID;
                }

                // SecureHash is required only while hash checking is enabled, the same setting
                // BeforeExecute tests.
                if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                {
                    if (string.IsNullOrWhiteSpace(transaction.SecureHash))
                    {
                        missingFields += "," + MwServerConstants.SecureHash;
                    }
                }

                if (!string.IsNullOrWhiteSpace(missingFields))
                {
                    missingFields = missingFields.Trim(',');
                    throw new SOLRANEXSystemException(string.Format(MwServerConstants.RequestFieldsRequiredError, missingFields));
                }

                return true;
            }
            catch (Exception ex)
            {
                this.validationEx = ex;
                LogManager.LogException(ex);
                return false;
            }

        }

        private static Random random = new Random(DateTime.Now.Millisecond);

        /// <summary>
        /// Recomputes the hash over terminal id, merchant id and local transaction time with the
        /// terminal secret key, and requires an exact, case-sensitive match with the supplied
        /// SecureHash. A generation failure becomes SecureHashError and a mismatch InvalidRequest;
        /// both are kept in validationEx and ListExceptionDetails and give false.
        /// </summary>
        private bool ValidateRequestSecureHash(T transaction)
        {
            try
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add(MwServerConstants.CardAcceptorTerminalID, transaction.CardAcceptorTerminalID);
                dic.Add(MwServerConstants.CardAcceptorIDcode, transaction.CardAcceptorIDcode);
                dic.Add(MwServerConstants.DateTimeLocalTrxn, transaction.DateTimeLocalTrxn);
                string data = ComposeData(dic);
                string secureHash = string.Empty;
                try
                {
                    secureHash = SOLRANEX.Security.SecureHash.GenerateSecureHash(data, MwServerConstants.TerminalSecretKey);
                }
                catch (Exception ex)
                {
                    this.ListExceptionDetails.Add(new ExceptionDetails(ex));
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
                this.validationEx = ex;
                this.ListExceptionDetails.Add(new ExceptionDetails(ex));
                return false;
            }

        }

        /// <summary>
        /// Builds the string that is hashed: entries are sorted by key, blank values dropped and
        /// the rest joined as key=value with "&amp;". For example, A=1, B blank and C=3 give
        /// "A=1&amp;C=3", and a null dictionary gives an empty string.
        /// </summary>
        private string ComposeData(Dictionary<string, string> requestParameters)
        {
            string strData = string.Empty;
            if (requestParameters == null)
                return string.Empty;

            strData = string.Empty;
            requestParameters = requestParameters
                                .OrderBy(pair => pair.Key)
                                .ToDictionary(pair => pair.Key, pair => pair.Value);

            foreach (KeyValuePair<string, string> pair in requestParameters)
            {
                if (pair.Value != null && !string.IsNullOrWhiteSpace(pair.Value))
                {
                    strData += string.Format("{0}={1}&", pair.Key, pair.Value);
                }
            }

            return strData.Trim('&');
        }

        /// <summary>
        /// Fails when CheckRequestReplay reports this terminal and unique id as already seen,
        /// refusing a resent identical request with RequestAlreadyExecuted. A non-numeric terminal
        /// id is not rejected here: TryParse leaves tid at 0 and the lookup runs with it. Any
        /// exception, database errors included, is kept in validationEx and gives false.
        /// </summary>
        private bool ValidateRequestReplay(string terminalId, string requestDateTime)
        {
            try
            {
                decimal tid;
                decimal.TryParse(terminalId, out tid);

                bool isReplay = CommunicationLogDBHelper.CheckRequestReplay(tid, requestDateTime);
                if (isReplay)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.RequestAlreadyExecuted);
                }

                return true;
            }
            catch (Exception ex)
            {
                this.validationEx = ex;
                LogManager.LogException(ex);
                return false;
            }

        }

        /// <summary>
        /// Builds the replay id from DateTimeLocalTrxn, then the type name, then the Base64
        /// HMAC-SHA256 of the request serialized as JSON, keyed by the hex-decoded terminal secret
        /// key. A change in any serialized field gives a new id, while an identical resend gives
        /// the same id. On failure the out value keeps its partial content and false is returned.
        /// </summary>
        private bool GetRequestUniqueId(T request, out string uniqueId)
        {
            uniqueId = request.DateTimeLocalTrxn;

            try
            {
                string requestBodyString = Newtonsoft.Json.JsonConvert.SerializeObject(request);

                uniqueId = uniqueId + typeof(NotifyInvoice).ToString();
                using (var hmac = new System.Security.Cryptography.HMACSHA256(HexConverter.StringToByteArray(MwServerConstants.TerminalSecretKey)))
                {
                    byte[] signature = hmac.ComputeHash(System.Text.Encoding.UTF8.GetBytes(requestBodyString));
                    uniqueId = uniqueId + Convert.ToBase64String(signature);
                }

                return true;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);

                return false;
            }
        }
        #endregion
    }

    /// <summary>
    /// Lets callers use FetchInvoice over FetchInvoiceReq and FetchInvoiceRes without type
    /// arguments; the constructor adds no setup.
    /// </summary>
    public class FetchInvoice 
        : FetchInvoice<FetchInvoiceReq, FetchInvoiceRes>
    {

        public FetchInvoice()
        {
           
        }
    }
}
