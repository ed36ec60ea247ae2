/*
 * Refunds a paid mVisa P2M transaction through a generic two-step operation: ValidateRequest loads
 * and checks the merchant, merchant channel, bank configuration, terminal and mVisa account, and
 * stores them in fields that Execute then reads. Execute builds an ISO refund message from the
 * original mVisa transaction data and reserves the amount against the shadow balance before
 * sending it. It then stores a refund transaction whether the refund was approved or declined, and
 * settles or releases the shadow balance. On approval it also saves the refund details, sends push
 * notifications, and enqueues Notify as a Hangfire job, which posts the result to the merchant and
 * aggregator URLs and then notifies the bank.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.BalanceManagement;
using Common.Message.CubeMessages;
using Common.Message.SOLVETROMessages;
using Common.Message.Framework.core;
using Common.Message.IntegrationMessages;
using Common.Message.mVisaMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using Hangfire;
using Hangfire.Server;
using Newtonsoft.Json;
using SOLRANEX.Adapters;
using SOLRANEX.DBHelper;
using SOLRANEX.ISOEngine;
using SOLRANEX.Security;
using SOLRANEX.Utilities;
using System;
using System.Linq;

namespace SOLRANEX.mVisaManagement
{
    /// <summary>
    /// Refund operation for P2M mVisa payments. An instance holds per-request state in its fields,
    /// so ValidateRequest must run on the same instance before Execute.
    /// </summary>
    public class P2MRefundService<T, R> : TransformOperationBase<T, R>
        where T : P2MRefundmVisaReq, new()
        where R : P2MRefundmVisaRes, new()
    {
        /// <summary>
        /// Id of the communication log row created in Execute. The response, any exception, the
        /// stored transaction id and the final request/response payloads are all attached to this
        /// same row.
        /// </summary>
        protected long currCommunicationLog = 0;
        private FetchMerchantChannelRes merchantChannel = null;
        /// <summary>
        /// Shared by all instances. It supplies the six-digit number used in both the system trace
        /// number and the retrieval reference number.
        /// </summary>
        private static Random rand = new Random(DateTime.Now.Millisecond);
        /// <summary>
        /// Number of minor-unit digits for the original transaction's currency. It is set in
        /// ValidateRequest and used by every amount conversion in this class.
        /// </summary>
        private int decimalFraction;
        /// <summary>
        /// Result flag from the shadow-balance check. It is handed to the fail call and then
        /// replaced by whatever the latest shadow-balance call returns.
        /// </summary>
        private bool isShadowUpdated;

        /// <summary>
        /// The merchant, terminal and account are filled by ValidateRequest and read by Execute,
        /// StoreTransaction and the shadow-balance helpers.
        /// </summary>
        private Merchant merchant { get; set; }
        private Terminal terminal { get; set; }
        private mVisaAccount mVisaAccount { get; set; }

        /// <summary>
        /// Refund row saved by the latest StoreTransaction call. ShadowBalanceSuccess reads its
        /// currency and passes it on, so it must be set before that method runs.
        /// </summary>
        private Transaction currenTransaction = null;

        protected override void ValidateRequest(T requestParameter)
        {
            // A missing original transaction is a system error. A refund of an original already
            // marked IsRefunded is a business error, and because a successful refund sets that
            // flag, each original can be refunded only once.
            if (requestParameter.Transaction == null)
            {
                throw new SOLRANEXSystemException(BusinessExceptionConstants.InvalidRequest);
            }
            else if (requestParameter.Transaction.IsRefunded == true)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.TransactionAlreadyRefunded);
            }

            // A missing CurrencyId is passed as null, so the currency module chooses the fraction
            // for that case.
            this.decimalFraction = Framework.Core.CurrencyManagement.GetDecimalFraction(requestParameter.Transaction.CurrencyId.HasValue ? (int)requestParameter.Transaction.CurrencyId : (int?)null);

            // The refund amount is compared in the same units that StoreTransaction saves as
            // Amount. A refund equal to or smaller than the original passes, and only a larger one
            // is rejected.
            if ((requestParameter.Transaction.Amount) < (AmountConverter.ConvertToPiaster(requestParameter.Amount, this.decimalFraction)))
            {
                throw new SOLRANEXBusinessException(MwServerConstants.InvalidTransactionRefundAmount);
            }

            // A missing MerchantRefId becomes 0. No merchant is found for it, so the request fails
            // here.
            merchant = MerchantDBHelper.GetMerchant((long)requestParameter.Transaction.MerchantRefId.GetValueOrDefault(), false);

            if (merchant == null)
            {
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }

            FetchMerchantChannel _fetchMerchantChannel = new FetchMerchantChannel();
            merchantChannel = _fetchMerchantChannel.ExecuteOperation(new FetchMerchantChannelReq()
            {
                Merchant = merchant
            });

            // The merchant channel must have an mVisa account and be flagged as mVisa. The account
            // loaded later comes from this channel, not from the terminal.
            if (merchantChannel.mVisaAccountId == null || !merchantChannel.IsmVisa)
            {
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }


            var bankConfiguration = CacheManager.Instance.GetBankConfiguration(merchant.BankId.GetValueOrDefault());

            // Both QR flags on the bank configuration must be true. A bank with no configuration
            // is rejected in the same way.
            if (bankConfiguration == null || !bankConfiguration.DigQR_IsmVisa || !bankConfiguration.IsDigQR)
            {
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }

            terminal = TerminalDBHelper.GetTerminal(requestParameter.Transaction.TerminalNodeId.GetValueOrDefault());

            // A SuspendmVisa value of null counts as not suspended. Only an explicit true blocks
            // the refund.
            if (terminal == null || terminal.mVisaAccountId == null || !terminal.IsMVisa || terminal.SuspendmVisa == true)
            {
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }

            mVisaAccount = mVisaAccountDBHelper.GetmVisaAccount(merchantChannel.mVisaAccountId.Value);

            if (mVisaAccount == null)
            {
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }

        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            var transaction = requestParameter.Transaction;
            MVISAMessagesAdapter _adapter = new MVISAMessagesAdapter();


            // Outside the TEST environment the server clock is used. In TEST the time comes from
            // the bank's time zone, and this one value feeds both the retrieval reference and the
            // local transaction time.
            var currentDate = ((Common.Constants.Resources.SOLRANEX_App_GlobalResources.EnvironmentName != EnvironmentName.TEST.ToString()) ? DateTime.Now : GetDateTimeZone(null, merchant.BankId));
            string realAccount = RC4DataEncryption.DecryptData(this.mVisaAccount.AccountId);

            #region build executeTransactionReq and send to CUBE Middleware
            // The request is filled field by field and later converted to ISO by the adapter. The
            // amount is the converted refund amount formatted with no decimal places.
            ExecuteTransactionReq executeTransactionReq = new ExecuteTransactionReq();
            executeTransactionReq.MessageTypeID = MessageTypeConstants.MT0200;
            executeTransactionReq.ProcessingCode = ProcessingCodeConstants.PC280000;
            executeTransactionReq.AmountTrxn = AmountConverter.ConvertToPiaster(requestParameter.Amount, this.decimalFraction).ToString("0");
            executeTransactionReq.CurrencyCodeTrxn = transaction.CurrencyId.ToString();
            executeTransactionReq.CardAcceptorNameLocation = transaction.MerchantName;
            executeTransactionReq.CardAcceptorIDcode = transaction.MerchantId.GetValueOrDefault().ToString("0");


            // The upper bound of Next is exclusive, so the value is 0 to 999998. It is padded to
            // six digits, so 42 becomes "000042".
            int randomNum = rand.Next(0, 999999);
            executeTransactionReq.SystemTraceNr = string.Format("{0:000000}", randomNum);
            // The reference is the last digit of the year, the three-digit day of the year, the
            // two-digit hour, and the same six digits as the trace number, 12 characters in all.
            // Hour 9, day 45 and number 42 give the pattern d04509000042, where d is the year
            // digit.
            executeTransactionReq.RetrievalRefNr = string.Format("{0}{1:D3}{2:HH}{3:000000}", currentDate.Year % 10, currentDate.DayOfYear, currentDate, randomNum);
            // The original P2M message data is copied into the refund. If that data or its
            // consumer PAN is missing, a business exception is thrown before anything is logged or
            // sent.
            var mVisaTransaction = mVisaTransactionDBHelper.GetmVisaTransactionByTransactionId(transaction.ID);
            if (mVisaTransaction != null)
            {
                executeTransactionReq.B62 = mVisaTransaction.B62;
                executeTransactionReq.MerchantType = mVisaTransaction.MerchantType;
                executeTransactionReq.POSCondCode = mVisaTransaction.POSCondCode;
                executeTransactionReq.POSEntryMode = mVisaTransaction.POSEntryMode;
                executeTransactionReq.field63 = mVisaTransaction.versions;
                // The acquirer code is taken from the cached bank configuration list. First throws
                // if no entry matches the merchant's bank.
                executeTransactionReq.FunctionCode = CacheManager.Instance.BankConfigurationlist.First(s => s.BankId == merchant.BankId).mVisaAcquirerCode;
                executeTransactionReq.CardAcceptorTerminalID = mVisaTransaction.mVisaTerminalName;
                if (!string.IsNullOrWhiteSpace(mVisaTransaction.ConsumerPAN))
                {
                    executeTransactionReq.PAN = RC5DataEncryption.DecryptData(mVisaTransaction.ConsumerPAN);
                }
                else
                {
                    throw new SOLRANEXBusinessException("System couldn't find consumer PAN");
                }

            }
            else
            {
                throw new SOLRANEXBusinessException("System couldn't find P2M mVisa transaction data");
            }

            executeTransactionReq.DateTimeLocalTrxn = currentDate.ToString("MMddHHmmss");

            // From 17:00 on, the local transaction time is sent with the next day's date and the
            // same clock time. At 18:30, MMdd moves forward one day and HHmmss stays 183000.
            if (currentDate.Hour >= 17)
            {
                executeTransactionReq.DateTimeLocalTrxn = currentDate.AddDays(1).ToString("MMddHHmmss");
            }

            IsoMessageReq externalRequestReq = (IsoMessageReq)_adapter.ConvertToExternalRequest(executeTransactionReq, MessageFormat.Iso);

            // The outgoing message is logged encrypted before it is sent, and the returned id
            // becomes the log row used for the rest of this request.
            currCommunicationLog = LogManager.LogCommunicationMessage(null, null, RC5DataEncryption.EncryptData(externalRequestReq.ToString()), null, 0, terminal.NodeId, merchant.MerchantRefId, null, null, 0, null, 0);

            ExecuteTransactionRes txResponse = null;
            // The shadow balance is checked outside the try block, so a failed check throws
            // without calling ShadowBalanceFail and without storing a transaction.
            CheckBalanceLimit(requestParameter); //Check shadow balance before executing transaction;
            try
            {
                #region send iso message
                IsoMessage isoMessageReq = MVisaManager.SendMessageOnRefund(externalRequestReq, executeTransactionReq.RetrievalRefNr);
                
                // The ISO response is attached, encrypted, to the same log row.
                LogManager.LogCommunicationMessageAsync(null, null, null, RC5DataEncryption.EncryptData(isoMessageReq.ToString()), 0, null, null, null, null, 0, null, currCommunicationLog);

                txResponse = new ExecuteTransactionRes();
                ExternalResponseBase externalResponseRes = (ExternalResponseBase)isoMessageReq;
                _adapter.ConvertFromExternalResponse(externalResponseRes, txResponse);
                #endregion
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex, CurrCommunicationLog);

                // Any failure while sending or converting releases the shadow balance. A refund
                // transaction is stored only if the response object was already created, and the
                // exception is then rethrown.
                ShadowBalanceFail(requestParameter);

                if (txResponse != null)
                {
                    txResponse.AmountTrxn = Convert.ToString(AmountConverter.ConvertToPiaster(requestParameter.Amount, this.decimalFraction));
                    StoreTransaction(txResponse, transaction, currCommunicationLog, ex.Message);
                }
                throw ex;
            }

            // The response amount is overwritten with the requested amount in minor units. The
            // stored transaction and the shadow settlement therefore use the requested value, not
            // what the network echoed.
            txResponse.AmountTrxn = Convert.ToString(AmountConverter.ConvertToPiaster(requestParameter.Amount, this.decimalFraction));
            var executeTransactionReq_convert = JsonConvert.SerializeObject(txResponse);

            // Any action code other than "00" counts as a decline. The cached text for the code is
            // added to the message if it exists, and otherwise the raw code is; with no cached
            // text, code 51 gives "declined by mVisa, Code: 51".
            if (txResponse.ActionCode != "00")
            {
                string err = @"declined by mVisa";
                var actionMsg = CacheManager.Instance.GetTransactionResponse(txResponse.ActionCode, true);
                if (!string.IsNullOrWhiteSpace(actionMsg))
                {
                    err = string.Format("{0}, {1}", err, actionMsg);
                }
                else
                {
                    err = string.Format("{0}, Code: {1}", err, txResponse.ActionCode);
                }

                // On a decline the shadow balance is released and the declined refund is stored
                // with the error text before the exception is raised, so the caller gets no
                // response fields.
                ShadowBalanceFail(requestParameter);

                StoreTransaction(txResponse, transaction, currCommunicationLog, err);

                throw new SOLRANEXBusinessException(err);
            }
            // An approved refund is stored, and this also marks the original transaction as
            // refunded.
            var trxnId = StoreTransaction(txResponse, transaction, currCommunicationLog, string.Empty);

            RefundTransactionDetails refundTransactionDetails = requestParameter.RefundTransactionDetails;

            if (refundTransactionDetails != null)
            {
                try
                {
                    // OriginalTxnId here receives the id of the new refund row. A failure while
                    // saving these details is logged and swallowed, so the refund still completes.
                    refundTransactionDetails.OriginalTxnId = trxnId;
                    RefundTransactionDetailsDBHelper.SaveRefundTransactionDetails(refundTransactionDetails);
                }
                catch (Exception ex)
                {
                    LogManager.LogException(ex, CurrCommunicationLog);

                }
            }

            // This must follow StoreTransaction, because ShadowBalanceSuccess reads
            // currenTransaction and computes fees and MDR from the new transaction id.
            ShadowBalanceSuccess(requestParameter, txResponse, trxnId, executeTransactionReq, (int)TransactionType.Refund);

            // Currency is looked up by the numeric code in the response, and its description is
            // used in the notification text.
            var currency = CacheManager.Instance.CurrencyList.FirstOrDefault(s => s.Id == Convert.ToInt64(txResponse.CurrencyCode));
            // This local account is loaded from the terminal's account id. It decides only whether
            // the notification names the merchant or the terminal as sender.
            var mVisaAccount = mVisaAccountDBHelper.GetmVisaAccount((long)terminal.mVisaAccountId);

            // The notification is addressed to the original cardholder, using the card number and
            // name copied from the original transaction.
            UserNotification notification = new UserNotification() { Date = DateTime.Now, TransId = trxnId, To = transaction.CardNo, ToName = transaction.CardHolderName };
            UserProfile meFB = null, userFB = null;
            // Only the first merchant profile and the first terminal profile that have a push
            // token are used. Either one may be null, in which case no push goes to it.
            meFB = UserProfileDBHelper.GetMerchantUserProfiles(merchant.MerchantRefId).FirstOrDefault(x => x.FBToken != null);
            userFB = UserProfileDBHelper.GetTerminalUserProfiles(terminal.NodeId).FirstOrDefault(x => x.FBToken != null);

            decimal merchantAmount = requestParameter.Amount;

            // Builds a numeric format string with as many decimals as the currency. A fraction of
            // 2 gives "N2", so 12.5 prints with two decimals and group separators.
            var amountFormatString = "N" + this.decimalFraction;

            // Both branches build the same English and Arabic texts. Only From and FromName
            // differ: the merchant id and name, or the terminal id and name.
            if (mVisaAccount != null && mVisaAccount.IsMerchant)
            {
                notification.Message = string.Format(GetNotificationMessage(NotificationMessagesEnum.MER5, CUBELang.English), String.Format("{0} {1:" + amountFormatString + "}", currency.Describtion, merchantAmount), transaction.CardHolderName);
                notification.MessageAr = string.Format(GetNotificationMessage(NotificationMessagesEnum.MER5, CUBELang.Arabic), String.Format("{0} {1:" + amountFormatString + "}", currency.Describtion, merchantAmount), transaction.CardHolderName);
                notification.From = Convert.ToString(merchant.MerchantId);
                notification.FromName = merchant.MerchantName;
            }
            else
            {
                notification.Message = string.Format(GetNotificationMessage(NotificationMessagesEnum.MER5, CUBELang.English), String.Format("{0} {1:" + amountFormatString + "}", currency.Describtion, merchantAmount), transaction.CardHolderName);
                notification.MessageAr = string.Format(GetNotificationMessage(NotificationMessagesEnum.MER5, CUBELang.Arabic), String.Format("{0} {1:" + amountFormatString + "}", currency.Describtion, merchantAmount), transaction.CardHolderName);
                notification.From = Convert.ToString(terminal.TerminalId);
                notification.FromName = terminal.Name;
            }

            notification.MerchantRefId = transaction.MerchantRefId.GetValueOrDefault();

            // The notification is saved first so that its id can go with each push.
            var notificationId = UserNotificationDBHelper.SaveNotification(notification);

            if (meFB != null)
            {
                // Arabic text is sent when the profile language is set and is not English. A null
                // language gets English.
                PushNotificationManager.NotifyAsync(meFB.FBToken, MapTransactionTypeToChannel(MessageTypeConstants.MT610), (meFB.Lang != null && meFB.Lang != CUBELang.English.ToString()) ? notification.MessageAr : notification.Message, notificationId, (meFB.Lang != null && meFB.Lang != CUBELang.English.ToString()) ? CUBELang.Arabic : CUBELang.English, Convert.ToString(trxnId));

            }

            if (userFB != null)
            {
                PushNotificationManager.NotifyAsync(userFB.FBToken, MapTransactionTypeToChannel(MessageTypeConstants.MT610), (userFB.Lang != null && userFB.Lang != CUBELang.English.ToString()) ? notification.MessageAr : notification.Message, notificationId, (userFB.Lang != null && userFB.Lang != CUBELang.English.ToString()) ? CUBELang.Arabic : CUBELang.English, Convert.ToString(trxnId));

            }

            #region Set ResponseParameter
            // The caller receives the network retrieval reference as the external transaction id.
            responseParameter.ExternalTxnId = txResponse.RetrievalRefNr;


            var responseParameter_convert = JsonConvert.SerializeObject(responseParameter);
            var requestParameter_convert = JsonConvert.SerializeObject(requestParameter);
            // The request and response are serialized to JSON, encrypted, and attached to the same
            // log row before success is set.
            LogManager.LogCommunicationMessageAsync(RC5DataEncryption.EncryptData(requestParameter_convert), RC5DataEncryption.EncryptData(responseParameter_convert), null, null, 0, null, null, null, null, 0, null, currCommunicationLog);
            responseParameter.Success = SuccessEnum.Success;
            #endregion

            // Notify runs later on a Hangfire worker with these arguments captured at enqueue
            // time, so merchant and aggregator notification does not delay or fail the refund
            // response.
            BackgroundJob.Enqueue(() => this.Notify(requestParameter, transaction, executeTransactionReq, mVisaTransaction, txResponse, merchantChannel, merchant, terminal, null));
            #endregion
        }

        /// <summary>
        /// Sends notification to merchant's bank as well as given merchant via http notification
        /// </summary>
        /// <param name="transaction"></param>
        public void Notify(
            T requestParameter,
            Transaction transaction,
            ExecuteTransactionReq executeTransactionReq,
            mVisaTransaction mVisaTransaction,
            ExecuteTransactionRes txResponse,
            FetchMerchantChannelRes merchantChannel,
            Merchant merchant,
            Terminal terminal,
            PerformContext context)
        {
            // Any exception here is logged and rethrown so that Hangfire can retry the job. In
            // that case the bank notification at the end is not sent for that attempt.
            try
            {
                // Both counts start at 1, so a target without a URL never raises the maximum that
                // is saved as Reported.
                int updateReportedCount = 1;
                int updateReportedToAggCount = 1;

                // If neither URL is set, the transaction is not saved here and only the bank
                // notification is sent.
                bool hasNotificationConfigured = !string.IsNullOrWhiteSpace(merchantChannel.NotifyURL) ||
                    !string.IsNullOrWhiteSpace(merchantChannel.AggNotifyURL);

                if (hasNotificationConfigured)
                {
                    #region NotifyMerchant
                    if (!string.IsNullOrWhiteSpace(merchantChannel.NotifyURL))
                    {
                        // The count is set to 2 before sending and is then replaced by the value
                        // Notifiy returns.
                        updateReportedCount = 2; //Set the transaction mark to success, as merchant had requested a P2M notification. Even if this fails, it needs not to be retried later.

                        string merchantSecretKey = string.Empty;
                        // A stored merchant key is decrypted. Without one, the shared terminal
                        // secret constant is used to sign the notification.
                        if (!string.IsNullOrWhiteSpace(merchantChannel.NotifySecretKey))
                        {
                            merchantSecretKey = RC4DataEncryption.DecryptData(merchantChannel.NotifySecretKey);
                        }
                        else
                        {
                            merchantSecretKey = MwServerConstants.TerminalSecretKey;
                        }
                        string customerAccount = string.Empty;
                        // Keeps the first six and the last digits and masks positions 6 to 11. A
                        // 16-digit PAN becomes six digits, XXXXXX and the last four; a shorter or
                        // missing PAN sends an empty payer account.
                        if (!string.IsNullOrWhiteSpace(executeTransactionReq.PAN) && executeTransactionReq.PAN.Length >= 16)
                        {
                            customerAccount = executeTransactionReq.PAN.Remove(6, 6).Insert(6, @"XXXXXX");
                        }

                        string merchantReference = string.Empty;

                        // The merchant reference comes from the QR order linked through the mVisa
                        // order. If either is missing or the reference is blank, it is sent empty.
                        var mVisaOrder = mVisaOrderDBHelper.GetmVisaOrderBymVisaTransactionId(mVisaTransaction.Id);
                        if (mVisaOrder != null)
                        {
                            var qrOrder = QROrderDBHelper.GetQROrderBymVisaOrderId(mVisaOrder.Id);
                            if (qrOrder != null && !string.IsNullOrWhiteSpace(qrOrder.MerchantReference))
                            {
                                merchantReference = qrOrder.MerchantReference;
                            }
                        }
                        NotifyPaymentReq notifyMerchantReq = new NotifyPaymentReq
                        {
                            MerchantId = Math.Floor(merchant.MerchantId).ToString(),
                            TerminalId = Math.Floor(terminal.TerminalId).ToString(),
                            DateTimeLocalTrxn = DateTime.Now.ToString("yyyyMMddHHmmss"),
                            AuthorizationDateTime = transaction.Date.GetValueOrDefault().ToString("yyyyMMddHHmmss"),
                            TxnType = TransactionTypeLookup.WalletRefund,
                            Message = "Approved",
                            PaidThrough = TransactionChannel.mVisainapp.ToString(),
                            SystemReference = transaction.ID.ToString(),
                            NetworkReference = txResponse.RetrievalRefNr,
                            MerchantReference = merchantReference,
                            Amount = executeTransactionReq.AmountTrxn,
                            Tip = executeTransactionReq.TipAmount,
                            Currency = executeTransactionReq.CurrencyCodeTrxn,
                            PayerAccount = customerAccount,
                            PayerName = transaction.CardHolderName,
                            ActionCode = txResponse.ActionCode,
                            SID = terminal.SID,
                            Token = terminal.Token,
                            Status = "Success",
                            OriginalTxnId = requestParameter.Transaction.OriginalTxnId == null ? string.Empty : requestParameter.Transaction.OriginalTxnId.Value.ToString()
                        };

                        updateReportedCount = SendNotificationToMerchant.Notifiy(notifyMerchantReq, merchantChannel.NotifyURL, merchantSecretKey, merchant.MerchantRefId, terminal.NodeId, false);


                    }
                    #endregion

                    #region NotifyPartnerAggregator
                    if (!string.IsNullOrWhiteSpace(merchantChannel.AggNotifyURL))
                    {
                        updateReportedToAggCount = 2; //Set the transaction mark to success, as partner/aggregtor had requested a P2M notification. Even if this fails, it needs not to be retried later.

                        // This overwrites the channel's merchant URL and key with the aggregator's
                        // on the passed object. It happens after the merchant notification has
                        // already used them.
                        merchantChannel.NotifyURL = merchantChannel.AggNotifyURL;
                        merchantChannel.NotifySecretKey = merchantChannel.AggNotifySecretKey;

                        string aggSecretKey = string.Empty;
                        if (!string.IsNullOrWhiteSpace(merchantChannel.NotifySecretKey))
                        {
                            aggSecretKey = RC4DataEncryption.DecryptData(merchantChannel.NotifySecretKey);
                        }
                        else
                        {
                            aggSecretKey = MwServerConstants.TerminalSecretKey;
                        }
                        string customerAccount = string.Empty;
                        if (!string.IsNullOrWhiteSpace(executeTransactionReq.PAN) && executeTransactionReq.PAN.Length >= 16)
                        {
                            customerAccount = executeTransactionReq.PAN.Remove(6, 6).Insert(6, @"XXXXXX");
                        }

                        string merchantReference = string.Empty;

                        var mVisaOrder = mVisaOrderDBHelper.GetmVisaOrderBymVisaTransactionId(mVisaTransaction.Id);
                        if (mVisaOrder != null)
                        {
                            var qrOrder = QROrderDBHelper.GetQROrderBymVisaOrderId(mVisaOrder.Id);
                            if (qrOrder != null && !string.IsNullOrWhiteSpace(qrOrder.MerchantReference))
                            {
                                merchantReference = qrOrder.MerchantReference;
                            }
                        }

                        NotifyPaymentReq notifyAggReq = new NotifyPaymentReq
                        {
                            MerchantId = Math.Floor(merchant.MerchantId).ToString(),
                            TerminalId = Math.Floor(terminal.TerminalId).ToString(),
                            DateTimeLocalTrxn = ((Common.Constants.Resources.SOLRANEX_App_GlobalResources.EnvironmentName != EnvironmentName.TEST.ToString()) ? DateTime.Now.ToString("yyyyMMddHHmmss") : GetDateTimeZone(null, merchant.BankId).ToString("yyyyMMddHHmmss")),
                            AuthorizationDateTime = transaction.Date.GetValueOrDefault().ToString("yyyyMMddHHmmss"),
                            TxnType = TransactionTypeLookup.WalletRefund,
                            Message = "Approved",
                            PaidThrough = TransactionChannel.mVisainapp.ToString(),
                            SystemReference = transaction.ID.ToString(),
                            NetworkReference = txResponse.RetrievalRefNr,
                            MerchantReference = merchantReference,
                            Amount = executeTransactionReq.AmountTrxn,
                            Tip = executeTransactionReq.TipAmount,
                            Currency = executeTransactionReq.CurrencyCodeTrxn,
                            PayerAccount = customerAccount,
                            PayerName = transaction.CardHolderName,
                            ActionCode = txResponse.ActionCode,
                            SID = terminal.SID,
                            Token = terminal.Token,
                            Status = "Success",
                            OriginalTxnId = transaction.OriginalTxnId == null ? string.Empty : transaction.OriginalTxnId.Value.ToString()
                        };

                        updateReportedToAggCount = SendNotificationToMerchant.Notifiy(notifyAggReq, merchantChannel.NotifyURL, aggSecretKey, merchant.MerchantRefId, terminal.NodeId, false);

                    }
                    #endregion

                    // Reported receives the larger of the two results. If only the merchant URL is
                    // set, the aggregator count stays 1 and the merchant result wins whenever it
                    // is at least 1.
                    transaction.Reported = updateReportedCount >= updateReportedToAggCount
                                            ? updateReportedCount
                                            : updateReportedToAggCount;
                    TransactionDBHelper.SaveTransaction(transaction);
                }


            }
            catch (Exception ex)
            {
                // When the job parameter RetryCount equals 10, the transaction's reported state is
                // set to 3 before the exception is rethrown.
                if (context.GetJobParameter<int>("RetryCount") == 10)
                {
                    TransactionDBHelper.UpdateTransactionReportedState(transaction.ID, 3);
                }
                LogManager.LogException(ex);
                throw ex;
            }

            // Reached only when no exception occurred, including the case where no notification
            // URL is configured.
            SendTransactionBankNotification(merchant, terminal, txResponse.AmountTrxn, txResponse.RetrievalRefNr, BankNotificationManagementConstants.RefundP2M);
        }

        private void CheckBalanceLimit(P2MRefundmVisaReq requestParameter)
        {
            // Asks the shadow-balance module whether a refund of this amount fits the merchant's
            // limit for the request's terminal and currency.
            ValidateShadowBalance _validateAMSAccountLimit = new ValidateShadowBalance();
            var shadowResponse = _validateAMSAccountLimit.ShadowBalanceCheckLimit(new ValidateShadowBalanceReq()
            {
                CurrentMerchant = merchant,
                TxnAmount = AmountConverter.ConvertToPiaster(requestParameter.Amount, this.decimalFraction).ToString(),
                CurrencyId = (int?)requestParameter.Transaction.CurrencyId,
                TerminalId = Convert.ToString(requestParameter.Transaction.TerminalId),
                TxnTypeId = (int)TransactionType.Refund,
            });
            // The flag is stored before the success check, so it is kept even when the check fails
            // and throws.
            this.isShadowUpdated = shadowResponse.IsShadowUpdated;
            if (!shadowResponse.Success)
            {
                throw new SOLRANEXBusinessException(shadowResponse.ErrorMessage);
            }
        }

        private void ShadowBalanceFail(P2MRefundmVisaReq requestParameter)
        {
            ValidateShadowBalance _row60Logic = new ValidateShadowBalance();

            // The release request repeats the amount, currency and terminal of the check and
            // passes back the flag from it. The flag that comes back replaces the stored one.
            var shadowBalanceResponse = _row60Logic.ShadowBalanceFail(new ValidateShadowBalanceReq()
            {
                CurrentMerchant = merchant,
                TxnAmount = AmountConverter.ConvertToPiaster(requestParameter.Amount, this.decimalFraction).ToString(),
                CurrencyId = (int?)requestParameter.Transaction.CurrencyId,
                TerminalId = Convert.ToString(requestParameter.Transaction.TerminalId),
                TxnTypeId = (int)TransactionType.Refund,
                IsShadowUpdated = this.isShadowUpdated
            });
            this.isShadowUpdated = shadowBalanceResponse.IsShadowUpdated;
        }

        private void ShadowBalanceSuccess(P2MRefundmVisaReq requestParameter, ExecuteTransactionRes txResponse, long trxnId, ExecuteTransactionReq executeTransactionReq, int trxnTypeId)
        {
            ValidateShadowBalance _row60Logic = new ValidateShadowBalance();
            AMSService amsService = new AMSService();

            // The MDR value is read for the stored refund id. It is used both for the net
            // settlement and as its own field in the request.
            var mdrValue = amsService.GetMDRValue(trxnId);

            var validateAms = _row60Logic.ShadowBalanceSuccess(new ValidateShadowBalanceReq()
            {
                CurrentMerchant = merchant,
                TxnAmount = txResponse.AmountTrxn,
                CurrencyId = currenTransaction.CurrencyId,
                TrxnId = trxnId,
                TerminalId = Convert.ToString(requestParameter.Transaction.TerminalId),
                TxnTypeId = trxnTypeId,
                NetAmount = TransactionManager.CalcNetSettlement(trxnTypeId, Convert.ToDecimal(txResponse.AmountTrxn),
                acquirerFee: amsService.GetAcquirerFees(Convert.ToDecimal(txResponse.AmountTrxn), merchant.MerchantRefId, merchant.BankId.GetValueOrDefault(), trxnTypeId, Convert.ToInt32(txResponse.CurrencyCode)),
                mdr: mdrValue, bankId: merchant.BankId.GetValueOrDefault()),
                MDRValue = mdrValue,
                Transaction = currenTransaction
            });
            this.isShadowUpdated = validateAms.IsShadowUpdated;

        }

        private long StoreTransaction(ExecuteTransactionRes response, Transaction originalTransaction, long communicationLogId, string responseErrorMessage)
        {
            // A null response stores nothing and returns 0. Execute can only pass null from its
            // catch block, where it checks for null first.
            long trxnId = 0;
            if (response == null)
            {
                return trxnId;
            }

            Transaction transaction = new Transaction();
            transaction.Date = DateTime.Now;
            transaction.Amount = Convert.ToDecimal(response.AmountTrxn);
            transaction.MerchantId = merchant.MerchantId;
            transaction.MerchantRefId = merchant.MerchantRefId;
            transaction.TerminalId = terminal.TerminalId;
            transaction.TerminalNodeId = terminal.NodeId;
            // Parsing the currency code throws if the network response has a blank or non-numeric
            // code.
            transaction.CurrencyId = short.Parse(response.CurrencyCode);
            transaction.ResponseCode = Convert.ToInt32(response.ActionCode);
            transaction.TxnTypeId = (int)TransactionType.Refund;
            transaction.CardNo = originalTransaction.CardNo;
            transaction.CardHolderName = originalTransaction.CardHolderName;
            transaction.MerchantName = response.MerchantName;
            transaction.ExternalReceiptNo = response.RetrievalRefNr;
            // Links the refund row to the original transaction through its id.
            transaction.OriginalTxnId = originalTransaction.ID;

            // Only the first terminal-merchant record is used to set the branch. If there is none,
            // the branch is left unset.
            TerminalMerchantDetails terminalMerchantDetails = TerminalMerchantDBHelper.GetTerminalMerchantByNodeId(terminal.NodeId).FirstOrDefault();
            if (terminalMerchantDetails != null)
                transaction.MerchantBranchId = terminalMerchantDetails.MerchantBranchId;

            transaction.AggregatorId = merchant.AggregatorId;
            // "00" converts to 0, so approved refunds store an empty ExtraInformation and declined
            // ones store the error text.
            transaction.ExtraInformation = Convert.ToInt32(response.ActionCode) == 0 ? string.Empty : responseErrorMessage;

            // The save returns the new id, which is written back to the object before the object
            // is kept as currenTransaction.
            transaction.ID = TransactionDBHelper.SaveTransaction(transaction);
            trxnId = transaction.ID;

            currenTransaction = transaction;

            if (Convert.ToInt32(response.ActionCode) == 0)
            {
                // The original is marked refunded only on approval, which blocks any later refund
                // of it in ValidateRequest.
                originalTransaction.IsRefunded = true;
                TransactionDBHelper.SaveTransaction(originalTransaction);
            }
            // Attaches the new transaction id to the existing communication log row.
            LogManager.LogCommunicationMessage(null, null, null, null, transaction.ID, null, null, null, null, 0, null, communicationLogId);

            return trxnId;
        }

        protected String FormatAmount(string amount, string currencyCode)
        {
            // Puts the currency code before the amount, separated by one space, so ("12.50",
            // "USD") gives "USD 12.50".
            String formatedAmount = string.Format("{0} {1}", currencyCode, amount);
            return formatedAmount;
        }

        protected String GetNotificationMessage(NotificationMessagesEnum messageKey, CUBELang lang)
        {
            var culture = GetCulture(lang);
            // Looks up the resource by the enum name in the culture for the requested language.
            var x = Common.Constants.Resources.NotificationMessages.ResourceManager.GetObject(messageKey.ToString(), culture);



            // A missing or blank resource gives an empty string, so the string.Format calls in
            // Execute then produce an empty message.
            if (x != null && !string.IsNullOrWhiteSpace(x.ToString()))
            {
                return x.ToString();
            }

            return string.Empty;
        }

        private int MapTransactionTypeToChannel(int typeId)
        {
            int channel = 0;
            // Only four message types are mapped, to channels 1, 2, 3 and 6. Zero, negative or any
            // other type returns 0.
            if (typeId > 0)
            {
                if (typeId == MessageTypeConstants.MT200)
                {
                    channel = 1;
                }
                else if (typeId == MessageTypeConstants.MT700)
                {
                    channel = 2;
                }
                else if (typeId == MessageTypeConstants.MT600)
                {

                    channel = 3;
                }
                else if (typeId == MessageTypeConstants.MT220)
                {
                    channel = 6;
                }
            }
            return channel;
        }
    }
}
