/*
 * Handles an incoming ISO payment message for a merchant terminal by parsing it, checking the
 * terminal, merchant, bank and any linked QR order, recording the transaction and answering with a
 * 0210 message whose action code reports the outcome. Execute drives the sequence. The validation
 * helpers fill instance fields (terminal, merchant, merchantChannel, qrOrder, mVisaOrder, payer
 * data, isShadowUpdated) that StoreTransaction, ShadowBalanceSuccess and the rollback in Execute's
 * catch block read later, so validation must run first. Once the reply buffer is set,
 * tokenization, order confirmation, push notifications, advice handling and response logging run
 * on a background task, and StoreTransaction queues merchant callbacks as a Hangfire job.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using SOLRANEX.DBHelper;
using SOLRANEX.Utilities;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Framework.Core;
using Common.Message.Framework;
using Common.Message.Framework.core;
using Common.Message.CubeMessages;
using Common.Message.BalanceManagement;
using Common.Message.IntegrationMessages.Tokenization;
using Common.Message.mVisaMessages;
using Framework.Manager;
using SOLRANEX.Adapters;
using SOLRANEX.Security;
using SOLRANEX.HostsCommunicatorEngine;
using Common.Message.IntegrationMessages.Invoice;
using SOLRANEX.ISOEngine;
using Hangfire;
using Hangfire.Server;
using Hangfire.Client;
using Common.Message.IntegrationMessages;
using Framework.Definitions;
using System.Linq.Expressions;
using Common.Message.IntegrationMessages.PayInterface;

#endregion

namespace SOLRANEX.mVisaManagement
{
	/// <summary>
	/// The fields carry state between the steps of a request. ActionCodeForResponse holds the code
	/// chosen by a failed check, or the success code once the payment is stored. txnId is the saved
	/// payment ID that reversals link to. MaskedCardNo and CardHolderName are the payer details
	/// that StoreTransaction copies into reversal records. messageToBeLogged is a timing trace
	/// written once at the end of Execute.
	/// </summary>
	public class P2MService<T, R> : TransformOperationBase<T, R>
		where T : P2MmVisaReq, new()
		where R : P2MmVisaRes, new()
	{
		#region Attributes

		private FetchMerchantChannelRes merchantChannel = null;
		private string MaskedCardNo;
		private string ConsumerPan;
		private string CardHolderName = string.Empty;
		private long txnId = 0;
		private long mVisaTranasctionId = 0;
		private QROrder qrOrder = null;
		private mVisaOrder mVisaOrder = null;
		private string merchantReference = string.Empty;
		private Currency currency = null;
		private bool isShadowUpdated;
		private StringBuilder messageToBeLogged = new StringBuilder();

		#endregion Attributes

		#region Properties

		private Merchant merchant { get; set; }

		private Terminal terminal { get; set; }

		private string ActionCodeForResponse { get; set; }
		protected virtual string InternalRequestLogDateTime { get; set; }
		protected virtual string InternalResponseLogDateTime { get; set; }
		protected virtual string ExternalRequestLogDateTime { get; set; }
		protected virtual string ExternalResponseLogDateTime { get; set; }
		protected virtual int? CommunicationLogTerminalNodeId { get; set; }
		private string _ExternalResponse;

		protected virtual string ExternalResponse
		{
			get { return _ExternalResponse; }
			set
			{
				// Assigning the value stamps the time (month/day/year, 12-hour clock with
				// milliseconds and AM/PM). LogExternalResponse sends this stamp, so the value must
				// be assigned before that call.
				ExternalResponseLogDateTime = DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt");
				_ExternalResponse = value;
			}
		}

		private string _ExternalRequest;

		protected virtual string ExternalRequest
		{
			get { return _ExternalRequest; }
			set
			{
				// LogExternalRequest sends ExternalRequestLogDateTime, so this property must be
				// assigned before that call; Execute does this just before logging.
				ExternalRequestLogDateTime = DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt");
				_ExternalRequest = value;
			}
		}

		#endregion

		#region Functions
		protected override void Execute(T requestParameter, R responseParameter)
		{
			// responseFromExternalResponse receives the parsed incoming request, and
			// executeTransactionRes is the outgoing reply being built. Its empty
			// CardAcceptorIDcode and ApprovalCode give the reply defined values even when a
			// failure comes before those fields are filled.
			ExecuteTransactionRes responseFromExternalResponse = new ExecuteTransactionRes();
			MVISAMessagesAdapter mVISAAdapter = new MVISAMessagesAdapter();

			Transaction transaction = new Transaction();

			ExecuteTransactionReq executeTransactionRes = new ExecuteTransactionReq()
			{
				CardAcceptorIDcode = string.Empty,
				ApprovalCode = string.Empty
			};

			try
			{
				messageToBeLogged.AppendLine($"-------------------------------------------Start of P2MService {DateTime.Now}");
				// The raw request is logged before parsing, so a malformed message still leaves a
				// log entry. LogExternalRequest also sets CurrCommunicationLog, which every later
				// LogException call refers to.
				ExternalRequest = requestParameter.IsoMessage.ToString();
				LogExternalRequest();

				//Convert iso message to object
				messageToBeLogged.AppendLine($"-------------------------------------------Start of ConvertFromExternalResponse {DateTime.Now}");
				mVISAAdapter.ConvertFromExternalResponse(requestParameter.IsoMessage, responseFromExternalResponse);
				messageToBeLogged.AppendLine($"-------------------------------------------End of ConvertFromExternalResponse {DateTime.Now}");

				// The reply echoes the request's identifying fields (PAN, processing code, amount,
				// trace number, retrieval reference, dates) so the sender can match it. The
				// transmission time is formatted as MMddHHmmss, or left empty when the parsed
				// request has no DateTime.
				executeTransactionRes.MessageTypeID = "0210";
				executeTransactionRes.PAN = responseFromExternalResponse.PAN;
				executeTransactionRes.ProcessingCode = responseFromExternalResponse.ProcessingCode;
				executeTransactionRes.AmountTrxn = responseFromExternalResponse.AmountTrxn;
				executeTransactionRes.DatetimeTransmission = responseFromExternalResponse.DateTime.HasValue ? responseFromExternalResponse.DateTime.Value.ToString("MMddHHmmss") : string.Empty;
				executeTransactionRes.SystemTraceNr = responseFromExternalResponse.SystemTraceNr;
				executeTransactionRes.CardAcceptorTerminalID = responseFromExternalResponse.CardAcceptorTerminalID;
				executeTransactionRes.MerchantType = responseFromExternalResponse.MerchantType;
				executeTransactionRes.RetrievalRefNr = responseFromExternalResponse.RetrievalRefNr;
				executeTransactionRes.MerchantName = responseFromExternalResponse.MerchantName;
				executeTransactionRes.DateTimeLocalTrxn = responseFromExternalResponse.DateTimeLocalTrxn;
				executeTransactionRes.FunctionCode = responseFromExternalResponse.AcquirerCode;
				executeTransactionRes.field63 = "& 0000200038! 1600016 mVisa merchant  ";
				executeTransactionRes.CurrencyCodeTrxn = responseFromExternalResponse.CurrencyCode;
				executeTransactionRes.MsgReasonCode = responseFromExternalResponse.POSCondCode;
				executeTransactionRes.B60 = responseFromExternalResponse.B62;

				// The currency is matched by the request's numeric code and is null when unknown.
				// ValidateQrOrder later uses its DecimalPlace, and a non-numeric code makes
				// Convert.ToInt16 throw into the catch block.
				currency = CacheManager.Instance.CurrencyList.Where(x => x.Id == Convert.ToInt16(responseFromExternalResponse.CurrencyCode)).FirstOrDefault();

				//Validate Merchant 
				messageToBeLogged.AppendLine($"-------------------------------------------Start of ValidateTerminalWithMerchant {DateTime.Now}");
				// ValidateTerminalWithMerchant throws on any failed check, so merchant is set by
				// the next line. It also reserves the amount against the shadow balance limit.
				// Format "0" writes the merchant ID as a plain whole number.
				ValidateTerminalWithMerchant(responseFromExternalResponse);
				messageToBeLogged.AppendLine($"-------------------------------------------End of ValidateTerminalWithMerchant {DateTime.Now}");
				executeTransactionRes.CardAcceptorIDcode = merchant.MerchantId.ToString("0");
				//Validate QR order
				messageToBeLogged.AppendLine($"-------------------------------------------Start of ValidateQrOrder {DateTime.Now}");
				ValidateQrOrder(responseFromExternalResponse);
				messageToBeLogged.AppendLine($"-------------------------------------------End of ValidateQrOrder {DateTime.Now}");
				// The success code is set only after both validations pass. StoreTransaction
				// converts this code into the stored ResponseCode.
				executeTransactionRes.ActionCode = MiGSConstants.SuccessActionCode;

				messageToBeLogged.AppendLine($"-------------------------------------------Start of StoreTransaction {DateTime.Now}");

				// Once the payment is saved, ActionCodeForResponse becomes the success code. An
				// exception after this point (for example in ShadowBalanceSuccess or message
				// encoding) still returns the success code from the catch block, because the
				// transaction already exists. The approval code carries the transaction ID.
				transaction = StoreTransaction(responseFromExternalResponse, executeTransactionRes.ActionCode, TransactionTypeLookup.TwoPartyPayment);

				messageToBeLogged.AppendLine($"-------------------------------------------End of StoreTransaction {DateTime.Now}");

				txnId = transaction.ID;
				ActionCodeForResponse = executeTransactionRes.ActionCode;
				executeTransactionRes.ApprovalCode = transaction.ID.ToString();

				messageToBeLogged.AppendLine($"-------------------------------------------Start of ShadowBalanceSuccess {DateTime.Now}");
				// Commits the amount reserved by the limit check, together with fees and net
				// settlement, against the stored transaction.
				ShadowBalanceSuccess(responseFromExternalResponse, transaction, (int)TransactionTypeLookup.TwoPartyPayment);
				messageToBeLogged.AppendLine($"-------------------------------------------End of ShadowBalanceSuccess {DateTime.Now}");

				//Convert response object to iso message
				messageToBeLogged.AppendLine($"-------------------------------------------Start of ConvertToExternalRequest {DateTime.Now}");
				// The reply is encoded and handed to the caller before the background work starts,
				// so the caller does not wait on tokenization, order confirmation or
				// notifications.
				var mVISAResponse = (IsoMessageReq)mVISAAdapter.ConvertToExternalRequest(executeTransactionRes, MessageFormat.mVisa);
				responseParameter.ResponseMessageBuffer = mVISAResponse.MessageBuffer;
				messageToBeLogged.AppendLine($"-------------------------------------------End of ConvertToExternalRequest {DateTime.Now}");


				ExternalResponse = mVISAResponse.ToString();

				// The task keeps running after Execute returns and reads instance fields (qrOrder,
				// mVisaOrder, txnId, MaskedCardNo). Its exceptions are only logged and cannot
				// change the reply. CheckTransactionAdvice comes after UpdatePaymentOrderStatus
				// because a reversal reverts the order confirmation; in the other order, the
				// confirmation would overwrite the revert. The response is logged last so that
				// txnId is recorded with it.
				Task.Run(() =>
				{
					try
					{
						SaveTokenInfo(responseFromExternalResponse, transaction.ID);

						UpdatePaymentOrderStatus(requestParameter, merchant, terminal, responseFromExternalResponse.RetrievalRefNr);

						//send the notification
						NotificationHandling(responseFromExternalResponse, transaction.ID, MaskedCardNo, CardHolderName, TransactionTypeLookup.TwoPartyPayment);
						CheckTransactionAdvice(responseFromExternalResponse, executeTransactionRes, transaction);

						LogExternalResponse();
					}
					catch (Exception ex)
					{
						LogManager.LogException(ex, CurrCommunicationLog);
					}
				});
			}
			catch (Exception ex)
			{
				// The reply code is chosen in priority order: first a code set by a failed check
				// ("96" maintenance, "03" inactive), then the success code if the payment was
				// already stored, and otherwise "12".
				try
				{
					LogManager.LogException(ex, CurrCommunicationLog);
					if (!string.IsNullOrWhiteSpace(ActionCodeForResponse))
					{
						executeTransactionRes.ActionCode = ActionCodeForResponse;
					}
					else
					{
						executeTransactionRes.ActionCode = "12";
					}
					// If the limit check reserved an amount, it is either committed or released.
					// Commit happens when an approved payment was stored. Otherwise
					// ShadowBalanceFaild releases it. Example: the limit check passes but
					// ValidateQrOrder rejects the amount, so txnId is 0 and the reservation is
					// released.
					if (isShadowUpdated)
					{
						if (txnId > 0 && executeTransactionRes.ActionCode == MiGSConstants.SuccessActionCode)
						{
							ShadowBalanceSuccess(responseFromExternalResponse, transaction, (int)TransactionTypeLookup.TwoPartyPayment);
						}
						else
						{
							ShadowBalanceFaild(responseFromExternalResponse);
						}
					}


					// A declined payment is recorded only when terminal and merchant were resolved
					// and nothing was saved yet. That StoreTransaction call still needs a payer
					// PAN in field63. If the PAN is missing, the call throws, the exception is
					// logged, and the reply is still built.
					if (merchant != null && terminal != null && !executeTransactionRes.ActionCode.Equals(MiGSConstants.SuccessActionCode) && txnId == 0)
					{
						try
						{
							transaction = StoreTransaction(responseFromExternalResponse,
							executeTransactionRes.ActionCode, TransactionTypeLookup.TwoPartyPayment);
						}
						catch (Exception ex2)
						{
							LogManager.LogException(ex2, CurrCommunicationLog);
						}
					}
					// The reply is encoded on the error path too. If this encoding throws, the
					// exception is only logged and ResponseMessageBuffer keeps whatever value it
					// already had.
					var mVISAResponse = (IsoMessageReq)mVISAAdapter.ConvertToExternalRequest(executeTransactionRes, MessageFormat.mVisa);
					responseParameter.ResponseMessageBuffer = mVISAResponse.MessageBuffer;

					ExternalResponse = mVISAResponse.ToString();

				}
				catch (Exception ex2)
				{
					LogManager.LogException(ex2, CurrCommunicationLog);
				}
			}

			// The trace is written once per call on both paths. Entries that the background task
			// appends after this point are not included.
			messageToBeLogged.AppendLine($"-------------------------------------------End of P2MService {DateTime.Now}");
			LogManager.LogMessage(messageToBeLogged, "P2MService");
		}

		private void CheckTransactionAdvice(ExecuteTransactionRes responseFromExternalResponse, ExecuteTransactionReq executeTransactionRes, Transaction transaction)
		{
			// Auto-reverses this payment when an advice record exists for its retrieval reference
			// number. adviceAdded records whether this call claimed the RRN in the shared queue,
			// so the claim is released on both the normal path and the exception path.
			bool adviceAdded = false;
			try
			{
				var mVisaAdvice = mVisaAdviceDBHelper.GetmVisaAdviceByRRN(responseFromExternalResponse.RetrievalRefNr);

				if (mVisaAdvice != null)
				{
					// When the RRN cannot be claimed, nothing further is done for it here.
					adviceAdded = P2MReversalBase<P2MReversalmVisaReq, P2MReversalmVisaRes>.TryAddAdviceToQueue(responseFromExternalResponse.RetrievalRefNr);
					if (adviceAdded)
					{
						// Reversal records carry OriginalTxnId = txnId (StoreTransaction's
						// non-payment branch). A TwoPartyReversal or mVisaAutoReversal row
						// therefore means this payment is already reversed, and the steps below
						// are skipped.
						var originalTransactions = TransactionDBHelper.GetTransactionByOriginalTxnId(txnId);

						if (!originalTransactions.Any(s => s.TxnTypeId == (int)TransactionTypeLookup.TwoPartyReversal || s.TxnTypeId == (int)TransactionTypeLookup.mVisaAutoReversal))
						{
							decimal txnAmount = Convert.ToDecimal(responseFromExternalResponse.AmountTrxn);

							// Reversal steps run in order: limit check for the reversal type,
							// storing the reversal with the same action code, committing the
							// shadow balance, reverting the order, sending a refund notification,
							// and flagging the original as refunded. If the limit check fails it
							// throws, and the catch releases the queue claim.
							ShdadowBalanceLimit(responseFromExternalResponse, txnAmount, (int)TransactionTypeLookup.mVisaAutoReversal);

							var MarkedTrans = StoreTransaction(responseFromExternalResponse,
							executeTransactionRes.ActionCode, TransactionTypeLookup.mVisaAutoReversal);

							ShadowBalanceSuccess(responseFromExternalResponse, MarkedTrans, (int)TransactionTypeLookup.mVisaAutoReversal);

							RevertPaymentOrderStatus(responseFromExternalResponse.RetrievalRefNr);

							NotificationHandling(responseFromExternalResponse, MarkedTrans.ID, MaskedCardNo, CardHolderName, TransactionTypeLookup.mVisaAutoReversal);

							UpdateOriginalTxnRefund(transaction);
						}
						P2MReversalBase<P2MReversalmVisaReq, P2MReversalmVisaRes>.TryRemoveAdviceFromQueue(responseFromExternalResponse.RetrievalRefNr);
					}
				}
			}
			catch (Exception ex)
			{
				if (adviceAdded)
					P2MReversalBase<P2MReversalmVisaReq, P2MReversalmVisaRes>.TryRemoveAdviceFromQueue(responseFromExternalResponse.RetrievalRefNr);
				LogManager.LogException(ex, CurrCommunicationLog);
			}
		}

		protected void UpdateOriginalTxnRefund(Transaction transaction)
		{
			try
			{
				// Sets the flag on the transaction object passed in and saves the whole record
				// again; a failure is only logged.
				transaction.IsRefunded = true;
				TransactionDBHelper.SaveTransaction(transaction);
			}
			catch (Exception ex)
			{
				LogManager.LogException(ex, CurrCommunicationLog);
			}
		}

		private void ShadowBalanceFaild(ExecuteTransactionRes responseFromExternalResponse)
		{
			// Releases the reserved amount, always under the TwoPartyPayment type. The current
			// isShadowUpdated is passed in and the returned flag is stored, so later steps see the
			// released state.
			var command = new ValidateShadowBalance();

			var result = command.ShadowBalanceFail(new ValidateShadowBalanceReq()
			{
				CurrentMerchant = merchant,
				TxnAmount = responseFromExternalResponse.AmountTrxn,
				TerminalId = Convert.ToString(terminal.TerminalId),
				TxnTypeId = (int)TransactionTypeLookup.TwoPartyPayment,
				IsShadowUpdated = isShadowUpdated,
				CurrencyId = Convert.ToInt32(responseFromExternalResponse.CurrencyCode)
			});
			isShadowUpdated = result.IsShadowUpdated;
		}

		private void NotificationHandling(ExecuteTransactionRes responseFromExternalResponse,
			long transactionId, string CardNo, string CardHolderName, TransactionTypeLookup transactionType)
		{
			try
			{
				// The transaction type's IsRefund flag selects refund wording over payment
				// wording. A missing type, currency, account ID or profile throws here, and the
				// catch only logs it, so no notification is saved.
				var transType = CacheManager.Instance.TransactionTypesList.Where(x => x.TransactionTypeId == (int)transactionType).FirstOrDefault();
				var isRefund = transType.IsRefund;
				var currency = CacheManager.Instance.CurrencyList.Where(s => s.Id == Convert.ToInt64(responseFromExternalResponse.CurrencyCode)).FirstOrDefault();
				//Send notification to the merchant/terminal
				mVisaAccount account = mVisaAccountDBHelper.GetmVisaAccount(terminal.mVisaAccountId.Value);
				UserNotification notification = new UserNotification();
				notification.Date = DateTime.Now;
				notification.TransId = transactionId;
				notification.From = CardNo;
				notification.FromName = CardHolderName;
				UserProfile userProfile = null;
				UserProfile terminalUserProfile = null;

				// Only the first merchant profile and the first terminal profile with a push token
				// are used. Each gets its own push, and a null profile is skipped.
				userProfile = UserProfileDBHelper.GetMerchantUserProfiles(merchant.MerchantRefId).Where(x => x.FBToken != null).FirstOrDefault();
				terminalUserProfile = UserProfileDBHelper.GetTerminalUserProfiles(terminal.NodeId).Where(x => x.FBToken != null).FirstOrDefault();

				decimal amount = 0;
				// The amount is converted from minor units using the currency's DecimalPlace, then
				// formatted with "N" plus that count. Example: with DecimalPlace 2, 1234.5 formats
				// with "N2" as "1,234.50" in a comma-grouping culture, and FormatAmount then gives
				// "ABC 1,234.50".
				amount = AmountConverter.ConvertFromPiaster(Convert.ToDecimal(responseFromExternalResponse.AmountTrxn), currency.DecimalPlace);
				string currencyText = CurrencyHelper.GetCurrency(responseFromExternalResponse.CurrencyCode.ToString(), Common.Constants.CUBELang.ar);
				string amountFormat = "N" + currency.DecimalPlace.ToString();

				// A merchant-flagged account names the merchant and addresses its merchant ID.
				// Otherwise the terminal name, terminal ID and fixed currency labels are used.
				// English text uses the currency description and Arabic text uses CurrencyHelper's
				// label.
				if (account != null && account.IsMerchant)
				{
					notification.Message = string.Format(GetNotificationMessage(isRefund ? Common.Constants.NotificationMessagesEnum.msgRefundSentToBank : Common.Constants.NotificationMessagesEnum.msgPaymentReceivedFromBank, Common.Constants.CUBELang.en), FormatAmount(string.Format("{0:" + amountFormat + "}", amount), currency.Describtion), merchant.MerchantName);
					notification.MessageAr = string.Format(GetNotificationMessage(isRefund ? Common.Constants.NotificationMessagesEnum.msgRefundSentToBank : Common.Constants.NotificationMessagesEnum.msgPaymentReceivedFromBank, Common.Constants.CUBELang.ar), FormatAmount(string.Format("{0:" + amountFormat + "}", amount), currencyText), merchant.MerchantName);
					notification.To = Convert.ToString(merchant.MerchantId);
					notification.ToName = merchant.MerchantName;
				}
				else
				{
					notification.Message = string.Format(GetNotificationMessage(isRefund ? Common.Constants.NotificationMessagesEnum.msgRefundSentToBank : Common.Constants.NotificationMessagesEnum.msgPaymentReceivedFromBank, Common.Constants.CUBELang.en), FormatAmount(string.Format("{0:" + amountFormat + "}", amount), PWMSCommunicatorConstants.Currency), terminal.Name);
					notification.MessageAr = string.Format(GetNotificationMessage(isRefund ? Common.Constants.NotificationMessagesEnum.msgRefundSentToBank : Common.Constants.NotificationMessagesEnum.msgPaymentReceivedFromBank, Common.Constants.CUBELang.ar), FormatAmount(string.Format("{0:" + amountFormat + "}", amount), PWMSCommunicatorConstants.CurrencyAr), terminal.Name);
					notification.To = Convert.ToString(terminal.TerminalId);
					notification.ToName = terminal.Name;
				}


				notification.MerchantRefId = merchant.MerchantRefId;
				// The notification is saved first so that its ID can be sent with each push below.
				var noificationId = UserNotificationDBHelper.SaveNotification(notification);
				//Send Fb Notification
				if (userProfile != null)
				{
					// The Arabic text and language are chosen when the profile's Lang is set and
					// differs from "en"; a null Lang gets English. The channel value comes from
					// MapTransactionTypeToChannel(MT600).
					PushNotificationManager.NotifyAsync(
							 userProfile.FBToken,
							 MapTransactionTypeToChannel(MessageTypeConstants.MT600),
							 ((userProfile.Lang != null) && (userProfile.Lang != CUBELang.en.ToString())) ? notification.MessageAr : notification.Message,
							 noificationId,
							 ((userProfile.Lang != null) && (userProfile.Lang != CUBELang.en.ToString())) ? Common.Constants.CUBELang.ar : Common.Constants.CUBELang.en,
							 Convert.ToString(transactionId), null, "");
				}
				if (terminalUserProfile != null)
				{
					PushNotificationManager.NotifyAsync(
							 terminalUserProfile.FBToken,
							 MapTransactionTypeToChannel(MessageTypeConstants.MT600),
							 ((terminalUserProfile.Lang != null) && (terminalUserProfile.Lang != CUBELang.en.ToString())) ? notification.MessageAr : notification.Message,
							 noificationId,
							 ((terminalUserProfile.Lang != null) && (terminalUserProfile.Lang != CUBELang.en.ToString())) ? Common.Constants.CUBELang.ar : Common.Constants.CUBELang.en,
							 Convert.ToString(transactionId), null, "");
				}
				//END Send Fb Notification
			}
			catch (Exception ex)
			{
				LogManager.LogException(ex, CurrCommunicationLog);
			}
		}

		private void LogExternalRequest()
		{
			try
			{
				// The request is encrypted before storage, and a blank request is stored as null.
				// The returned ID becomes CurrCommunicationLog. If logging throws, the exception
				// is logged against 0 and CurrCommunicationLog keeps its previous value.
				string IsoMessageReq = !string.IsNullOrWhiteSpace(ExternalRequest) ? RC5DataEncryption.EncryptData(ExternalRequest) : null;
				CurrCommunicationLog =
					LogManager.LogCommunicationMessage(
						null,
						null,
						IsoMessageReq,
						null, 0, null, null, (int)InterfaceSource.mVisaHost, (int)TransactionTypeLookup.TwoPartyPayment, 0,
						DateTime.Now.ToString(), 0, RC5DataEncryption.EncryptData("mVisaP2M"),
						null, null, ExternalRequestLogDateTime, null, null);
			}
			catch (Exception ex)
			{
				LogManager.LogException(ex, 0);
			}
		}

		private void LogExternalResponse()
		{
			try
			{
				// Updates the same log entry, referenced by CurrCommunicationLog, with the
				// encrypted response, txnId and, when set, the terminal node and merchant
				// reference.
				string IsoMessageReq = !string.IsNullOrWhiteSpace(ExternalResponse) ? RC5DataEncryption.EncryptData(ExternalResponse) : null;
				LogManager.LogCommunicationMessage(
						null,
						null,
						null,
						IsoMessageReq, txnId, terminal?.NodeId, merchant?.MerchantRefId, null, null, 0, null, CurrCommunicationLog,
						null, null, null, null, ExternalResponseLogDateTime);
			}
			catch (Exception ex)
			{
				LogManager.LogException(ex, CurrCommunicationLog);
			}
		}

		#endregion Functions

		#region New BackEnd

		private bool ValidateTerminalWithMerchant(ExecuteTransactionRes request)
		{
			// Checks run in order and the first failure throws. Only maintenance mode ("96") and
			// inactivity ("03") set ActionCodeForResponse; every other failure leaves it unset, so
			// Execute replies "12".
			bool isMaintenanceMode;
			ConfParameter maintenanceModeParam =
				SysConfigurationManager.GetMaintenanceMode();
			// Maintenance mode applies only when the parameter exists and parses as true ("true"
			// or "True"). Any other value is ignored.
			if (maintenanceModeParam != null
				&& bool.TryParse(maintenanceModeParam.ParamValue, out isMaintenanceMode)
				&& isMaintenanceMode)
			{
				ActionCodeForResponse = "96";
				throw new SOLRANEXBusinessException(GetErrorMessage(ErrorMessagesEnum.MaintenanceMode));
			}

			// The request's PAN is treated as the merchant-side account ID. It is RC4-encrypted
			// before the lookup, because terminals are searched by the encrypted value.
			string mVisaAccountId = request.PAN;
			if (string.IsNullOrWhiteSpace(mVisaAccountId))
			{
				throw new SOLRANEXSystemException("Invalid merchant mVisa account Id");
			}

			var encryptedMVisaId = RC4DataEncryption.EncryptData(mVisaAccountId);
			terminal = TerminalDBHelper.GetTerminalBymVisaAccountId(encryptedMVisaId);

			// The terminal must exist, be flagged IsMVisa and not have SuspendmVisa set.
			if (terminal == null
				|| !terminal.IsMVisa
				|| terminal.SuspendmVisa)
			{
				throw new SOLRANEXSystemException("Invalid terminal");
			}

			var terminalMerchant = TerminalMerchantDBHelper.GetTerminalMerchantByNodeId(terminal.NodeId);
			if (terminalMerchant == null)
			{
				throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotMerchant);
			}
			// The merchant comes from the terminal's primary link. With no links or no primary
			// link, TerminalNotMerchant is thrown.
			var primaryMerchant = terminalMerchant.FirstOrDefault(tm => tm.IsPrimary);

			if (primaryMerchant == null)
			{
				throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotMerchant);
			}

			merchant = MerchantDBHelper.GetMerchant(primaryMerchant.MerchantRefId, false);

			if (merchant == null)
			{
				throw new SOLRANEXSystemException("Invalid merchant");
			}

			messageToBeLogged.AppendLine($"-------------------------------------------Start of FetchMerchantChannel {DateTime.Now}");
			var merchantChannelCmd = new FetchMerchantChannel();
			merchantChannel = merchantChannelCmd.ExecuteOperation(new FetchMerchantChannelReq()
			{
				Merchant =
				merchant
			});
			messageToBeLogged.AppendLine($"-------------------------------------------End of FetchMerchantChannel {DateTime.Now}");

			if (!merchantChannel.IsmVisa)
			{
				throw new SOLRANEXBusinessException("Invalid merchant");
			}

			// The merchant's bank configuration must have both DigQR_IsmVisa and IsDigQR set. A
			// merchant without a BankId is looked up under the default value.
			var bankConfigurationList = CacheManager.Instance.GetBankConfiguration(merchant.BankId.GetValueOrDefault());

			if (bankConfigurationList == null || !bankConfigurationList.DigQR_IsmVisa || !bankConfigurationList.IsDigQR)
			{
				throw new SOLRANEXBusinessException("Invalid Bank");
			}

			messageToBeLogged.AppendLine($"-------------------------------------------Start of CheckActivityMerchantAndTerminal {DateTime.Now}");
			var checkStatus = new CheckActivityMerchantAndTerminal();
			var resultStatus = checkStatus.ExecuteOperation(new CheckActivityMerchantAndTerminalReq()
			{
				CurrentMerchant = merchant,
				CurrentTerminal = terminal,
				CheckForChannel = TransactionChannel.mVisa
			});

			if (!resultStatus.IsValid)
			{
				ActionCodeForResponse = "03";
				throw new SOLRANEXBusinessException(GetErrorMessage(ErrorMessagesEnum.MerchantNotActive));
			}
			messageToBeLogged.AppendLine($"-------------------------------------------End of CheckActivityMerchantAndTerminal {DateTime.Now}");

			//validate balance limit
			messageToBeLogged.AppendLine($"-------------------------------------------Start of ShdadowBalanceLimit {DateTime.Now}");
			// The limit check runs last, so nothing is reserved unless every other check passed.
			// It sets isShadowUpdated, which Execute's catch uses to undo the reservation.
			if (merchant != null)
			{
				decimal txnAmount = Convert.ToDecimal(request.AmountTrxn);
				ShdadowBalanceLimit(request, txnAmount, (int)TransactionTypeLookup.TwoPartyPayment);
			}
			messageToBeLogged.AppendLine($"-------------------------------------------End of ShdadowBalanceLimit {DateTime.Now}");
			return true;
		}

		private void ValidateQrOrder(ExecuteTransactionRes request)
		{
			#region QR Order

			// An order ID of 0 means no QR order. The payment then proceeds without order checks
			// and without an order link.
			List<Token> base24Tokens = TokenParser.GetAllTokens(request.field63);
			long orderId = GetQrOrderId(request.AccountIdentification1, base24Tokens);
			if (orderId > 0)
			{
				qrOrder = QROrderDBHelper.GetQROrder(orderId);

				// Only QR orders linked to an mVisaOrderId are validated. qrOrder stays set either
				// way, so UpdatePaymentOrderStatus still writes the TransactionId onto it.
				if (qrOrder != null && qrOrder.mVisaOrderId.HasValue)
				{
					merchantReference = qrOrder.MerchantReference;
					mVisaOrder = mVisaOrderDBHelper.GetmVisaOrder(qrOrder.mVisaOrderId.Value);

					#region Validate Order Details
					if (mVisaOrder != null)
					{
						// The amount may never be below the order amount. Example: with
						// orderAmount 10000, a presentment channel accepts exactly 10000, and any
						// other channel accepts 10000 to 20000.
						decimal orderAmount = AmountConverter.ConvertToPiaster(mVisaOrder.Amount, currency.DecimalPlace);
						if (Convert.ToInt32(request.AmountTrxn) < orderAmount
							|| (merchantChannel.IsPresentment && Convert.ToInt32(request.AmountTrxn) > orderAmount)
							|| (!merchantChannel.IsPresentment && Convert.ToInt32(request.AmountTrxn) > (orderAmount * 2)))
						{
							throw new SOLRANEXSystemException(MwServerConstants.TransactionAmountError);
						}

						//validate if the order expired
						long? expTime = qrOrder.Validity;
						// Validity is counted in minutes from the order date. Null or 0 means no
						// expiry. Example: with Validity 15 and an order at 10:00, payment is
						// refused after 10:15.
						if (expTime > 0)
						{
							DateTime orderDatePlusValidity = mVisaOrder.Date.AddMinutes((long)expTime);
							if (orderDatePlusValidity < DateTime.Now)
							{
								throw new SOLRANEXBusinessException(MwServerConstants.ExpiredTransaction);
							}
						}
						// A QR order already linked to a transaction cannot be paid a second time.
						if (qrOrder.TransactionId != null)
							throw new SOLRANEXBusinessException(MwServerConstants.TransactionAlreadyConfirmed);
					}
					#endregion

					#region Validate PayInter Order
					// A numeric OrderId is sent as OrderId and anything else as POID. Example:
					// "12345" becomes OrderId 12345, while "PO-7" is sent as POID.
					if (!string.IsNullOrWhiteSpace(qrOrder.OrderId))
					{
						long parsedOrderId = 0;
						bool isLongId = long.TryParse(qrOrder.OrderId, out parsedOrderId);
						OrderDetailsInqExternalReq orderDetailsInq = new OrderDetailsInqExternalReq();

						if (isLongId)
						{
							orderDetailsInq.OrderId = parsedOrderId;
						}
						else
						{
							orderDetailsInq.POID = qrOrder.OrderId;
						}

						messageToBeLogged.AppendLine($"-------------------------------------------Start of OrderDetailsInq {DateTime.Now}");
						OrderDetailsInqExternalRes orderDetailsInqRes = InvoiceCloudCommunicator.Instance.SendRequest<OrderDetailsInqExternalRes>(orderDetailsInq,
										InvoiceCloudCommunicatorServices.OrderDetailsInq, RequestLanguage, false);
						messageToBeLogged.AppendLine($"-------------------------------------------End of OrderDetailsInq {DateTime.Now}");

						// A missing or unsuccessful inquiry fails with the service's message, or
						// with the connection error when there is none. The order must be
						// WaitingBankResponse or OrderResponded; otherwise the status name appears
						// in the error.
						if (orderDetailsInqRes == null ||
							!orderDetailsInqRes.Success)
						{
							throw new SOLRANEXSystemException(
								orderDetailsInqRes?.Message ?? MwServerConstants.ServerConnectionError);
						}

						if (orderDetailsInqRes.OrderStatus != (int)OrderPaymentStatus.WaitingBankResponse
							&& orderDetailsInqRes.OrderStatus != (int)OrderPaymentStatus.OrderResponded)
						{
							throw new SOLRANEXSystemException(
								string.Format(MwServerConstants.InvalidOrder, ((OrderPaymentStatus)orderDetailsInqRes.OrderStatus).ToString()));
						}

					}
					#endregion
				}
			}
			#endregion
		}

		private void ShdadowBalanceLimit(ExecuteTransactionRes request, decimal TxnAmount, int txnTypeId)
		{
			//validate TXN amount + daily balance
			var validateShadowBalanceCommand = new ValidateShadowBalance();
			// The amount is passed as a decimal string. isShadowUpdated is stored before the
			// success check, so Execute's catch can release a reservation even when this check
			// throws.
			var validateShadowBalanceResult = validateShadowBalanceCommand.ShadowBalanceCheckLimit(new ValidateShadowBalanceReq()
			{
				CurrentMerchant = merchant,
				TxnAmount = TxnAmount.ToString(),
				TerminalId = Convert.ToString(terminal.TerminalId),
				TxnTypeId = txnTypeId,
				CurrencyId = Convert.ToInt32(request.CurrencyCode)
			}, false, false);

			isShadowUpdated = validateShadowBalanceResult.IsShadowUpdated;

			if (!validateShadowBalanceResult.Success)
			{
				throw new SOLRANEXBusinessException(validateShadowBalanceResult.ErrorMessage);
			}
		}

		private Transaction StoreTransaction(ExecuteTransactionRes response, string actionCode, TransactionTypeLookup transactionType)
		{
			//Store transaction
			Transaction transaction = new Transaction()
			{
				Date = DateTime.Now,
				Amount = Convert.ToDecimal(response.AmountTrxn),
				MerchantId = merchant.MerchantId,
				MerchantRefId = merchant.MerchantRefId,
				TerminalId = terminal.TerminalId,
				TerminalNodeId = terminal.NodeId,
				CurrencyId = Int16.Parse(response.CurrencyCode),
				ResponseCode = Convert.ToInt32(actionCode),
				TxnTypeId = (int)transactionType,
				MerchantName = response.MerchantName,
				ExternalReceiptNo = response.RetrievalRefNr,
				AggregatorId = merchant.AggregatorId
			};

			long referenceNumber = 0;

			// For payments, payer data comes from field63 tokens, with Q2 data preferred over P2P
			// data. The PAN is trimmed, masked for the record and kept in clear in ConsumerPan for
			// encryption and tokenization. A missing PAN throws before anything is saved.
			// ResponseCode is the numeric action code, so "12" is stored as 12.
			if (transactionType == TransactionTypeLookup.TwoPartyPayment)
			{
				List<Token> base24Tokens = TokenParser.GetAllTokens(response.field63);

				P2PTokenData p2pTokenData = TokenParser.GetQ2TokenData(base24Tokens);
				if (p2pTokenData == null)
					p2pTokenData = TokenParser.GetP2PTokenData(base24Tokens);

				if (p2pTokenData != null)
				{
					if (!string.IsNullOrWhiteSpace(p2pTokenData.CardNumber))
					{
						p2pTokenData.CardNumber = p2pTokenData.CardNumber.Trim();
						ConsumerPan = p2pTokenData.CardNumber;
						transaction.CardNo = ConsumerPan?.MaskCard();

					}

					transaction.CardHolderName = p2pTokenData.Name;
					CardHolderName = p2pTokenData.Name;
				}

				if (string.IsNullOrWhiteSpace(ConsumerPan))
					throw new SOLRANEXBusinessException("Invalid consumer PAN");

				MaskedCardNo = transaction.CardNo;
				CardHolderName = transaction.CardHolderName;
			}
			else
			{
				// Reversals copy the payer details captured by the payment and link OriginalTxnId
				// to txnId, which CheckTransactionAdvice queries.
				transaction.CardNo = MaskedCardNo;
				transaction.CardHolderName = CardHolderName;
				transaction.OriginalTxnId = txnId;
			}

			// The branch comes from the first terminal-merchant link for the terminal's node.
			var terminalMerchant = TerminalMerchantDBHelper.GetTerminalMerchantByNodeId(terminal.NodeId)?.FirstOrDefault();

			if (terminalMerchant != null)
				transaction.MerchantBranchId = terminalMerchant.MerchantBranchId;

			// The saved ID becomes the system reference, used in the payment-only record below and
			// in Notify.
			transaction.ID = TransactionDBHelper.SaveTransaction(transaction);

			referenceNumber = transaction.ID;

			if (transactionType == TransactionTypeLookup.TwoPartyPayment)
			{
				// Payments also get a record of the raw ISO fields and the encrypted consumer PAN.
				// Its ID is kept so that UpdatePaymentOrderStatus can link the paid order to it.
				mVisaTransaction mVISATran = new mVisaTransaction();
				mVISATran.MerchantType = response.MerchantType;
				mVISATran.POSCondCode = response.POSCondCode;
				mVISATran.POSEntryMode = response.POSEntryMode;
				mVISATran.B62 = response.B62;
				mVISATran.AcquirerCode = response.AcquirerCode;
				mVISATran.versions = response.field63;
				mVISATran.mVisaMerchantName = response.MerchantName;
				mVISATran.mVisaTerminalName = response.CardAcceptorTerminalID;
				mVISATran.TransactionId = referenceNumber;
				mVISATran.ReferenceNumber = response.RetrievalRefNr;
				if (!string.IsNullOrWhiteSpace(ConsumerPan))
				{
					mVISATran.ConsumerPAN = RC5DataEncryption.EncryptData(ConsumerPan);
				}

				mVisaTranasctionId = mVisaTransactionDBHelper.SavemVisaTransaction(mVISATran);
			}

			// Hangfire serializes this call and its arguments and runs Notify later on a worker,
			// so Notify sees the values as they are now, not later changes to this instance. It is
			// queued for every stored transaction, including declines and reversals.
			BackgroundJob.Enqueue(() => Notify(response, transactionType, referenceNumber, transaction, merchant, terminal, merchantChannel, MaskedCardNo, merchantReference, null));

			return transaction;
		}

		public void Notify(ExecuteTransactionRes response, TransactionTypeLookup transactionType,
			long referenceNumber, Transaction transaction, Merchant merchant, Terminal terminal, FetchMerchantChannelRes merchantChannel,
			string MaskedCardNo, string merchantReference, PerformContext context)
		{
			// Nothing is sent when neither a merchant nor an aggregator callback URL is
			// configured.
			var isNotifyURL = !string.IsNullOrWhiteSpace(merchantChannel.NotifyURL)
				   || !string.IsNullOrWhiteSpace(merchantChannel.AggNotifyURL);

			// Each counter starts at 1, is set to 2 before its send, and ends with the value
			// Notifiy returns. Reported takes the larger counter. Example: merchant 1 and
			// aggregator 3 give Reported 3; with only a merchant URL, the result is max(returned,
			// 1).
			int notifyRetryCounter = 1;
			int aggNotifyRetryCounter = 1;

			if (isNotifyURL)
			{
				try
				{
					//10 MERCHANT NOTIFICATION CASE
					if (!string.IsNullOrWhiteSpace(merchantChannel.NotifyURL))
					{
						notifyRetryCounter = 2;
						string merchantSecretKey = string.Empty;
						// The stored secret is RC4-decrypted; when none is configured, the default
						// terminal secret key is used.
						if (!string.IsNullOrWhiteSpace(merchantChannel.NotifySecretKey))
						{
							merchantSecretKey = RC4DataEncryption.DecryptData(merchantChannel.NotifySecretKey);
						}
						else
						{
							merchantSecretKey = MwServerConstants.TerminalSecretKey;
						}

						// ResponseCode 0 reports Approved/Success with the success action code.
						// Any other code is sent as its number, for example 3 as "3", so a leading
						// zero does not survive.
						NotifyPaymentReq notifyPaymentReq = new NotifyPaymentReq()
						{
							MerchantId = merchant.MerchantId.ToString("0"),
							TerminalId = terminal.TerminalId.ToString("0"),
							TxnType = transactionType,
							DateTimeLocalTrxn = DateTime.Now.ToString("yyyyMMddHHmmss"),
							AuthorizationDateTime = transaction.Date.GetValueOrDefault().ToString("yyyyMMddHHmmss"),
							Message = transaction.ResponseCode == 0 ? "Approved" : "Declined",
							PaidThrough = TransactionChannel.mVisa.ToString(),
							SystemReference = referenceNumber.ToString(),
							NetworkReference = response.RetrievalRefNr,
							MerchantReference = merchantReference,
							Amount = response.AmountTrxn,
							Tip = transaction.TipAmount.GetValueOrDefault().ToString(),
							Currency = response.CurrencyCode,
							PayerAccount = MaskedCardNo,
							Status = transaction.ResponseCode == 0 ? "Success" : "Failed",
							ActionCode = transaction.ResponseCode == 0 ? MiGSConstants.SuccessActionCode : transaction.ResponseCode.ToString(),
							SID = terminal.SID,
							Token = terminal.Token
						};

						notifyRetryCounter = SendNotificationToMerchant.Notifiy(notifyPaymentReq, merchantChannel.NotifyURL, merchantSecretKey, merchant.MerchantRefId, terminal.NodeId, false);
					}
					//10 Aggregator
					if (!string.IsNullOrWhiteSpace(merchantChannel.AggNotifyURL))
					{
						aggNotifyRetryCounter = 2;
						// The aggregator send reuses the NotifyURL and NotifySecretKey fields,
						// overwritten with the aggregator values. The merchant send has already
						// finished by this point.
						merchantChannel.NotifyURL = merchantChannel.AggNotifyURL;
						merchantChannel.NotifySecretKey = merchantChannel.AggNotifySecretKey;

						string aggregatorSecretKey = string.Empty;
						if (!string.IsNullOrWhiteSpace(merchantChannel.NotifySecretKey))
						{
							aggregatorSecretKey = RC4DataEncryption.DecryptData(merchantChannel.NotifySecretKey);
						}
						else
						{
							aggregatorSecretKey = MwServerConstants.TerminalSecretKey;
						}

						NotifyPaymentReq aggNotifyPaymentReq = new NotifyPaymentReq()
						{
							MerchantId = merchant.MerchantId.ToString("0"),
							TerminalId = terminal.TerminalId.ToString("0"),
							TxnType = transactionType,
							DateTimeLocalTrxn = DateTime.Now.ToString("yyyyMMddHHmmss"),
							AuthorizationDateTime = transaction.Date.GetValueOrDefault().ToString("yyyyMMddHHmmss"),
							Message = transaction.ResponseCode == 0 ? "Approved" : "Declined",
							PaidThrough = TransactionChannel.mVisa.ToString(),
							SystemReference = referenceNumber.ToString(),
							NetworkReference = response.RetrievalRefNr,
							MerchantReference = merchantReference,
							Amount = response.AmountTrxn,
							Tip = transaction.TipAmount.GetValueOrDefault().ToString(),
							Currency = response.CurrencyCode,
							PayerAccount = MaskedCardNo,
							Status = transaction.ResponseCode == 0 ? "Success" : "Failed",
							ActionCode = transaction.ResponseCode == 0 ? MiGSConstants.SuccessActionCode : transaction.ResponseCode.ToString(),
							SID = terminal.SID,
							Token = terminal.Token
						};

						aggNotifyRetryCounter = SendNotificationToMerchant.Notifiy(aggNotifyPaymentReq, merchantChannel.NotifyURL, aggregatorSecretKey, merchant.MerchantRefId, terminal.NodeId, false);
					}

					transaction.Reported = (notifyRetryCounter >= aggNotifyRetryCounter) ? notifyRetryCounter : aggNotifyRetryCounter;
					TransactionDBHelper.SaveTransaction(transaction);
				}
				catch (Exception ex)
				{
					// Hangfire injects the PerformContext when the job runs. At RetryCount 10 the
					// transaction is marked NotAcknowledged. Rethrowing marks the attempt as
					// failed for Hangfire.
					if (context.GetJobParameter<int>("RetryCount") == 10)
					{
						TransactionDBHelper.UpdateTransactionReportedState(referenceNumber, (int)TransactionReported.NotAcknowledged);
					}

					LogManager.LogException(ex, CurrCommunicationLog);
					throw ex;
				}
			}
		}
		
		private long GetQrOrderId(string accountIdentification1, List<Token> base24Tokens)
		{
			// AccountIdentification1 is preferred, and the token value is used only when it is
			// blank. Text that does not parse yields 0: "00123" gives 123, while "ABC" gives 0.
			long orderId = 0;
			if (!string.IsNullOrWhiteSpace(accountIdentification1))
			{
				long.TryParse(accountIdentification1, out orderId);
			}
			else
			{
				VisaNetSwitchTokenData visaNetSwitchTokenData = TokenParser.GetVisaNetSwitchTokenData(base24Tokens);
				if (visaNetSwitchTokenData != null)
				{
					long.TryParse(visaNetSwitchTokenData.ACCT_ID1, out orderId);
				}
			}
			return orderId;
		}

		protected string FormatAmount(string amount, string currencyCode)
		{
			// The currency text comes first, whatever the parameter order: ("10.00", "ABC") gives
			// "ABC 10.00".
			string FormattedAmount = string.Format("{0} {1}", currencyCode, amount);
			return FormattedAmount;
		}

		protected string GetNotificationMessage(NotificationMessagesEnum messageKey, CUBELang lang)
		{
			// The resource is looked up by the enum member's name in the culture for lang. A
			// missing or blank entry returns an empty string, and formatting that yields an empty
			// message.
			var culture = GetCulture(lang);

			var notificationMessage =
				Common.Constants.Resources.NotificationMessages.ResourceManager.GetObject(messageKey.ToString(),
					culture);
			if (notificationMessage != null && !String.IsNullOrWhiteSpace(notificationMessage.ToString()))
			{
				return notificationMessage.ToString();
			}
			return string.Empty;
		}

		private int MapTransactionTypeToChannel(int typeId)
		{
			// Maps the listed message-type constants to InterfaceSource values. Unknown or
			// non-positive values map to 0.
			int notificationType = 0;
			if (typeId > 0)
			{
				if (typeId == MessageTypeConstants.MT200)
				{
					notificationType = (int)InterfaceSource.VisaHost;
				}
				else if (typeId == MessageTypeConstants.MT700)
				{
					notificationType = (int)InterfaceSource.OctHost;
				}
				else if (typeId == MessageTypeConstants.MT600)
				{
					notificationType = (int)InterfaceSource.ChinaHost;
				}
				else if (typeId == MessageTypeConstants.MT220)
				{
					notificationType = (int)InterfaceSource.Phone;
				}
			}
			return notificationType;
		}

		private void ShadowBalanceSuccess(ExecuteTransactionRes responseFromExternalResponse,
			Transaction transaction, int trxnTypeId)
		{
			// The transaction must already be saved, because MDR is fetched by its ID. Net
			// settlement combines the amount, acquirer fees for merchant, bank, type and currency,
			// and MDR. The amount is sent as a whole number such as "12550", and non-numeric input
			// throws.
			var command = new ValidateShadowBalance();
			AMSService amsService = new AMSService();

			messageToBeLogged.AppendLine($"-------------------------------------------Start of GetMDRValue {DateTime.Now}");
			decimal? MDRValue = amsService.GetMDRValue(transaction.ID);
			messageToBeLogged.AppendLine($"-------------------------------------------End of GetMDRValue {DateTime.Now}");

			var result = command.ShadowBalanceSuccess(new ValidateShadowBalanceReq()
			{
				CurrentMerchant = merchant,
				TxnAmount = (Convert.ToInt64(responseFromExternalResponse.AmountTrxn)).ToString(),
				TrxnId = transaction.ID,
				TerminalId = Convert.ToString(terminal.TerminalId),
				TxnTypeId = trxnTypeId,
				NetAmount = TransactionManager.CalcNetSettlement(trxnTypeId,
				Convert.ToDecimal(responseFromExternalResponse.AmountTrxn), null, null, amsService.GetAcquirerFees(Convert.ToDecimal(responseFromExternalResponse.AmountTrxn),
				merchant.MerchantRefId, merchant.BankId.GetValueOrDefault(), trxnTypeId, Convert.ToInt32(responseFromExternalResponse.CurrencyCode)), MDRValue,
				merchant.BankId.GetValueOrDefault()),
				MDRValue = MDRValue,
				Transaction = transaction,
				CurrencyId = Convert.ToInt32(responseFromExternalResponse.CurrencyCode),
			}, false);
			isShadowUpdated = result.IsShadowUpdated;
		}

		private void SaveTokenInfo(ExecuteTransactionRes requestParameter, long braroNiaRefNo)
		{
			try
			{
				// Runs only when tokenization is enabled. The hash covers the sorted message type
				// and local time of the parsed request. A token is stored, linked by transaction
				// ID, only when a non-empty postfix comes back. Failures are only logged.
				if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.TokenizationEnabled))
				{
					CreatePaymentTokenReq paymentTokenReq = new CreatePaymentTokenReq();
					Dictionary<string, string> requestParams = new Dictionary<string, string>();
					requestParams.Add(MwServerConstants.MessageTypeID, requestParameter.MessageTypeID);
					requestParams.Add(MwServerConstants.DateTimeLocalTrxn, requestParameter.DateTimeLocalTrxn);
					string data = ComposeData(requestParams);

					string secureHash = string.Empty;
					secureHash =
						SecureHash.GenerateSecureHash(data, MwServerConstants.TokenizationSecretKey);
					paymentTokenReq.CardNumber = ConsumerPan;
					paymentTokenReq.SecureHash = secureHash;
					paymentTokenReq.PaymentMethod = (int)PaymentMethodEnum.mVisa;
					paymentTokenReq.MessageTypeID = requestParameter.MessageTypeID;
					paymentTokenReq.DateTimeLocalTrxn = requestParameter.DateTimeLocalTrxn;

					CreatePaymentTokenRes paymentTokenRes = TokenizationCommunicator.Instance.SendRequest<CreatePaymentTokenRes>(paymentTokenReq, TokenizationCommunicatorActions.CreatePaymentToken, RequestLanguage);

					if (paymentTokenRes == null || paymentTokenRes.Success != SuccessEnum.Success)
					{
						throw new SOLRANEXBusinessException(MwServerConstants.ServerConnectionError);
					}

					if (paymentTokenRes.Success == SuccessEnum.Success && !string.IsNullOrWhiteSpace(paymentTokenRes.TokenPostFix))
					{

						TransactionsTokenDBHelper.SaveTransactionsToken(new TransactionsToken()
						{
							OriginalTrxnId = braroNiaRefNo,
							Token = paymentTokenRes.TokenPostFix,
							CreateDate = DateTime.Now,
						});
					}
				}
			}
			catch (Exception ex)
			{
				LogManager.LogException(ex, CurrCommunicationLog);
			}
		}

		private string ComposeData(Dictionary<string, string> requestParameters)
		{
			// Builds key=value pairs sorted by key and joined with "&", so the hash input does not
			// depend on insertion order. Example: {B:2, A:1} gives "A=1&B=2".
			if (requestParameters == null)
				return string.Empty;

			string data = string.Empty;

			requestParameters = requestParameters.OrderBy(pair => pair.Key)
										.ToDictionary(pair => pair.Key, pair => pair.Value);

			foreach (var pair in requestParameters)
			{
				data += $"{pair.Key}={pair.Value}&";
			}

			// Remove leading and trailing "&"
			return data.Trim('&');
		}

		private void UpdatePaymentOrderStatus(T requestParameter, Merchant merchant, Terminal terminal, string referenceNumber)
		{
			try
			{
				// Nothing happens without a QR order. The linked order is marked paid only when
				// the reply code is success, but the QR order's TransactionId is written
				// regardless.
				if (qrOrder != null)
				{
					if (mVisaOrder != null && ActionCodeForResponse == MiGSConstants.SuccessActionCode)
					{
						mVisaOrder.mVisaTransactionId = mVisaTranasctionId;
						mVisaOrder.Status = (int)OrderStatus.Paid;
						mVisaOrderDBHelper.SavemVisaOrder(mVisaOrder);
					}
					qrOrder.TransactionId = txnId;
					QROrderDBHelper.SaveQROrder(qrOrder);

					bool IsUseSignalR = false;

					// The flag is false when the parameter is missing or unparsable. A failed
					// status push is logged on its own, so confirmation still proceeds.
					Boolean.TryParse(SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.IsUseSignalR), out IsUseSignalR); // Get SysConfigration parameter to validate if we can use SignalR with QR transactions

					if (IsUseSignalR && qrOrder != null && qrOrder.OrderSource == (int)OrderSourceLookup.Payinter)
					{
						try
						{
							CheckStatusReq checkStatus = new CheckStatusReq();
							checkStatus.OrderKey = qrOrder.OrderId;
							PayInterfaceCommunicator.Instance.SendRequest<CheckStatusRes>(checkStatus, PayInterfaceCommunicatorServices.CheckStatus, RequestLanguage, true);
						}
						catch (Exception ex)
						{
							LogManager.LogException(ex, CurrCommunicationLog);
						}
					}

					if (!string.IsNullOrWhiteSpace(qrOrder.OrderId))
					{
						ConfirmPaymentOrderExternalReq confirmOrder = new ConfirmPaymentOrderExternalReq()
						{
							OrderId = qrOrder.OrderId,
							BraroNiaTxnSource = Convert.ToString((int)TransactionSource.FromMcbquit),
							PaymentRefNumber = referenceNumber,
							BraroNiaRefNo = txnId
						};

						// When enabled, the email of the merchant's first user profile goes with
						// the confirmation.
						bool sendNotificiton = SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SendOrderNotificationToMerchant);
						if (sendNotificiton)
						{
							List<UserProfile> userProfiles = UserProfileDBHelper.GetMerchantUserProfiles(merchant.MerchantRefId);

							if (userProfiles != null && userProfiles.Any())
							{
								confirmOrder.MerchantEmail = userProfiles.First().Email;
							}
						}

						// A failed confirmation throws into the catch below and is only logged;
						// the database saves made above stay in place.
						ConfirmPaymentOrderExternalRes confirmOrderPaymentExternalRes = InvoiceCloudCommunicator.Instance.SendRequest<ConfirmPaymentOrderExternalRes>(confirmOrder, InvoiceCloudCommunicatorServices.ConfirmOrderStatus, RequestLanguage, false);
						if (confirmOrderPaymentExternalRes == null ||
							!confirmOrderPaymentExternalRes.Success)
						{
							throw new SOLRANEXSystemException(
								confirmOrderPaymentExternalRes?.Message ?? MwServerConstants.ServerConnectionError);
						}
					}
				}
			}
			catch (Exception ex)
			{
				LogManager.LogException(ex, CurrCommunicationLog);
			}
		}

		protected void RevertPaymentOrderStatus(string referenceNumber)
		{
			try
			{
				// Undoes UpdatePaymentOrderStatus: the order goes back to Pending, both links are
				// cleared, and the external service is asked to revert the order status. Failures
				// are only logged.
				if (qrOrder != null)
				{
					if (mVisaOrder != null)
					{
						mVisaOrder.mVisaTransactionId = null;
						mVisaOrder.Status = (int)OrderStatus.Pending;
						mVisaOrderDBHelper.SavemVisaOrder(mVisaOrder);
					}
					qrOrder.TransactionId = null;
					QROrderDBHelper.SaveQROrder(qrOrder);

					if (!string.IsNullOrWhiteSpace(qrOrder.OrderId))
					{
						ConfirmPaymentOrderExternalReq confirmOrder = new ConfirmPaymentOrderExternalReq()
						{
							OrderId = qrOrder.OrderId,
							BraroNiaTxnSource = Convert.ToString((int)TransactionSource.FromMcbquit),
							PaymentRefNumber = referenceNumber
						};

						ConfirmPaymentOrderExternalRes confirmOrderPaymentExternalRes = InvoiceCloudCommunicator.Instance.SendRequest<ConfirmPaymentOrderExternalRes>(confirmOrder, InvoiceCloudCommunicatorServices.RevertOrderStatus, RequestLanguage, false);
						if (confirmOrderPaymentExternalRes == null ||
							!confirmOrderPaymentExternalRes.Success)
						{
							throw new SOLRANEXSystemException(
								confirmOrderPaymentExternalRes?.Message ?? MwServerConstants.ServerConnectionError);
						}
					}
				}
			}
			catch (Exception ex)
			{
				LogManager.LogException(ex, CurrCommunicationLog);
			}
		}

		#endregion Customer Side Scan Back End
	}
}
