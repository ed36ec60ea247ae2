/*
 * Handles a wallet transaction in stages that share state through fields. ValidateRequest and
 * BeforeExecute run the checks in turn: required fields, replay, secure hash when enabled, then
 * merchant and terminal. Each check catches its own failure into validationEx and returns false,
 * and once one fails the later checks are skipped. Execute turns a failed check into an
 * invalid-request error; otherwise it posts the amount with fee and tip to the shadow balance and
 * stores the transaction. Both outcomes end in a response with an action code and a message, saved
 * to the communication log, and failures are also written to the exception log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.Framework.core;
using Common.Message.PWMSMessages;
using Framework.Core;
using Framework.Manager;
using Newtonsoft.Json;
using SOLRANEX.DBHelper;
using SOLRANEX.Security;
using SOLRANEX.Utilities;

namespace SOLRANEX.TransactionManagement
{
    public class ExecuteWallet : ExecuteWallet<WalletTrxnReq, WalletTrxnRes>
    {
    }

    /// <summary>
    /// A wallet transaction that the PWMS wallet host made on a merchant's terminal: checked against the merchant and
    /// the terminal, posted to the merchant's shadow balance and stored as a transaction, with its communication log.
    /// The service code gives the kind of transaction (a wallet message, type 700, of that processing code).
    /// </summary>
    public class ExecuteWallet<T, R> : CubeOperationBase<T, R>
        where T : WalletTrxnReq, new()
        where R : WalletTrxnRes, new()
    {
        /// <summary>
        /// Set by SaveCommunicationLogsAndExceptionLogs and passed to LogException, so the
        /// exception log refers to the communication log entry.
        /// </summary>
        private long currCommunicationLog = 0;
        /// <summary>
        /// Stays 0 until the transaction is stored, and FillCommunicationLogObj links the log to it
        /// only when it is positive.
        /// </summary>
        private long transactionId = 0;
        /// <summary>
        /// Starts false and is carried from check to check, and once it is false no later check
        /// runs.
        /// </summary>
        private bool isRequestValid = false;
        /// <summary>
        /// Holds the exception of the check that failed, which becomes the inner exception of the
        /// error Execute throws.
        /// </summary>
        private Exception validationEx = null;
        /// <summary>
        /// Set by ValidateTerminalWithMerchant, possibly before a later check there fails, and read
        /// by Execute and the communication log.
        /// </summary>
        private Merchant requestMerchant = null;
        private Terminal requestTerminal = null;

        public override CommunicationLog FillCommunicationLogObj(T request)
        {
            // Merchant and terminal may not be loaded when a check fails early, so both are read
            // with ?. and may be null.
            return new CommunicationLog
            {
                RequestDateTime = request.DateTimeLocalTrxn,
                MerchantRefId = requestMerchant?.MerchantRefId,
                TerminalNodeId = requestTerminal?.NodeId,
                TransactionLogId = transactionId > 0 ? transactionId : (long?)null
            };
        }

        protected override void ValidateRequest(T requestParameter)
        {
            isRequestValid = ValidateRequiredFields(requestParameter);
        }

        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            // FillInternalRequest runs before the checks, whether or not the required fields
            // passed.
            FillInternalRequest(requestParameter);
            if (isRequestValid)
                isRequestValid = ValidateRequestReplay(requestParameter.CardAcceptorTerminalID, requestParameter.DateTimeLocalTrxn);
            // The hash is checked only when the configuration enables it, and the same setting
            // makes SecureHash a required field.
            if (isRequestValid && SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled))
                isRequestValid = ValidateRequestSecureHash(requestParameter);
            // Merchant and terminal are loaded last, so both are still null when an earlier check
            // failed.
            if (isRequestValid)
                isRequestValid = ValidateTerminalWithMerchant(requestParameter);
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            try
            {
                if (!isRequestValid)
                {
                    // Its message is the generic invalid request, so the caller sees that text
                    // whichever check failed; the specific reason stays in the inner exception and
                    // the logs.
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest, validationEx);
                }

                int processingCode = TransactionTypeUtility.GetProcessingCode(requestParameter.ServiceCode);
                TransactionAction action = TransactionTypeUtility.MapTransactionAction(MessageTypeConstants.MT700, processingCode);
                // The type id of the wallet message with this processing code, as found by
                // WalletTransactionTypeId.
                int transactionTypeId = WalletTransactionTypeId(processingCode);

                // The balance moves by amount, fee and tip together, e.g. 100 + 2 + 5 = 107, while
                // the stored transaction carries the amount alone, 100.
                UpdateShadowBalance shadowBalance = ShadowBalanceDBHelper.UpdateShadowBalance(new ShadowBalanceReq
                {
                    MerchantRefId = requestMerchant.MerchantRefId,
                    TrxnAmount = requestParameter.AmountTrxn + requestParameter.FeeAmount + requestParameter.TipAmount,
                    TrxnAction = (int)action,
                    TransactionType = transactionTypeId,
                    CheckBalanceWithWithdrawal = true,
                    BankId = requestMerchant.BankId
                });
                // A refused or missing balance result throws a business exception, whose message
                // the catch passes through to the caller.
                if (shadowBalance == null || !shadowBalance.TrxnStatus)
                {
                    throw new SOLRANEXBusinessException(string.Format(MwServerConstants.ShadowBalanceRefused,
                        shadowBalance == null ? string.Empty : ((TransactionLimitStatus)shadowBalance.TransactionLimitStatus).ToString()));
                }

                int currencyCode;
                // The currency code is taken as a number when it parses and left null otherwise,
                // and the PWMS transaction id goes into the extra information.
                transactionId = StoreCashTransaction(requestParameter.AmountTrxn, requestMerchant, requestTerminal,
                    requestParameter.ReferenceNumber, requestParameter.SenderMobileNumber,
                    extraInformation: Convert.ToString(requestParameter.PWMSTxnId), cardHolderName: requestParameter.SenderName,
                    transactionType: (TransactionTypeLookup)transactionTypeId, orderId: requestParameter.OrderId,
                    currencyCode: int.TryParse(requestParameter.CurrencyCodeTrxn, out currencyCode) ? currencyCode : (int?)null);

                responseParameter.ReferenceNumber = transactionId;
                responseParameter.MWActionCode = ((byte)MWActionCodes.Success).ToString();
                responseParameter.MWMessage = MWActionCodes.Success.ToString();
                // The response is serialized into InternalResponse before the communication log is
                // saved, so the log holds it.
                InternalResponse = JsonConvert.SerializeObject(responseParameter);
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);
            }
            catch (Exception ex)
            {
                string responseMessage;
                responseParameter.MWActionCode = ((byte)MWActionCodes.Fail).ToString();
                // Matched by message text, so any exception carrying the invalid-request constant
                // gets the generic invalid-request text.
                if (ex.Message.Equals(MwServerConstants.InvalidRequest))
                {
                    responseMessage = GetErrorMessage(ErrorMessagesEnum.InvalidRequest);
                }
                else if (ex is SOLRANEXBusinessException)
                {
                    // Business exceptions, such as a refused balance, pass their own message
                    // through, while all other exceptions get the general error text.
                    responseMessage = ex.Message;
                }
                else
                {
                    responseMessage = GetErrorMessage(ErrorMessagesEnum.GeneralSysErrorMessage);
                }
                responseParameter.MWMessage = responseMessage;
                InternalResponse = JsonConvert.SerializeObject(responseParameter);
                // The communication log is saved first because its id ties the exception log entry
                // to it.
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);

                long lastExceptionLogID = LogManager.LogException(ex, currCommunicationLog);
                // When the exception was logged, its log id is put before the message as a ticket
                // the caller can quote.
                if (lastExceptionLogID > 0)
                {
                    responseParameter.MWMessage = string.Format(MwServerConstants.ErrorTicketFormat, lastExceptionLogID) + ":" + responseMessage;
                }
            }
        }

        /// <summary>The transaction type (lookup id) of the wallet message of this processing code; 0 when none is.</summary>
        private static int WalletTransactionTypeId(int processingCode)
        {
            // Distinct skips lookup ids that appear under more than one key, and the first id that
            // maps to MT700 with the same processing code wins.
            foreach (int lookUpId in TransactionTypeUtility.TransactionTypeLookupList().Values.Distinct())
            {
                int messageTypeId = 0;
                int? lookUpProcessingCode = null;
                bool? isOffline = null;
                TransactionTypeUtility.MapTransactionType(lookUpId, ref messageTypeId, ref lookUpProcessingCode, ref isOffline);
                if (messageTypeId == MessageTypeConstants.MT700 && lookUpProcessingCode == processingCode)
                    return lookUpId;
            }
            return 0;
        }

        private bool ValidateRequestReplay(decimal terminalId, string requestDateTime)
        {
            try
            {
                // A request with the same terminal id and local date-time as one already logged is
                // taken as a replay and refused.
                if (CommunicationLogDBHelper.CheckRequestReplay(terminalId, requestDateTime))
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.RequestAlreadyExecuted);
                }
                return true;
            }
            catch (Exception ex)
            {
                // The exception is kept instead of thrown, so the failure reaches Execute as its
                // inner exception and is listed in the operation's exception details.
                validationEx = ex;
                ListExceptionDetails.Add(new ExceptionDetails(ex));
            }
            return false;
        }

        private bool ValidateRequiredFields(T request)
        {
            try
            {
                // Each missing field adds a comma and its name, and the leading comma is trimmed
                // off, so two missing fields give their names joined by one comma.
                string missedFields = string.Empty;
                if (string.IsNullOrWhiteSpace(request.ServiceCode))
                {
                    missedFields += "," + MwServerConstants.ServiceCode;
                }
                // Terminal id, merchant code and amount count as missing when they are zero or
                // negative.
                if (request.CardAcceptorTerminalID <= 0)
                {
                    missedFields += "," + MwServerConstants.CardAcceptorTerminalID;
                }
                if (request.CardAcceptorIDcode <= 0)
                {
                    missedFields += "," + MwServerConstants.CardAcceptorIDcode;
                }
                if (string.IsNullOrWhiteSpace(request.DateTimeLocalTrxn))
                {
                    missedFields += "," + MwServerConstants.DateTimeLocalTrxn;
                }
                if (request.AmountTrxn <= 0)
                {
                    missedFields += "," + MwServerConstants.AmountTrxn;
                }
                if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled) && string.IsNullOrWhiteSpace(request.SecureHash))
                {
                    missedFields += "," + MwServerConstants.SecureHash;
                }

                if (!string.IsNullOrWhiteSpace(missedFields))
                {
                    // A system exception whose message names the missing fields, caught below like
                    // every other check failure.
                    throw new SOLRANEXSystemException(string.Format(MwServerConstants.RequestFieldsRequiredError, missedFields.Trim(',')));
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

        /// <summary>The host signs the terminal, the merchant and the time of the request with the key it shares with us.</summary>
        private bool ValidateRequestSecureHash(T transaction)
        {
            try
            {
                // The hash covers only the terminal id, the merchant code and the local date-time.
                var data = new Dictionary<string, string>
                {
                    { MwServerConstants.CardAcceptorTerminalID, Convert.ToString(transaction.CardAcceptorTerminalID) },
                    { MwServerConstants.CardAcceptorIDcode, Convert.ToString(transaction.CardAcceptorIDcode) },
                    { MwServerConstants.DateTimeLocalTrxn, transaction.DateTimeLocalTrxn }
                };
                // The sent hash is compared as an exact string against one computed with the
                // shared secret key.
                if (transaction.SecureHash != SecureHash.GenerateSecureHash(SecureHashGenerator.ComposeData(data), CubePwmsSecretKey))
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

        /// <summary>The merchant and the terminal exist, the terminal is the merchant's (its primary) and the merchant has a bank.</summary>
        private bool ValidateTerminalWithMerchant(T transaction)
        {
            try
            {
                // The merchant is found by CardAcceptorIDcode, and the terminal below by
                // CardAcceptorTerminalID.
                requestMerchant = MerchantDBHelper.GetMerchantByMerchantId(transaction.CardAcceptorIDcode);
                if (requestMerchant == null)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.MerchantNotExistsError);
                }
                // A wallet account is required only when the environment name is Production, so
                // elsewhere a merchant without one passes.
                if (requestMerchant.WalletAccountId == null &&
                    Common.Constants.Resources.SOLRANEX_App_GlobalResources.EnvironmentName.Equals(EnvironmentName.Production.ToString()))
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.MerchantNotWallet);
                }

                requestTerminal = TerminalDBHelper.GetTerminalByTerminalId(transaction.CardAcceptorTerminalID);
                if (requestTerminal == null)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotExistsError);
                }

                TerminalMerchant terminalMerchant = TerminalMerchantDBHelper.GetTerminalMerchantByNodeId(requestTerminal.NodeId, requestMerchant.MerchantRefId);
                // The terminal must be linked to this merchant as its primary link, and a
                // non-primary link is refused.
                if (terminalMerchant == null || !terminalMerchant.IsPrimary)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotMerchant);
                }
                // The bank id is needed because Execute posts to the shadow balance under the
                // merchant's bank.
                if (requestMerchant.BankId == null)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.InvalidMerchantBank);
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
    }
}
