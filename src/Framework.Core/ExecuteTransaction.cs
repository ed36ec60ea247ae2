/*
 * Runs a terminal's card transaction in steps that share state through instance fields, so
 * ValidateRequest, BeforeExecute and Execute must run in that order on one instance per request.
 * The checks set isRequestValid, keep the first failure in validationEx and load the merchant and
 * terminal. Execute then finds the host from the card's BIN, lets the host's adapter build and
 * read the host's messages, sends through the host, stores the transaction and saves the
 * communication log. A failure in Execute is answered rather than thrown: the response gets the
 * internal-error action code and a message, with an error ticket when the exception is logged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.CubeMessages;
using Common.Message.Framework.core;
using Common.Message.IntegrationMessages;
using Framework.Manager;
using Newtonsoft.Json;
using SOLRANEX.Adapters;
using SOLRANEX.DBHelper;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.Security;
using SOLRANEX.Utilities;

namespace Framework.Core
{
    public class ExecuteTransaction : ExecuteTransaction<ExecuteTransactionReq, ExecuteTransactionRes>
    {
    }

    /// <summary>
    /// A terminal's card transaction: the terminal and its merchant are checked, the card's BIN finds the host (the
    /// bank's transaction route for the BIN, else a routed host that lists the BIN among its BINs), the adapter of the
    /// host's message type and format makes the host's message, the host's communicator sends it, and the answer goes
    /// back to the terminal with the host's response and authorization codes; the transaction and its communication
    /// log are stored.
    /// </summary>
    public class ExecuteTransaction<T, R> : CubeOperationBase<T, R>
        where T : ExecuteTransactionReq, new()
        where R : ExecuteTransactionRes, new()
    {
        /// <summary>
        /// Id of the communication log that Execute saves; the catch block logs the exception and
        /// the ticketed response against it.
        /// </summary>
        private long currCommunicationLog = 0;
        /// <summary>
        /// Set by ValidateRequest and narrowed by each check in BeforeExecute; false makes Execute
        /// throw InvalidRequest before any routing.
        /// </summary>
        private bool isRequestValid = false;
        /// <summary>
        /// The exception of the first failed check; Execute wraps it as the inner exception and
        /// shows its message only when it is a business exception.
        /// </summary>
        private Exception validationEx = null;
        /// <summary>
        /// Loaded by ValidateTerminalWithMerchant, the last check, so both stay null when an
        /// earlier check fails; FillCommunicationLogObj reads them with null checks for that
        /// reason.
        /// </summary>
        private Merchant requestMerchant = null;
        private Terminal requestTerminal = null;
        /// <summary>
        /// The routed host, set in Execute; until then the communication log has no message type or
        /// format.
        /// </summary>
        private HostsCommunicatorWithVariables dstHost = null;
        /// <summary>
        /// Id of the stored transaction; while it is 0 the communication log is saved without a
        /// transaction log id.
        /// </summary>
        private long transactionId = 0;

        /// <summary>
        /// Builds the log from whatever the steps have set so far, so it can be called at any
        /// stage; a BatchID of "7" gives 7, one that does not parse as an int gives null.
        /// </summary>
        public override CommunicationLog FillCommunicationLogObj(T request)
        {
            int batchId;
            return new CommunicationLog
            {
                RequestDateTime = request.DateTimeLocalTrxn,
                MerchantRefId = requestMerchant?.MerchantRefId,
                TerminalNodeId = requestTerminal?.NodeId,
                BatchId = int.TryParse(request.BatchID, out batchId) ? batchId : (int?)null,
                MessageTypeId = dstHost == null ? (int?)null : (int)dstHost.MessageType,
                MessageFormatId = dstHost == null ? (int?)null : (int)dstHost.MessageFormat,
                TransactionLogId = transactionId > 0 ? transactionId : (long?)null
            };
        }

        /// <summary>
        /// Only the required fields are checked here; the result is the starting value that
        /// BeforeExecute narrows.
        /// </summary>
        protected override void ValidateRequest(T requestParameter)
        {
            isRequestValid = ValidateRequiredFields(requestParameter);
        }

        /// <summary>
        /// Each check runs only if all earlier ones passed, so validationEx holds the first failure
        /// and no later check overwrites it.
        /// </summary>
        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            if (isRequestValid)
            {
                isRequestValid = ValidateRequestReplay(requestParameter.CardAcceptorTerminalID, requestParameter.DateTimeLocalTrxn);
                if (isRequestValid)
                {
                    // The internal request is kept only after the replay check passes, and is
                    // masked before anything can log it.
                    FillInternalRequest(requestParameter);
                    InternalRequest = MaskCard(InternalRequest, requestParameter);
                    // The secure hash is checked only when the SecureHashEnabled parameter is
                    // true, matching the required-field rule for SecureHash.
                    if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                    {
                        isRequestValid = ValidateRequestSecureHash(requestParameter);
                    }
                    if (isRequestValid)
                    {
                        // Run last because it loads requestMerchant and requestTerminal, which
                        // Execute and ComposeTransaction then use without null checks.
                        isRequestValid = ValidateTerminalWithMerchant(requestParameter);
                    }
                }
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            try
            {
                // The InvalidRequest message is how the catch block below recognises a failed
                // check.
                if (!isRequestValid)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest, validationEx);
                }

                // A card number shorter than six characters, or none at all, finds no route and is
                // refused as a business error.
                HostsCommunicator route = FindRoute(CardNumber(requestParameter));
                if (route == null)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.NoTransactionRoute);
                }
                // The host is looked up by the route's HostID; setting dstHost here lets every
                // later log carry its message type and format.
                dstHost = MWServer.Instance.HostsFactory.GetHost(route.HostID);
                // The merchant id is written with the custom format "0", with no decimal places.
                dstHost.MerchantId = requestMerchant.MerchantId.ToString("0");
                requestParameter.HostID = dstHost.HostID;

                // The adapter is picked by the host's message type and format; a pair without an
                // adapter ends the transaction as a system error.
                MessagesAdapter adapter = MessagesAdapter.CreateAdapter(dstHost.MessageType, dstHost.MessageFormat);
                if (adapter == null)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.NoHostAdapter);
                }
                // The merchant's channel settings go to the adapter and, for MPGS hosts, to the
                // account lookup.
                FetchMerchantChannelRes merchantChannel = new FetchMerchantChannel().ExecuteOperation(new FetchMerchantChannelReq { Merchant = requestMerchant });
                adapter.Host = dstHost;
                adapter.TransactionMerchant = requestMerchant;
                adapter.TransactionTerminal = requestTerminal;
                adapter.MerchantChannel = merchantChannel;
                adapter.IsWebRequest = requestParameter.IsWebRequest;
                adapter.RequestLanguage = RequestLanguage;

                ExternalRequestBase externalRequest = adapter.ConvertToExternalRequest(requestParameter, dstHost.MessageFormat);
                // The host's request is masked before it is kept, as the internal request was.
                ExternalRequest = MaskCard(externalRequest.ToString(), requestParameter);

                AdditionalConfigurations additionalConfigurations = null;
                // Only MPGS hosts get account settings; any other host is sent the message with
                // null additional configurations.
                if (dstHost.MessageFormat == MessageFormat.MPGS)
                {
                    additionalConfigurations = ComposeMPGSConfg(requestParameter, merchantChannel);
                }
                ExternalResponseBase externalResponse = dstHost.SendMessage(externalRequest, additionalConfigurations);
                // A null answer is reported as a failure to send to the host.
                if (externalResponse == null)
                {
                    throw new SOLRANEXSystemException(GetErrorMessage(ErrorMessagesEnum.FailedToSendMessageToHost));
                }
                ExternalResponse = MaskCard(externalResponse.ToString(), requestParameter);
                // The adapter fills the response from the host's answer; ComposeTransaction reads
                // ActionCode, ApprovalCode, RetrievalRefNr and DateTime from it, so this must come
                // before the transaction is stored.
                adapter.ConvertFromExternalResponse(externalResponse, responseParameter);

                // The transaction is stored whatever action code the host returned; its id becomes
                // the response's SystemReference and, through transactionId, the log's transaction
                // log id.
                transactionId = TransactionDBHelper.SaveTransaction(ComposeTransaction(requestParameter, responseParameter));
                responseParameter.SystemReference = transactionId;
                responseParameter.HostID = dstHost.HostID;
                responseParameter.CardAcceptorIDcode = requestParameter.CardAcceptorIDcode;
                responseParameter.CardAcceptorTerminalID = requestParameter.CardAcceptorTerminalID;
                responseParameter.DateTimeLocalTrxn = requestParameter.DateTimeLocalTrxn;
                responseParameter.AmountTrxn = requestParameter.AmountTrxn;
                responseParameter.PAN = CardNumber(requestParameter).MaskCard();

                InternalResponse = JsonConvert.SerializeObject(responseParameter);
                // Saved after the transaction so that the log links to it.
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);
            }
            catch (Exception ex)
            {
                // Any failure, from a check or from a step above, ends here and is answered in the
                // response rather than thrown.
                string errorMessage;
                if (ex.Message.Equals(MwServerConstants.InvalidRequest))
                {
                    // Business failures of the checks, such as a replayed request or an unknown or
                    // unlinked terminal, show their own message; missing fields, a wrong hash or a
                    // non-numeric merchant or terminal id show the generic invalid-request
                    // message.
                    errorMessage = validationEx is SOLRANEXBusinessException ? validationEx.Message : GetErrorMessage(ErrorMessagesEnum.InvalidRequestMessage);
                }
                else if (ex is SOLRANEXBusinessException)
                {
                    // Business errors raised in Execute, such as no route or no MPGS account, pass
                    // their message through.
                    errorMessage = ex.Message;
                }
                else
                {
                    // Every other exception, including a failed send or a host without an adapter,
                    // gets the generic internal-error message.
                    errorMessage = GetErrorMessage(ErrorMessagesEnum.InternalServerError);
                }
                // The action code is InternalError for every failure, whatever its message.
                responseParameter.MWActionCode = Convert.ToString((int)ActionCodes.InternalError);
                responseParameter.MWMessage = errorMessage;
                responseParameter.Message = errorMessage;
                InternalResponse = JsonConvert.SerializeObject(responseParameter);
                // The error response is logged first, with the exceptions the checks collected, so
                // that the exception below can be linked to this log's id.
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);

                // A positive ticket is put before the message in the ErrorTicketFormat form,
                // followed by a colon; a ticket of 0 or less leaves the message as it is.
                long errorTicket = LogManager.LogException(ex, currCommunicationLog);
                if (errorTicket > 0)
                {
                    errorMessage = string.Format(MwServerConstants.ErrorTicketFormat, errorTicket) + ":" + errorMessage;
                    responseParameter.MWMessage = errorMessage;
                    responseParameter.Message = errorMessage;
                    // Only when a log was saved is the ticketed response encrypted with RC5 and
                    // passed with that log's id.
                    if (currCommunicationLog > 0)
                    {
                        string encryptedMessage = RC5DataEncryption.EncryptData(JsonConvert.SerializeObject(responseParameter));
                        LogManager.LogCommunicationMessageAsync(null, encryptedMessage, null, null, 0, null, null, null, null, 0, null, currCommunicationLog, null);
                    }
                }
            }
        }

        #region Routing

        /// <summary>The card number, from the PAN or else from the track 2 data.</summary>
        private static string CardNumber(T requestParameter)
        {
            // A non-blank PAN wins over the track 2 data and is trimmed.
            if (!string.IsNullOrWhiteSpace(requestParameter.PAN))
                return requestParameter.PAN.Trim();
            // Track 2 data is cut at its first '=', 'D' or 'd' and stripped of a leading ';':
            // ";1234567890123456=2512" gives "1234567890123456"; with no separator the whole text
            // is kept, and null gives an empty string.
            string track2 = requestParameter.Track2Data ?? string.Empty;
            int separator = track2.IndexOfAny(new[] { '=', 'D', 'd' });
            return (separator >= 0 ? track2.Substring(0, separator) : track2).TrimStart(';');
        }

        /// <summary>
        /// The host of the card: the route of the merchant's bank for the card's BIN (its first six digits); else the
        /// first of the bank's routed hosts that has the BIN among its BINs; null where there is none.
        /// </summary>
        private HostsCommunicator FindRoute(string cardNumber)
        {
            // Fewer than six characters give no BIN; the check also keeps Substring from throwing.
            if (cardNumber.Length < 6)
                return null;
            string bin = cardNumber.Substring(0, 6);
            var hosts = MWServer.Instance.HostsFactory.HostsList;

            // Routes of the merchant's bank for this BIN are tried in the order returned; a route
            // whose host is not in the factory's list is skipped.
            var routes = TransactionRouteDBHelper.GetTransactionRoutes(bin, requestMerchant.BankId);
            HostsCommunicator host = routes.Select(r => hosts.FirstOrDefault(h => h.HostRefId == r.HostRefId)).FirstOrDefault(h => h != null);
            if (host != null)
                return host;

            // A BIN with any non-digit makes int.Parse throw, which Execute answers as an internal
            // error.
            int binValue = int.Parse(bin, CultureInfo.InvariantCulture);
            // The fallback host must list the BIN among its BINs and also appear among the routes
            // the bank returns when no BIN is given; the first such host in the factory's list
            // wins.
            var binHosts = HostBINsDBHelper.SelectAllHostBIN().Where(b => b.BIN == binValue).Select(b => b.HostRefID).ToList();
            var bankRoutes = TransactionRouteDBHelper.GetTransactionRoutes(null, requestMerchant.BankId).Select(r => r.HostRefId).ToList();
            return hosts.FirstOrDefault(h => binHosts.Contains(h.HostRefId) && bankRoutes.Contains(h.HostRefId));
        }

        /// <summary>The MPGS account of the merchant at the host, for a payment.</summary>
        private MPGSConfigurations ComposeMPGSConfg(T requestParameter, FetchMerchantChannelRes merchantChannel)
        {
            // The account is looked up for the channel's support-services merchant, the merchant's
            // bank (0 where it has none) and the host; finding none is a business error shown to
            // the terminal.
            MPGSAccountVM mpgs = MPGSAccountDBHelper.GetMPGSAccountByMerchantRefIdTxn(merchantChannel.MerchantRefIdForSupportServices,
                requestMerchant.BankId.GetValueOrDefault(), dstHost.HostRefId);
            if (mpgs == null)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.MPGSNotExist);
            }
            // The stored account values are RC4-decrypted; order id and transaction number are new
            // GUIDs in the 32-digit "N" form, and a web request is a manual pay while any other is
            // an authorize.
            return new MPGSConfigurations
            {
                MerchantName = RC4DataEncryption.DecryptData(mpgs.MerchantName),
                URL = RC4DataEncryption.DecryptData(mpgs.URL),
                MPGSUser = RC4DataEncryption.DecryptData(mpgs.UserName),
                MPGSPass = RC4DataEncryption.DecryptData(mpgs.Password),
                OrderId = Guid.NewGuid().ToString("N"),
                TranactionNo = Guid.NewGuid().ToString("N"),
                TrxnType = requestParameter.IsWebRequest ? MPGSConstants.TransactionType.ManualPay : MPGSConstants.TransactionType.Authorize,
                IsWebRequest = requestParameter.IsWebRequest,
                POSEntryMode = requestParameter.POSEntryMode ?? string.Empty,
                MerchantIsAuthCapture = merchantChannel.IsAuthCaptureMPGS,
                MerchantIsAuthCaptureOneShot = merchantChannel.IsAuthCaptureOneShotMPGS,
                IsSubMerchant = mpgs.IsSubMerchant
            };
        }

        #endregion

        /// <summary>The transaction as it is stored: the terminal's request with the host's answer.</summary>
        private Transaction ComposeTransaction(T requestParameter, R responseParameter)
        {
            // Values that do not parse are stored as null rather than failing the save: AmountTrxn
            // "12.50" is stored as 12.50 under the invariant culture, "abc" as null; the amount is
            // stored as sent, with no conversion.
            int responseCode, batchNo;
            decimal amount, rrn;
            short currency;
            return new Transaction
            {
                Date = DateTime.Now,
                Amount = decimal.TryParse(requestParameter.AmountTrxn, NumberStyles.Number, CultureInfo.InvariantCulture, out amount) ? amount : (decimal?)null,
                CurrencyId = short.TryParse(requestParameter.CurrencyCodeTrxn, out currency) ? currency : (short?)null,
                MerchantRefId = requestMerchant.MerchantRefId,
                MerchantId = requestMerchant.MerchantId,
                MerchantName = requestMerchant.MerchantName,
                TerminalNodeId = requestTerminal.NodeId,
                TerminalId = requestTerminal.TerminalId,
                HostRefId = dstHost.HostRefId,
                CardNo = CardNumber(requestParameter).MaskCard(),
                CardHolderName = requestParameter.CardHolderName,
                STAN = requestParameter.SystemTraceNr,
                BatchNo = int.TryParse(requestParameter.BatchID, out batchNo) ? batchNo : (int?)null,
                PosConditionCode = requestParameter.POSCondCode,
                ResponseCode = int.TryParse(responseParameter.ActionCode, out responseCode) ? responseCode : (int?)null,
                AuthCode = responseParameter.ApprovalCode,
                RRN = decimal.TryParse(responseParameter.RetrievalRefNr, out rrn) ? rrn : (decimal?)null,
                ExternalReceiptNo = responseParameter.RetrievalRefNr,
                HostDate = responseParameter.DateTime,
                ApplicationId = requestParameter.ApplicationID,
                ApplicationName = requestParameter.ApplicationName,
                ApplicationLabel = requestParameter.ApplicationLabel,
                Mobile = requestParameter.MobileNo,
                Email = requestParameter.email,
                Lat = requestParameter.Lat,
                Lng = requestParameter.Lng,
                OrderId = requestParameter.OrderId,
                TxnTypeId = (int)TransactionType(requestParameter.ProcessingCode)
            };
        }

        /// <summary>
        /// PC020000 maps to VoidSale, PC200000 to Refund, and every other code, unknown ones
        /// included, to Sale.
        /// </summary>
        private static TransactionTypeLookup TransactionType(string processingCode)
        {
            switch (processingCode)
            {
                case ProcessingCodeConstants.PC020000:
                    return TransactionTypeLookup.VoidSale;
                case ProcessingCodeConstants.PC200000:
                    return TransactionTypeLookup.Refund;
                default:
                    return TransactionTypeLookup.Sale;
            }
        }

        /// <summary>A message as the logs keep it: the card number and track 2 data masked.</summary>
        private static string MaskCard(string message, T requestParameter)
        {
            if (string.IsNullOrEmpty(message))
                return message;
            string cardNumber = CardNumber(requestParameter);
            // Track 2 is replaced first: once its card number were masked, the track would no
            // longer match and the rest of its data would stay in the message.
            if (!string.IsNullOrEmpty(requestParameter.Track2Data))
                message = message.Replace(requestParameter.Track2Data, cardNumber.MaskCard());
            // string.Replace throws on an empty search value, so the length check keeps an empty
            // card number away from it; numbers of ten characters or fewer are left unmasked.
            if (cardNumber.Length > 10)
                message = message.Replace(cardNumber, cardNumber.MaskCard());
            return message;
        }

        #region Validation Methods

        /// <summary>
        /// Collects every missing field's name behind a leading comma and throws once; Trim(',')
        /// drops that comma, so two missing fields read as "A,B" in RequestFieldsRequiredError.
        /// </summary>
        private bool ValidateRequiredFields(T transaction)
        {
            try
            {
                string invalidFields = string.Empty;
                if (string.IsNullOrWhiteSpace(transaction.CardAcceptorIDcode))
                {
                    invalidFields += "," + MwServerConstants.CardAcceptorIDcode;
                }
                if (string.IsNullOrWhiteSpace(transaction.CardAcceptorTerminalID))
                {
                    invalidFields += "," + MwServerConstants.CardAcceptorTerminalID;
                }
                if (string.IsNullOrWhiteSpace(transaction.DateTimeLocalTrxn))
                {
                    invalidFields += "," + MwServerConstants.DateTimeLocalTrxn;
                }
                if (string.IsNullOrWhiteSpace(transaction.MessageTypeID))
                {
                    invalidFields += "," + MwServerConstants.MessageTypeID;
                }
                if (string.IsNullOrWhiteSpace(transaction.ProcessingCode))
                {
                    invalidFields += "," + MwServerConstants.ProcessingCode;
                }
                if (string.IsNullOrWhiteSpace(transaction.AmountTrxn))
                {
                    invalidFields += "," + MwServerConstants.AmountTrxn;
                }
                // Either a PAN or track 2 data is enough; only both missing is reported, under the
                // PAN name.
                if (string.IsNullOrWhiteSpace(transaction.PAN) && string.IsNullOrWhiteSpace(transaction.Track2Data))
                {
                    invalidFields += "," + MwServerConstants.PAN;
                }
                // SecureHash is required only when the SecureHashEnabled parameter is true.
                if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled) && string.IsNullOrWhiteSpace(transaction.SecureHash))
                {
                    invalidFields += "," + MwServerConstants.SecureHash;
                }
                if (!string.IsNullOrWhiteSpace(invalidFields))
                {
                    throw new SOLRANEXSystemException(string.Format(MwServerConstants.RequestFieldsRequiredError, invalidFields.Trim(',')));
                }
                return true;
            }
            catch (Exception ex)
            {
                // The failure is kept for Execute and logged at once with log id 0, as no
                // communication log id is known yet.
                validationEx = ex;
                LogManager.LogException(ex, 0);
                return false;
            }
        }

        private bool ValidateRequestReplay(string terminalId, string requestDateTime)
        {
            try
            {
                decimal parsedTerminalId;
                // An id that does not parse leaves parsedTerminalId at 0, and the replay check
                // runs with that.
                decimal.TryParse(terminalId, out parsedTerminalId);
                // A request that the log check reports for this terminal and local date-time is
                // refused as already executed.
                if (CommunicationLogDBHelper.CheckRequestReplay(parsedTerminalId, requestDateTime))
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.RequestAlreadyExecuted);
                }
                return true;
            }
            catch (Exception ex)
            {
                validationEx = ex;
                LogManager.LogException(ex, 0);
                return false;
            }
        }

        private bool ValidateRequestSecureHash(T transaction)
        {
            try
            {
                // The hash covers only these four fields, composed by SecureHashGenerator and
                // keyed with TerminalSecretKey.
                var requestParameters = new Dictionary<string, string>
                {
                    { MwServerConstants.TID, transaction.CardAcceptorTerminalID },
                    { MwServerConstants.MID, transaction.CardAcceptorIDcode },
                    { MwServerConstants.AmountTrxn, transaction.AmountTrxn },
                    { MwServerConstants.DateTimeLocalTrxn, transaction.DateTimeLocalTrxn }
                };
                string secureHash;
                try
                {
                    secureHash = SecureHash.GenerateSecureHash(SecureHashGenerator.ComposeData(requestParameters), MwServerConstants.TerminalSecretKey);
                }
                catch (Exception exHashGenerator)
                {
                    // The generator's own exception is kept for the log, and validationEx becomes
                    // SecureHashError instead.
                    ListExceptionDetails.Add(new ExceptionDetails(exHashGenerator));
                    throw new SOLRANEXSystemException(MwServerConstants.SecureHashError);
                }
                // An ordinal, case-sensitive comparison: a hash that differs only in letter case
                // fails.
                if (transaction.SecureHash != secureHash)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Unlike the first two checks, this one logs nothing at once; its exceptions wait
                // in ListExceptionDetails for the communication log.
                validationEx = ex;
                ListExceptionDetails.Add(new ExceptionDetails(ex));
                return false;
            }
        }

        /// <summary>The terminal, its merchant and their link; the merchant's terminals must be active, and the terminal too.</summary>
        private bool ValidateTerminalWithMerchant(T transaction)
        {
            try
            {
                // A merchant or terminal id that is not a number makes Convert.ToDecimal throw,
                // which ends as the generic invalid-request message rather than a business one.
                requestMerchant = MerchantDBHelper.GetMerchantByMerchantId(Convert.ToDecimal(transaction.CardAcceptorIDcode));
                if (requestMerchant == null)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.MerchantNotExistsError);
                }
                requestTerminal = TerminalDBHelper.GetTerminalByTerminalId(Convert.ToDecimal(transaction.CardAcceptorTerminalID));
                if (requestTerminal == null)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotExistsError);
                }
                TerminalMerchant terminalMerchant = TerminalMerchantDBHelper.GetTerminalMerchantByNodeId(requestTerminal.NodeId, requestMerchant.MerchantRefId);
                if (terminalMerchant == null)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotMerchant);
                }
                if (!requestMerchant.IsTerminalsActive)
                {
                    throw new SOLRANEXBusinessException(GetErrorMessage(ErrorMessagesEnum.TerminalMerchantInactive));
                }
                if ((TerminalStatus)requestTerminal.Status != TerminalStatus.Active)
                {
                    throw new SOLRANEXBusinessException(GetErrorMessage(ErrorMessagesEnum.TerminalDisabled));
                }
                return true;
            }
            catch (Exception ex)
            {
                validationEx = ex;
                ListExceptionDetails.Add(new ExceptionDetails(ex));
                return false;
            }
        }

        #endregion
    }
}
