using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.CubeMessages;
using Common.Message.Framework.core;
using Common.Message.IntegrationMessages;
using Common.Message.IntegrationMessages.Invoice;
using Common.Message.mVisaMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using Hangfire;
using Hangfire.Server;
using Newtonsoft.Json;
using SOLRANEX.Adapters;
using SOLRANEX.DBHelper;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.ISOEngine;
using SOLRANEX.Security;
using SOLRANEX.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Constants;
using Framework.Manager;
using SOLRANEX.Adapters;
using SOLRANEX.DBHelper;
using SOLRANEX.Security;
using SOLRANEX.Utilities;
using Common.DbPropertyLayer;
using Common.Message.CubeMessages;
using Common.Message.IntegrationMessages;
using Common.Message.Framework.core;
using Common.Message.BalanceManagement;
using SOLRANEX.ISOEngine;

namespace SOLRANEX.mVisaManagement
{
    /// <summary>
    /// Base class for all payment services root by mVisa002
    /// </summary>
    /// <typeparam name="T">Custom Request Message class root by mVisa002</typeparam>
    /// <typeparam name="R">Custom Response Message class root by mVisa002</typeparam>
    public abstract class P2MReversalBase<T, R> : TransformOperationBase<T, R>
        where T : P2MReversalmVisaReq, new() where R : P2MReversalmVisaRes, new()
    {
        #region Fields
        /// <summary>
        /// Indicates whether the shadow balance has been updated for the current transaction
        /// </summary>
        protected bool isShadowUpdated;
        /// <summary>
        /// Set by StoreTransaction and read by the background notification task in Execute.
        /// </summary>
        private string MaskedCardNo;
        private string ConsumerPan;
        protected string _ExternalResponse;
        protected string _ExternalRequest;
        /// <summary>
        /// A <see cref="Common.DbPropertyLayer.Merchant"/> object that holds merchant profile without Aggregator profile
        /// </summary>
        protected Merchant merchant { get; set; }
        /// <summary>
        /// A <see cref="Common.DbPropertyLayer.Terminal"/> object that holds terminal profile without Aggregator profile
        /// </summary>
        protected Terminal terminal { get; set; }
        /// <summary>
        /// The action code to be returned to the channel provider
        /// </summary>
        protected string ActionCodeForResponse { get; set; }
        protected virtual string ExternalResponseLogDateTime { get; set; }
        /// <summary>
        /// The response message sent back to the channel provider, stamping the time it was set
        /// </summary>
        protected virtual string ExternalResponse
        {
            get
            {
                return _ExternalResponse;
            }
            set
            {
                // The timestamp uses local time on a 12-hour clock with an AM/PM marker, taken
                // when the value is assigned, not when it is logged.
                ExternalResponseLogDateTime = DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt");
                _ExternalResponse = value;
            }
        }
        protected virtual string ExternalRequestLogDateTime { get; set; }
        /// <summary>
        /// The request message received from the channel provider, stamping the time it was set
        /// </summary>
        protected virtual string ExternalRequest
        {
            get
            {
                return _ExternalRequest;
            }
            set
            {
                ExternalRequestLogDateTime = DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt");
                _ExternalRequest = value;
            }
        }
        /// <summary>
        /// Field <c>merchantChannel</c> represents <see cref="Common.Message.Framework.core.FetchMerchantChannelRes"/> object 
        /// , holds the merchant operation channel information and SMS & Notification configurations.
        /// </summary>
        protected FetchMerchantChannelRes merchantChannel = null;
        /// <summary>
        /// Field <c>mVisaTransaction</c> represents <see cref="Common.DbPropertyLayer.mVisaTransaction"/> object that represents mVisa transaction
        /// </summary>
        protected mVisaTransaction mVisaTransaction = null;
        /// <summary>
        /// Field <c>txnId</c> represents long integer represents the cube transaction id in the system
        /// </summary>
        protected long txnId = 0;

        /// <summary>
        /// Field <c>qrOrder</c> represents <see cref="Common.DbPropertyLayer.QROrder"/> object that represents payment order information in case of going Invoice cloud stack
        /// </summary>
        protected QROrder qrOrder = null;

        /// <summary>
        /// Field <c>MessageTypeID</c> represents all derived classes must implement this property to define the Core MVISA system Message Type Id for different services
        /// </summary>
        protected abstract string MessageTypeID { get; }

        /// <summary>
        /// Represents a operation name <c>ServiceName</c> that must be implemented by all derived classes to identifying responses. 
        /// </summary>
        protected abstract string ServiceName { get; }

        #endregion

        #region Methods
        /// <summary>
        /// Main overridden function to be implemented for any service root by mVisa002 , 
        /// its derived classes must call this method and provide derived message class <see cref="Framework.Core.TransformOperationBase{T,R}.RequestMessageBuffer"/>
        /// in return a corresponding response message buffer to the caller with its derived response message <see cref="Framework.Core.TransformOperationBase{T,R}.ResponseMessageBuffer"/>
        /// </summary>
        /// <param name="requestParameter">A derived transfort message buffer passed to this function to be read and processed</param>
        /// <param name="responseParameter">A derived transform response message that will be encoded as a message buffer to be passed to the caller software</param>
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // Holds the incoming ISO reversal parsed into cube fields. It is declared outside the
            // try block so the catch block can still use whatever was parsed before a failure.
            ExecuteTransactionRes responseFromExternalResponse = new ExecuteTransactionRes();

            MVISAMessagesAdapter msgAdapter = new MVISAMessagesAdapter();

            // A cube message request instance of transaction that is required to be passed to another services in order to in order to execute the core services functionality.
            ExecuteTransactionReq cubeRequest = new ExecuteTransactionReq();
            // Explicitly setting the default values for request parameters to be communicatable:
            cubeRequest.CardAcceptorIDcode = String.Empty;
            cubeRequest.ApprovalCode = string.Empty;
            // Declared outside the try block so the catch block can pass the stored transaction to
            // ShadowBalanceSuccess.
            var transaction = new Transaction();

            try
            {
                // Assigned through the property before logging: the setter stamps
                // ExternalRequestLogDateTime, and LogExternalRequest reads both values.
                ExternalRequest = requestParameter.IsoMessage.ToString();
                LogExternalRequest();
                msgAdapter.ConvertFromExternalResponse(requestParameter.IsoMessage, responseFromExternalResponse);

                // The advice is recorded by RRN before any validation, so rejected and duplicate
                // reversals are recorded too.
                mVisaAdviceDBHelper.SavemVisaAdvice(new mVisaAdvice() { RRN = responseFromExternalResponse.RetrievalRefNr, CreationDate = DateTime.Now });

                //assign terminal parameter
                cubeRequest.MessageTypeID = MessageTypeID;
                cubeRequest.PAN = responseFromExternalResponse.PAN;
                cubeRequest.ProcessingCode = responseFromExternalResponse.ProcessingCode;
                cubeRequest.AmountTrxn = responseFromExternalResponse.AmountTrxn;
                // Network transmission time as MMddHHmmss. For example, 14:05:09 on the 7th of
                // March gives "0307140509". A missing date gives an empty string.
                cubeRequest.DatetimeTransmission = (responseFromExternalResponse.DateTime != null ? responseFromExternalResponse.DateTime.Value.ToString("MMddHHmmss") : string.Empty);
                cubeRequest.SystemTraceNr = responseFromExternalResponse.SystemTraceNr;
                cubeRequest.AcquiringInstID = responseFromExternalResponse.AcquirerCode;
                cubeRequest.RetrievalRefNr = responseFromExternalResponse.RetrievalRefNr;
                cubeRequest.CardAcceptorTerminalID = responseFromExternalResponse.CardAcceptorTerminalID;
                cubeRequest.CurrencyCodeTrxn = responseFromExternalResponse.CurrencyCode;
                cubeRequest.DateTimeLocalTrxn = responseFromExternalResponse.DateTimeLocalTrxn;
                cubeRequest.MerchantType = responseFromExternalResponse.MerchantType;
                cubeRequest.MerchantName = responseFromExternalResponse.MerchantName;
                cubeRequest.FunctionCode = responseFromExternalResponse.AcquirerCode;
                cubeRequest.field63 = "& 0000200038! 1600016 mVisa merchant  ";
                cubeRequest.MsgReasonCode = responseFromExternalResponse.POSCondCode;
                cubeRequest.B60 = responseFromExternalResponse.B62;
                cubeRequest.POSEntryMode = responseFromExternalResponse.POSEntryMode;
                ValidateTerminalWithMerchant(responseFromExternalResponse);

                //assign merchant information 
                cubeRequest.CardAcceptorNameLocation = merchant.MerchantName;
                // Format "0" prints the numeric ID with no decimals and rounds, so 123.0 gives
                // "123".
                cubeRequest.CardAcceptorIDcode = merchant.MerchantId.ToString("0");

                mVisaTransaction = mVisaTransactionDBHelper.GetmVisaTransactionByReferenceNumber(responseFromExternalResponse.RetrievalRefNr);
                if (mVisaTransaction == null)
                {
                    throw new SOLRANEXBusinessException("Original Transaction not found");
                }

                // A missing TransactionId becomes 0. The lookup must then return null, which is
                // reported as "not found".
                OriginalTransaction = TransactionDBHelper.GetTransaction(mVisaTransaction.TransactionId ?? 0);

                if (OriginalTransaction == null) throw new SOLRANEXBusinessException("Original Transaction not found");

                // Only an approved original, with response code 0, can be reversed.
                if (OriginalTransaction.ResponseCode != 0)
                {
                    throw new SOLRANEXBusinessException("Original Transaction is declined");
                }

                if (OriginalTransaction.IsRefunded)
                {
                    throw new SOLRANEXBusinessException("Original Transaction already refunded!");
                }
                // Amounts compare exactly in the units carried by the message. For example,
                // "000000001500" converts to 1500 and must equal the stored Amount. A non-numeric
                // amount throws here and goes to the catch block.
                if (OriginalTransaction.Amount != Convert.ToDecimal(responseFromExternalResponse.AmountTrxn))
                {
                    throw new SOLRANEXBusinessException("Invalid Reversal Amount");
                }

                // Taken only after every validation has passed. Earlier failures reach the catch
                // block, where removing a key that was never added does nothing.
                if (!TryAddAdviceToQueue(responseFromExternalResponse.RetrievalRefNr))
                {
                    throw new SOLRANEXBusinessException(_transactionReversalInprogress);
                }
                #region Shadow Balance

                // The shadow limit is checked before anything is stored, so a limit failure leaves
                // no transaction record from the approved path.
                decimal TxnAmount = Convert.ToDecimal(responseFromExternalResponse.AmountTrxn);
                ShdadowBalanceLimit(responseFromExternalResponse, TxnAmount);

                #endregion
                // ActionCode has not been assigned on cubeRequest yet in this method.
                // StoreTransaction converts it with Convert.ToInt32, which yields 0 (approved) for
                // a null string.
                transaction = StoreTransaction(responseFromExternalResponse, cubeRequest.ActionCode, mVisaTransaction.TransactionId);
                txnId = transaction.ID;

                // The new transaction ID is returned to the network as the approval code.
                cubeRequest.ApprovalCode = transaction.ID.ToString();

                cubeRequest.ActionCode = MiGSConstants.SuccessActionCode;
                ActionCodeForResponse = cubeRequest.ActionCode;
                // Commits the shadow balance against the stored transaction ID. It needs txnId and
                // the transaction to exist, hence its place after StoreTransaction.
                ShadowBalanceSuccess(responseFromExternalResponse, transaction);
                // The original is marked refunded before the RRN lock is released on the next
                // line. A later reversal with the same RRN is then stopped by the IsRefunded
                // check, not by the queue.
                UpdateOriginalTxnRefund();
                TryRemoveAdviceFromQueue(responseFromExternalResponse.RetrievalRefNr);
                IsoMessageReq responseToExternalResponse = (IsoMessageReq)msgAdapter.ConvertToExternalRequest(cubeRequest, MessageFormat.MVISABinary);
                //Assgin response conext with mVisa message in order to return to the initiater routine to send it back to channel provider.
                responseParameter.ResponseMessageBuffer = responseToExternalResponse.MessageBuffer;

                ExternalResponse = responseToExternalResponse.ToString();
                // Fire-and-forget: the response buffer is already set, so the reply does not wait
                // for order reversal or push notifications. Exceptions must be caught inside,
                // because nothing observes this task.
                Task.Run(() => // Create a parallel thread to notify merchant fitst
                {
                    try
                    {
                        RevertPaymentOrderStatus(responseFromExternalResponse.RetrievalRefNr);
                        // MaskedCardNo and CardHolderName are instance fields filled by
                        // StoreTransaction. This task reads them after Execute has moved on.
                        NotificationHandling(responseFromExternalResponse, transaction.ID, MaskedCardNo, CardHolderName, SOLRANEX.Utilities.TransactionTypeLookup.P2MReversal);
                    }
                    catch (Exception ex)
                    {
                        LogManager.LogException(ex, CurrCommunicationLog);
                    }
                });
            }
            catch (Exception ex)
            {
                try
                {
                    LogManager.LogException(ex, CurrCommunicationLog);
                    // When the failure was the "already in progress" rejection, the RRN entry
                    // belongs to the request still running. Removing it here would let a further
                    // duplicate through.
                    if (ex.Message != _transactionReversalInprogress) { TryRemoveAdviceFromQueue(responseFromExternalResponse.RetrievalRefNr); }
                    // Only failures that set ActionCodeForResponse first change the reply code:
                    // "96" for maintenance mode, "03" for an inactive merchant or terminal. It
                    // already holds the success code once it is set near the end of the try block,
                    // so any other exception is answered with the success action code.
                    if (!string.IsNullOrWhiteSpace(ActionCodeForResponse))
                    {
                        //Validation Error Exception
                        cubeRequest.ActionCode = ActionCodeForResponse;
                    }
                    else
                    {
                        cubeRequest.ActionCode = MiGSConstants.SuccessActionCode;
                    }
                    // isShadowUpdated is set by ShdadowBalanceLimit even when its check fails.
                    // That lets this block settle a reservation that was made before the failure.
                    // It commits only if a transaction was stored and the reply is success;
                    // otherwise it releases the shadow amount.
                    if (isShadowUpdated)
                    {
                        if (txnId > 0 && cubeRequest.ActionCode == MiGSConstants.SuccessActionCode)
                        {
                            ShadowBalanceSuccess(responseFromExternalResponse, transaction);
                        }
                        else
                        {
                            ShadowBalanceFaild(responseFromExternalResponse);
                        }
                    }
                    // A declined record is stored only when merchant and terminal were resolved,
                    // because StoreTransaction dereferences both. txnId == 0 keeps a second record
                    // from being stored when the approved one already exists. mVisaTransaction may
                    // still be null here if the lookup failed.
                    if (merchant != null && terminal != null && !cubeRequest.ActionCode.Equals(MiGSConstants.SuccessActionCode) && txnId == 0)
                    {
                        try
                        {
                            // A failure to store the declined record is logged and swallowed, so
                            // the reply below is still built and sent.
                            transaction = StoreTransaction(responseFromExternalResponse, cubeRequest.ActionCode, mVisaTransaction?.TransactionId);
                        }
                        catch (Exception exStore)
                        {
                            LogManager.LogException(exStore, CurrCommunicationLog);
                        }

                    }
                    IsoMessageReq responseToExternalResponse = (IsoMessageReq)msgAdapter.ConvertToExternalRequest(cubeRequest, MessageFormat.MVISABinary);
                    //Assgin response conext with mVisa message in order to return to the initiater routine to send it back to channel provider.
                    responseParameter.ResponseMessageBuffer = responseToExternalResponse.MessageBuffer;

                    ExternalResponse = responseToExternalResponse.ToString();
                }
                catch (Exception ex1)
                {
                    LogManager.LogException(ex1, CurrCommunicationLog);
                }
            }
            // Runs on both the success and the failure path, after the response text has been
            // assigned.
            LogExternalResponse();
        }
        /// <summary>
        /// An overridable routine the common steps required to validate mVisa merchant . 
        /// </summary>
        /// <param name="request">The parameter <c>request</c> represents the <see cref="Common.Message.CubeMessages.ExecuteTransactionRes"/> object that holds the merchant information to be validated.</param>
        /// <returns>Boolean true as a result of successful merchant validation</returns>
        /// <exception cref="SOLRANEXBusinessException">Throws SOLRANEXBusinessException in case of faild to validate the requester</exception>
        protected bool ValidateTerminalWithMerchant(ExecuteTransactionRes request)
        {
            // Maintenance mode applies only when the parameter exists and parses as a boolean true
            // ("true" or "True"). Any other value lets processing continue.
            bool maintenanceMode;
            ConfParameter objConfParameter = SysConfigurationManager.GetMaintenanceMode();
            if (objConfParameter != null && Boolean.TryParse(objConfParameter.ParamValue, out maintenanceMode) && maintenanceMode)
            {
                // Set before throwing so the catch block in Execute replies with "96" instead of
                // the success code.
                ActionCodeForResponse = "96";
                throw new SOLRANEXBusinessException(GetErrorMessage(ErrorMessagesEnum.FailedToSendMessageToHost, CUBELang.English));
            }
            // The PAN field of the reversal carries the merchant's mVisa account ID, not a
            // consumer card.
            var mVisaAccountId = request.PAN;

            if (string.IsNullOrWhiteSpace(mVisaAccountId)) { throw new SOLRANEXSystemException("Invalid merchant mVisa account Id"); }

            // Terminals are looked up by the encrypted form of the account ID.
            var EncryptedPWMSAccountId = RC4DataEncryption.EncryptData(mVisaAccountId);

            this.terminal = TerminalDBHelper.GetTerminalBymVisaAccountId(EncryptedPWMSAccountId);
            // The terminal must exist, be flagged for mVisa and not be suspended for mVisa.
            if (this.terminal == null || !this.terminal.IsMVisa || this.terminal.SuspendmVisa) { throw new SOLRANEXSystemException("Invalid terminal"); }

            var assignedTerminals = TerminalMerchantDBHelper.GetTerminalMerchantByNodeId(terminal.NodeId);

            if (assignedTerminals == null) { throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotMerchant); }

            // Only the primary terminal-merchant assignment decides which merchant the reversal
            // belongs to.
            var terminalPriority = assignedTerminals.FirstOrDefault(tm => tm.IsPrimary);

            if (terminalPriority == null) { throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotMerchant); }

            this.merchant = MerchantDBHelper.GetMerchant(terminalPriority.MerchantRefId);

            if (merchant == null) { throw new SOLRANEXSystemException("Invalid merchant"); }

            FetchMerchantChannel operationFetchMerchantChannel = new FetchMerchantChannel();
            this.merchantChannel = operationFetchMerchantChannel.ExecuteOperation(new FetchMerchantChannelReq() { Merchant = merchant });

            if (!merchantChannel.IsmVisa)
            {
                throw new SOLRANEXBusinessException("Invalid merchant");
            }

            // A merchant without a bank falls back to bank ID 0. Bank 0 must have no mVisa-enabled
            // configuration for this merchant to pass.
            BankConfiguration bankConfiguration = CacheManager.Instance.GetBankConfiguration(merchant.BankId ?? 0);

            // The bank must have both the mVisa flag and the digital QR flag enabled.
            if (bankConfiguration == null || !bankConfiguration.DigQR_IsmVisa || !bankConfiguration.IsDigQR)
            {
                throw new SOLRANEXBusinessException("Invalid Bank");
            }

            CheckActivityMerchantAndTerminal checkActivityMerchantAndTerminal = new CheckActivityMerchantAndTerminal();
            CheckActivityMerchantAndTerminalRes merchantAndTerminalRes = checkActivityMerchantAndTerminal.ExecuteOperation(new CheckActivityMerchantAndTerminalReq()
            {
                CurrentMerchant = merchant,
                CurrentTerminal = this.terminal,
                CheckForChannel = TransactionChannel.mVisa
            });
            if (!merchantAndTerminalRes.IsValid)
            {
                // Set before throwing so the reply carries "03" for an inactive merchant or
                // terminal.
                ActionCodeForResponse = "03";
                throw new SOLRANEXBusinessException(GetErrorMessage(ErrorMessagesEnum.DigitalMerchantisNotActive, CUBELang.English));
            }
            return true;
        }
        /// <summary>
        /// Log Request message into Communication log database
        /// </summary>
        protected virtual void LogExternalRequest()
        {
            try
            {
                // Sets CurrCommunicationLog, which later exception logs and LogExternalResponse
                // link to. The request text and service name are stored RC5-encrypted, and a blank
                // request is stored as null.
                this.CurrCommunicationLog = LogManager.LogCommunicationMessage(null, null, !string.IsNullOrWhiteSpace(ExternalRequest) ? RC5DataEncryption.EncryptData(ExternalRequest) : null, null, 0
                        , null, null,
                        (int)CommunicationChannel.Server, 37, 0, DateTime.Now.ToString(), 0, RC5DataEncryption.EncryptData(ServiceName), null, null, ExternalRequestLogDateTime);
            }
            catch (Exception ex)
            {
                // Logging must never break processing. On failure, CurrCommunicationLog keeps its
                // previous value.
                LogManager.LogException(ex, 0);
            }
        }
        /// <summary>
        /// Store transaction into transaction database by constracting all the required data from the valid parameters provided
        /// </summary>
        /// <param name="response">a <see cref="Common.Message.CubeMessages.ExecuteTransactionRes"/> object representing request details from channel provider</param>
        /// <param name="actionCode">A string <c>actionCode</c> represents the response code stored for the transaction.</param>
        /// <param name="originalTxnId">An optional <c>originalTxnId</c> param that used to represent the original transaction being reversed</param>
        /// <returns>An instance of <see cref="Common.DbPropertyLayer.Transaction"/> result represents the persisited transaction</returns>
        protected Transaction StoreTransaction(ExecuteTransactionRes response, string actionCode, long? originalTxnId = null)
        {
            // Needs merchant and terminal to be resolved. Int16.Parse throws on a non-numeric
            // currency code or one above 32767; "818" gives 818. The action code becomes the
            // numeric response code, so "00" gives 0 and "96" gives 96.
            var transaction = new Transaction
            {
                Date = DateTime.Now,
                Amount = Convert.ToDecimal(response.AmountTrxn),
                MerchantId = merchant.MerchantId,
                MerchantRefId = merchant.MerchantRefId,
                TerminalId = terminal.TerminalId,
                TerminalNodeId = terminal.NodeId,
                CurrencyId = Int16.Parse(response.CurrencyCode),
                ResponseCode = Convert.ToInt32(actionCode),
                TxnTypeId = (int)TransactionTypeLookup.P2MReversal,
                MerchantName = response.MerchantName,
                ExternalReceiptNo = response.RetrievalRefNr,
                AggregatorId = merchant.AggregatorId,
                OriginalTxnId = originalTxnId
            };

            if (mVisaTransaction != null && !string.IsNullOrWhiteSpace(mVisaTransaction.versions))
            {
                var allTokens = TokenParser.GetAllTokens(mVisaTransaction.versions);
                // Q2 token data is preferred, and P2P token data is used only when no Q2 token is
                // found.
                var tokenData = TokenParser.GetQ2TokenData(allTokens) ?? TokenParser.GetP2PTokenData(allTokens);
                if (tokenData != null)
                {
                    if (!string.IsNullOrWhiteSpace(tokenData.CardNumber))
                    {
                        tokenData.CardNumber = tokenData.CardNumber.Trim();

                        ConsumerPan = tokenData.CardNumber;
                        // Only the masked card number is stored on the transaction.
                        transaction.CardNo = ConsumerPan?.MaskCard();

                    }
                    transaction.CardHolderName = tokenData.Name;
                    CardHolderName = tokenData.Name;
                }
            }

            // These fields feed the background notification in Execute. Without token data,
            // CardHolderName ends up as the transaction's value.
            MaskedCardNo = transaction.CardNo;
            CardHolderName = transaction.CardHolderName;
            TerminalMerchant terminalMerchant = TerminalMerchantDBHelper.GetTerminalMerchantByNodeId(terminal.NodeId).FirstOrDefault();

            if (terminalMerchant != null)
                transaction.MerchantBranchId = terminalMerchant.MerchantBranchId;

            // SaveTransaction returns the new ID, which becomes the system reference.
            transaction.ID = TransactionDBHelper.SaveTransaction(transaction);
            long referenceNumber = transaction.ID;
            // Notify runs later on a Hangfire worker, so everything it needs is passed as
            // serialized arguments rather than read from instance state. Hangfire supplies the
            // PerformContext in place of the null at run time. This is enqueued for both approved
            // and declined records.
            Hangfire.BackgroundJob.Enqueue(() => Notify(response, referenceNumber, transaction, merchant, terminal, merchantChannel, MaskedCardNo, null));



            return transaction;
        }
        /// <summary>
        /// This function used basically to send notification to the merchant once the transaction is stored in the database.
        /// </summary>
        /// <param name="response">A<see cref="Common.Message.CubeMessages.ExecuteTransactionRes"/> object that is required to access NotifyURL settings specified from the merchant</param>
        /// <param name="referenceNumber">A long integer <c>referenceNumber</c> represents the transaction refrence number that is assigned for the transaction.</param>
        /// <param name="transaction">a <see cref="Common.DbPropertyLayer.Transaction"/> object that holds the transaction information that will be sent to the merchant</param>
        /// <param name="merchant">a <see cref="Common.DbPropertyLayer.Merchant"/> object that holds the merchant information</param>
        /// <param name="terminal">a <see cref="Common.DbPropertyLayer.Terminal"/> object that holds the terminal information</param>
        /// <param name="merchantChannel"> <see cref="Common.Message.Framework.core.FetchMerchantChannelRes"/> object , holds the merchant operation channel information and SMS & Notification configurations.</param>
        public void Notify(ExecuteTransactionRes response, long referenceNumber, Transaction transaction,
            Merchant merchant, Terminal terminal, FetchMerchantChannelRes merchantChannel, string MaskedCardNo, PerformContext context)
        {
            // With neither URL configured nothing is sent, and Reported is left unchanged.
            var notification = !string.IsNullOrWhiteSpace(merchantChannel.NotifyURL) || !string.IsNullOrWhiteSpace(merchantChannel.AggNotifyURL);
            // 1 stands for "no endpoint configured". It is raised to 2 once a send is attempted,
            // and is then replaced by what Notifiy returns.
            int merchantReported = 1;
            int aggReported = 1;
            if (notification)
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(merchantChannel.NotifyURL))
                    {
                        merchantReported = 2;
                        string notifySecretKey = string.Empty;

                        if (!string.IsNullOrWhiteSpace(merchantChannel.NotifySecretKey))
                        {
                            notifySecretKey = RC4DataEncryption.DecryptData(merchantChannel.NotifySecretKey);
                        }
                        else
                        {
                            notifySecretKey = MwServerConstants.TerminalSecretKey;
                        }
                        var request = new NotifyPaymentReq
                        {
                            MerchantId = merchant.MerchantId.ToString("0"),
                            TerminalId = terminal.TerminalId.ToString("0"),
                            TxnType = SOLRANEX.Utilities.TransactionTypeLookup.P2MReversal,
                            DateTimeLocalTrxn = DateTime.Now.ToString("yyyyMMddHHmmss"),
                            AuthorizationDateTime = transaction.Date.GetValueOrDefault().ToString("yyyyMMddHHmmss"),
                            Message = (transaction.ResponseCode == 0) ? "Approved" : "Declined",
                            PaidThrough = TransactionChannel.mVisa.ToString(),
                            SystemReference = referenceNumber.ToString(),
                            NetworkReference = response.RetrievalRefNr,
                            Amount = response.AmountTrxn,
                            Tip = transaction.TipAmount.GetValueOrDefault().ToString(),
                            Currency = response.CurrencyCode,
                            PayerAccount = MaskedCardNo,
                            Status = (transaction.ResponseCode == 0) ? "Success" : "Failed",
                            ActionCode = (transaction.ResponseCode == 0) ? MiGSConstants.SuccessActionCode : transaction.ResponseCode.ToString(),
                            SID = terminal.SID,
                            Token = terminal.Token
                        };

                        merchantReported = SendNotificationToMerchant.Notifiy(request, merchantChannel.NotifyURL, notifySecretKey, merchant.MerchantRefId, terminal.NodeId);
                    }
                    
                    if (!string.IsNullOrWhiteSpace(merchantChannel.AggNotifyURL))
                    {
                        aggReported = 2;
                        // From here on the channel object holds the aggregator URL and key, so the
                        // merchant values are no longer visible on it in this method.
                        merchantChannel.NotifyURL = merchantChannel.AggNotifyURL;
                        merchantChannel.NotifySecretKey = merchantChannel.AggNotifySecretKey;

                        string notifySecretKey = string.Empty;

                        if (!string.IsNullOrWhiteSpace(merchantChannel.NotifySecretKey))
                        {
                            notifySecretKey = RC4DataEncryption.DecryptData(merchantChannel.NotifySecretKey);
                        }
                        else
                        {
                            notifySecretKey = MwServerConstants.TerminalSecretKey;
                        }
                        var request = new NotifyPaymentReq
                        {
                            MerchantId = Math.Floor(merchant.MerchantId).ToString(),
                            TerminalId = Math.Floor(terminal.TerminalId).ToString(),
                            DateTimeLocalTrxn = DateTime.Now.ToString("yyyyMMddHHmmss"),
                            AuthorizationDateTime = transaction.Date.GetValueOrDefault().ToString("yyyyMMddHHmmss"),
                            Message = (transaction.ResponseCode == 0) ? "Approved" : "Declined",
                            PaidThrough = TransactionChannel.mVisa.ToString(),
                            SystemReference = referenceNumber.ToString(),
                            NetworkReference = response.RetrievalRefNr,
                            Amount = response.AmountTrxn,
                            Tip = transaction.TipAmount.GetValueOrDefault().ToString(),
                            Currency = response.CurrencyCode,
                            Status = (transaction.ResponseCode == 0) ? "Success" : "Failed",
                            PayerAccount = MaskedCardNo,
                            ActionCode = (transaction.ResponseCode == 0) ? MiGSConstants.SuccessActionCode : transaction.ResponseCode.ToString(),
                            SID = terminal.SID,
                            Token = terminal.Token
                        };

                        aggReported = SendNotificationToMerchant.Notifiy(request, merchantChannel.AggNotifyURL, notifySecretKey, merchant.MerchantRefId, terminal.NodeId);
                    }

                    // The stored state is the larger of the two results. For example, merchant 1
                    // (no URL) and aggregator 2 store 2.
                    var reported = merchantReported >= aggReported ? merchantReported : aggReported;

                    transaction.Reported = reported;
                    TransactionDBHelper.SaveTransaction(transaction);

                }
                catch (Exception ex)
                {
                    // Hangfire reruns the whole method on retry, so a merchant notification that
                    // already succeeded is sent again when the aggregator call fails. When the
                    // retry counter reaches 10, the record is marked Failed.
                    if (context.GetJobParameter<int>("RetryCount") == 10)
                    {
                        TransactionDBHelper.UpdateTransactionReportedState(referenceNumber, (int)ReportedState.Failed);
                    }
                    LogManager.LogException(ex, CurrCommunicationLog);

                    // Rethrown so Hangfire records the failure and schedules the retry.
                    throw ex;
                }
            }
        }
        /// <summary>
        /// A routine used to validate shadow limit through calling AMS
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="TxnAmount">The TXN amount.</param>
        /// <exception cref="SOLRANEXBusinessException">Thrown when the shadow balance limit validation fails</exception>
        protected void ShdadowBalanceLimit(ExecuteTransactionRes request, decimal TxnAmount)
        {
            var operation = new ValidateShadowBalance();
            ValidateShadowBalanceRes validateShadowBalanceRes = operation.ShadowBalanceCheckLimit(new ValidateShadowBalanceReq
            {
                CurrentMerchant = merchant,
                TxnAmount = TxnAmount.ToString(),
                TerminalId = Convert.ToString(terminal.TerminalId),
                TxnTypeId = (int)TransactionTypeLookup.P2MReversal,
                CurrencyId = Convert.ToInt32(request.CurrencyCode)
            });
            // Captured before the success check, so a reservation made by a failing check is still
            // known to the catch block in Execute.
            isShadowUpdated = validateShadowBalanceRes.IsShadowUpdated;
            if (!validateShadowBalanceRes.Success)
            {
                throw new SOLRANEXBusinessException(validateShadowBalanceRes.ErrorMessage);
            }
        }
        /// <summary>
        /// routine used to handle shadow balance after constracting the transaction successfully
        /// </summary>
        /// <param name="responseFromExternalResponse">The response from external response.</param>
        /// <param name="transaction">The transaction object.</param>
        protected void ShadowBalanceSuccess(ExecuteTransactionRes responseFromExternalResponse, Transaction transaction)
        {
            var operation = new ValidateShadowBalance();
            var AMSOperation = new AMSService();
            int TxnTypeId = (int)TransactionTypeLookup.P2MReversal;
            decimal? MDRValue = AMSOperation.GetMDRValue(transaction.ID);
            ValidateShadowBalanceRes validateShadowBalanceRes = operation.ShadowBalanceSuccess(new ValidateShadowBalanceReq
            {
                CurrentMerchant = merchant,
                TxnAmount = Convert.ToInt64(responseFromExternalResponse.AmountTrxn).ToString(),
                TrxnId = transaction.ID,
                TerminalId = Convert.ToString(terminal.TerminalId),
                TxnTypeId = TxnTypeId,
                NetAmount = TransactionManager.CalcNetSettlement(TxnTypeId, Convert.ToDecimal(responseFromExternalResponse.AmountTrxn), null, null,
                AMSOperation.GetAcquirerFees(Convert.ToDecimal(responseFromExternalResponse.AmountTrxn), merchant.MerchantRefId, merchant.BankId ?? 0, TxnTypeId,
                Convert.ToInt32(responseFromExternalResponse.CurrencyCode)), MDRValue, merchant.BankId ?? 0),
                MDRValue = MDRValue,
                Transaction = transaction,
                CurrencyId = Convert.ToInt32(responseFromExternalResponse.CurrencyCode)
            });

            isShadowUpdated = validateShadowBalanceRes.IsShadowUpdated;
        }
        /// <summary>
        /// A routine used to handle shadow balance in case of faild transactions.
        /// </summary>
        /// <param name="responseFromExternalResponse">a <see cref="Common.Message.CubeMessages.ExecuteTransactionRes"/></param>
        protected void ShadowBalanceFaild(ExecuteTransactionRes responseFromExternalResponse)
        {
            var operation = new ValidateShadowBalance();

            ValidateShadowBalanceRes validateShadowBalanceRes = operation.ShadowBalanceFail(new ValidateShadowBalanceReq
            {
                CurrentMerchant = merchant,
                TxnAmount = responseFromExternalResponse.AmountTrxn,
                TerminalId = Convert.ToString(terminal.TerminalId),
                TxnTypeId = (int)TransactionTypeLookup.P2MReversal,
                IsShadowUpdated = isShadowUpdated,
                CurrencyId = Convert.ToInt32(responseFromExternalResponse.CurrencyCode)
            });
            isShadowUpdated = validateShadowBalanceRes.IsShadowUpdated;
        }
        /// <summary>
        /// Save the response message passed from the services into the communication log database
        /// </summary>
        protected void LogExternalResponse()
        {
            try
            {
                // terminal and merchant may still be null when validation failed early, hence the
                // null-conditional access.
                LogManager.LogCommunicationMessage(null, null, null,
                            !string.IsNullOrWhiteSpace(ExternalResponse) ? RC5DataEncryption.EncryptData(ExternalResponse) : null,
                            txnId, terminal?.NodeId, merchant?.MerchantRefId, null, null, 0, null, this.CurrCommunicationLog, null, null, null, null, extendedMessageTime: ExternalResponseLogDateTime);

            }
            catch (Exception ex)
            {
                LogManager.LogException(ex, CurrCommunicationLog);
            }
        }

        /// <summary>
        /// Detaches the original payment from its orders so the order can be paid again. Local
        /// changes are saved before the invoice cloud call, so a failed call still leaves them
        /// saved. Every failure is only logged.
        /// </summary>
        protected void RevertPaymentOrderStatus(string referenceNumber)
        {
            try
            {
                qrOrder = QROrderDBHelper.GetQROrderByTransactionId(mVisaTransaction.TransactionId.Value);

                if (qrOrder != null)
                {

                    var mVisaOrder = mVisaOrderDBHelper.GetmVisaOrder(qrOrder.mVisaOrderId.GetValueOrDefault());

                    if (mVisaOrder != null)
                    {
                        mVisaOrder.mVisaTransactionId = null;
                        // Resets the order status to 0 and clears its transaction link.
                        mVisaOrder.Status = 0;
                        mVisaOrderDBHelper.SavemVisaOrder(mVisaOrder);
                    }

                    qrOrder.TransactionId = null;

                    QROrderDBHelper.SaveQROrder(qrOrder);

                    // Only orders with an external order ID are reported to the invoice cloud.
                    // referenceNumber here is the RRN.
                    if (!string.IsNullOrWhiteSpace(qrOrder.OrderId))
                    {
                        var confirmPaymentOrderExternalReq = new ConfirmPaymentOrderExternalReq
                        {
                            OrderId = qrOrder.OrderId,
                            BraroNiaTxnSource = Convert.ToString(2),
                            PaymentRefNumber = referenceNumber
                        };

                        var jsonCommitOrder = JsonConvert.SerializeObject(confirmPaymentOrderExternalReq);

                        var confirmPaymentOrderExternalRes = InvoiceCloudCommunicator.Instance.SendRequest<ConfirmPaymentOrderExternalRes>(confirmPaymentOrderExternalReq, InvoiceCloudCommunicatorServices.SendPaymentOrder, RequestLanguage);

                        if (confirmPaymentOrderExternalRes == null || !confirmPaymentOrderExternalRes.Success)
                        {
                            throw new SOLRANEXSystemException(confirmPaymentOrderExternalRes?.Message ?? MwServerConstants.ServerConnectionError);
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                LogManager.LogException(ex, CurrCommunicationLog);
            }
        }

        #region Notification
        private string CardHolderName = string.Empty;

        protected Transaction OriginalTransaction = null;

        /// <summary>
        /// Routine that sits under notification handling section responible about sending notification to both parties of the transaction
        /// </summary>
        /// <param name="responseFromExternalResponse">a <see cref="Common.Message.CubeMessages.ExecuteTransactionRes"/> object</param>
        /// <param name="transactionId">A long integer <c>transactionId</c> represents the unique identification of the transaction stored in the system.</param>
        /// <param name="CardNo">A <c>CardNo</c> string parameter represents masked customer cardholder number used in the transaction</param>
        /// <param name="CardHolderName">A <c>CardHolderName</c> string parameter represents the name of the customer cardholder</param>
        /// <param name="transactionType">A <c>transactionType</c> enum parameter that states the service identification based on <see cref="SOLRANEX.Utilities.TransactionTypeLookup"/> Enumerations</param>
        private void NotificationHandling(ExecuteTransactionRes responseFromExternalResponse, long transactionId, string CardNo, string CardHolderName, TransactionTypeLookup transactionType)
        {
            try
            {
                // A transaction type missing from the cache throws here. The catch block below
                // then skips the whole notification.
                bool IsRefund = CacheManager.Instance.TransactionTypesList.Where(x => x.TransactionTypeId == (int)transactionType).FirstOrDefault().IsRefund;
                Currency currency = CacheManager.Instance.CurrencyList.FirstOrDefault(s => s.Id == Convert.ToInt64(responseFromExternalResponse.CurrencyCode));
                // The account's IsMerchant flag decides whether the merchant or the terminal is
                // named as the recipient.
                var account = mVisaAccountDBHelper.GetmVisaAccount(terminal.mVisaAccountId.Value);
                UserNotification notification = new UserNotification();
                notification.Date = DateTime.Now;
                notification.TransId = transactionId;
                notification.From = CardNo;
                notification.FromName = CardHolderName;
                UserProfile merchantUProfile = null;
                UserProfile terminalUProfile = null;
                //Note : Here this event will notify only the visble user in the panel in order to access his notification list.
                merchantUProfile = UserProfileDBHelper.GetMerchantUserProfiles(merchant.MerchantRefId).Where(x => x.FBToken != null).FirstOrDefault();
                terminalUProfile = UserProfileDBHelper.GetTerminalUserProfiles(terminal.NodeId).Where(x => x.FBToken != null).FirstOrDefault();
                decimal amount; amount = default(decimal);
                amount = AmountConverter.ConvertFromPiaster(Convert.ToDecimal(responseFromExternalResponse.AmountTrxn), currency.DecimalPlace);
                var currencyFormat = CurrencyHelper.GetCurrency(responseFromExternalResponse.CurrencyCode.ToString(), CUBELang.Arabic);
                // "N" with the currency's decimal places formats by current culture; with 2
                // places, 1234.5 gives "1,234.50".
                var format = "N" + currency.DecimalPlace;
                if (account != null && account.IsMerchant)
                {
                    notification.Message = String.Format(GetNotificationMessage(IsRefund ? NotificationMessagesEnum.MerchantRefundFromTerminalToMerchant : NotificationMessagesEnum.MerchantPaymentFromTerminalToMerchant, CUBELang.English),
                        FormatAmount(string.Format("{0:" + format + "}", amount), currency.Describtion), merchant.MerchantName);
                    notification.MessageAr = String.Format(GetNotificationMessage(IsRefund ? NotificationMessagesEnum.MerchantRefundFromTerminalToMerchant : NotificationMessagesEnum.MerchantPaymentFromTerminalToMerchant, CUBELang.Arabic),
                        FormatAmount(string.Format("{0:" + format + "}", amount), currencyFormat), merchant.MerchantName);
                    notification.To = Convert.ToString(merchant.MerchantId);
                    notification.ToName = merchant.MerchantName;
                }
                else
                {
                    notification.Message = String.Format(GetNotificationMessage(IsRefund ? NotificationMessagesEnum.MerchantRefundFromTerminalToMerchant : NotificationMessagesEnum.MerchantPaymentFromTerminalToMerchant, CUBELang.English),
                        FormatAmount(string.Format("{0:" + format + "}", amount), PWMSCommunicatorConstants.Currency), terminal.Name);
                    notification.MessageAr = String.Format(GetNotificationMessage(IsRefund ? NotificationMessagesEnum.MerchantRefundFromTerminalToMerchant : NotificationMessagesEnum.MerchantPaymentFromTerminalToMerchant, CUBELang.Arabic),
                        FormatAmount(string.Format("{0:" + format + "}", amount), PWMSCommunicatorConstants.CurrencyAr), terminal.Name);
                    notification.To = Convert.ToString(terminal.TerminalId);
                    notification.ToName = terminal.Name;
                }
                notification.MerchantRefId = merchant.MerchantRefId;
                //Note : here save notification record in to databse in order to be visible while consumer want to access his lis of notification from the app itself.
                long NotificationId = UserNotificationDBHelper.SaveNotification(notification);
                if (merchantUProfile != null)
                {
                    // Any Lang value other than "English" selects Arabic, and a null Lang selects
                    // English.
                    PushNotificationManager.NotifyAsync(merchantUProfile.FBToken, MapTransactionTypeToChannel(MessageTypeConstants.MT600), merchantUProfile.Lang != null && merchantUProfile.Lang != CUBELang.English.ToString() ? notification.MessageAr : notification.Message, NotificationId, merchantUProfile.Lang != null && merchantUProfile.Lang != CUBELang.English.ToString() ? CUBELang.Arabic : CUBELang.English, Convert.ToString(transactionId), null, "");
                }
                if (terminalUProfile != null)
                {
                    PushNotificationManager.NotifyAsync(terminalUProfile.FBToken, MapTransactionTypeToChannel(MessageTypeConstants.MT600), terminalUProfile.Lang != null && terminalUProfile.Lang != CUBELang.English.ToString() ? notification.MessageAr : notification.Message, NotificationId, terminalUProfile.Lang != null && terminalUProfile.Lang != CUBELang.English.ToString() ? CUBELang.Arabic : CUBELang.English, Convert.ToString(transactionId), null, "");
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex, CurrCommunicationLog);
            }
        }

        protected string FormatAmount(string amount, string currencyCode)
        {
            // The currency comes first; ("1,500.00", "USD") gives "USD 1,500.00".
            var formattedAmount = string.Format("{0} {1}", currencyCode, amount);
            return formattedAmount;
        }
        /// <summary>
        /// Routine used to map transaction type to channel. Note : this routine comming from old MW implementation.
        /// </summary>
        /// <param name="typeId">An integer <c>typeId</c> represents the message type of the service.</param>
        private int MapTransactionTypeToChannel(int typeId)
        {
            // A non-positive or unmatched type maps to channel 0.
            int channel = 0;
            if (typeId > 0)
            {
                if (typeId == MessageTypeConstants.MT200)
                {
                    channel = (int)NotificationLookup.Card;
                }
                else if (typeId == MessageTypeConstants.MT700)
                {
                    channel = (int)NotificationLookup.AliasAccount;
                }
                else if (typeId == MessageTypeConstants.MT600)
                {
                    channel = (int)NotificationLookup.P2Account;
                }
                else if (typeId == MessageTypeConstants.MT220)
                {
                    channel = (int)NotificationLookup.QRCode;
                }
            }
            return channel;
        }
        #endregion
        #region Process Locker
        /// <summary>
        /// In-process lock per retrieval reference number. The value is unused; only the key
        /// matters. Being static in a generic class, one dictionary exists for each closed
        /// P2MReversalBase&lt;T, R&gt; type, and it covers only the current process.
        /// </summary>
        public static Dictionary<string, object> ActiveAdviceQueue = new Dictionary<string, object>();
        /// <summary>
        /// This text is both the exception message thrown when the RRN is already queued and the
        /// value compared against in Execute's catch block. Changing one use without the other
        /// would let a duplicate release another request's lock.
        /// </summary>
        public static string _transactionReversalInprogress = "TransactionReversalInprogress";
        /// <summary>
        /// Dictionary.Add throws on a duplicate key or a null key, and both come back as false. So
        /// only the first caller for a given RRN gets true until that RRN is removed.
        /// </summary>
        public static bool TryAddAdviceToQueue(string rrn)
        {
            try
            {
                lock (ActiveAdviceQueue)
                {
                    ActiveAdviceQueue.Add(rrn, null);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Removing a key that is absent is a no-op, so this may be called on failure paths even
        /// when the add never happened. A null RRN throws inside and comes back as false.
        /// </summary>
        public static bool TryRemoveAdviceFromQueue(string rrn)
        {
            try
            {
                lock (ActiveAdviceQueue)
                {
                    ActiveAdviceQueue.Remove(rrn);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion
        /// <summary>
        /// Failure is only logged, and the reply already decided in Execute is unaffected.
        /// </summary>
        protected void UpdateOriginalTxnRefund()
        {
            try
            {
                OriginalTransaction.IsRefunded = true;
                TransactionDBHelper.SaveTransaction(OriginalTransaction);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex, CurrCommunicationLog);
            }
        }
        #endregion
    }
}
