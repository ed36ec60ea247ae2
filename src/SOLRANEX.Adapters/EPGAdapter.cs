/*
 * Translates between the platform's internal transaction messages and the EPG gateway's request
 * and response objects. ConvertToExternalRequest picks one gateway operation from the inherited
 * EPGTxnTypeId, IsCheck3DS and the request's fields. It gathers an amount, currency text,
 * credentials from the merchant channel's EPG account and a fresh retrieval reference, then
 * returns a registration, finalization, capture, refund, reversal, query or authorization request.
 * ConvertFromExternalResponse reads the JSON body of the gateway reply by its transaction type and
 * copies the results into the internal response, rewriting codes found in the cached response-code
 * table. The retrieval-reference counter is static, so every instance on every thread shares it.
 */
using System;
using Common.Constants;
using Common.Message.CubeMessages;
using Common.Message.IntegrationMessages;
using Common.Message.IntegrationMessages.UPG;
using Newtonsoft.Json;
using Common.Message.IntegrationMessages.EPG;
using Common.Exceptions;
using Common.DbPropertyLayer;
using System.Linq;
using System.Globalization;
using Framework.Manager;
using SOLRANEX.DBHelper;
using SOLRANEX.Security;
using SOLRANEX.Utilities;
using SOLRANEX.TLVParser;
using System.Threading;

namespace SOLRANEX.Adapters
{
	/// <summary>
	/// Gateway adapter built on HTTPMessagesAdapter; MerchantChannel, EPGTxnTypeId, IsCheck3DS and
	/// RequestLanguage come from the base and must be set before ConvertToExternalRequest runs.
	/// </summary>
	public class EPGAdapter : HTTPMessagesAdapter
	{
		/// <summary>
		/// Seeded with a random value from 0 to 999, so references built soon after a process
		/// restart are less likely to repeat the previous run's three-digit suffixes.
		/// </summary>
		private static int retrievalRefCounter = new Random().Next(0, 1000);

		/// <summary>
		/// Returns the next three-digit suffix for retrieval references, from 0 to 999.
		/// </summary>
		private static int NextRetrievalRefSuffix()
		{
			// Interlocked.Increment keeps concurrent calls from getting the same value. When the
			// counter wraps from int.MaxValue to int.MinValue (-2147483648), the uint cast turns
			// it into 2147483648, and % 1000 gives 648 rather than a negative suffix.
			return (int)((uint)Interlocked.Increment(ref retrievalRefCounter) % 1000);
		}
		/// <summary>
		/// Accepts every terminal and merchant pairing without looking at the request.
		/// </summary>
		public override bool CheckTerminalWithMerchant(ExecuteTransactionReq request)
		{
            return true;
			
		}

		/// <summary>
		/// Fills internalResponse from the gateway reply. The JSON type is chosen by the reply's
		/// own EPGTxnTypeId, not by the adapter's. A type not listed below, such as Registration,
		/// leaves internalResponse untouched. A null JSON result or a missing Transaction object
		/// also leaves it untouched.
		/// </summary>
		public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
		{
			// A direct cast: passing any response other than EPGRes throws InvalidCastException.
			EPGRes epgResponse = (EPGRes)externalResponse;
			// Each branch follows the same steps: deserialize, copy identifiers and codes, then
			// remap the code through the cache. Only the copied fields differ.
			if (epgResponse.EPGTxnTypeId == EPGConstants.TrasnactionType.Authorization)
			{
				// The gateway body arrives as a JSON string in Response and is parsed into the
				// Authorization-specific reply type.
				AuthorizationRes authorizationResponse = JsonConvert.DeserializeObject<AuthorizationRes>(epgResponse.Response);
				if (authorizationResponse != null)
				{
					if (authorizationResponse.Transaction != null)
					{
                        internalResponse.TransactionNo = authorizationResponse.Transaction.TransactionID;
                        // ActionCode and TxnResponseCode first hold the gateway's raw code, so a
                        // code that cannot be remapped below still reaches the caller.
                        internalResponse.ActionCode = internalResponse.TxnResponseCode = authorizationResponse.Transaction.ResponseCode;
                        internalResponse.Message = authorizationResponse.Transaction.ResponseDescription;
                        internalResponse.ApprovalCode = authorizationResponse.Transaction.ApprovalCode;

                        // A non-numeric code skips the cache lookup and keeps the gateway's own
                        // description as Message.
                        if (int.TryParse(internalResponse.TxnResponseCode, out int responseCode))
                        {
                            // Matches the numeric code against the shared cached table. The first
                            // entry with that Code wins, and an unknown code keeps the gateway
                            // text.
                            TransactionResponseCode responseStatus = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => t.Code == responseCode);
                            if (responseStatus != null)
                            {
                                // Code 0 shows the plain cached description. Any other code is
                                // shown with its number, for example code 5 with description
                                // "Declined" becomes "Response: 5 - Declined  ", trailing spaces
                                // included.
                                internalResponse.Message = (responseStatus.Code == 0) ? responseStatus.Description : string.Format("Response: {0} - {1}  ", responseStatus.Code, responseStatus.Description);
                                // Only code 0 is treated as success. Both codes are replaced by
                                // the platform-wide success action code, so callers need not know
                                // the gateway's success value.
                                if (responseStatus.Code == 0)
                                {
                                    internalResponse.TxnResponseCode = MiGSConstants.SuccessActionCode;
                                    internalResponse.ActionCode = MiGSConstants.SuccessActionCode;
                                }
                            }
                        }

                    }
                }
			}
            else if (epgResponse.EPGTxnTypeId == EPGConstants.TrasnactionType.Finalization)
            {
                // Finalization replies are parsed into their own type.
                FinalizationRes finalizationResponse = JsonConvert.DeserializeObject<FinalizationRes>(epgResponse.Response);
                if (finalizationResponse != null)
                {
                    if (finalizationResponse.Transaction != null)
                    {
                        internalResponse.TransactionNo = finalizationResponse.Transaction.TransactionID;
                        internalResponse.ActionCode = internalResponse.TxnResponseCode = finalizationResponse.Transaction.ResponseCode;
                        internalResponse.Message = finalizationResponse.Transaction.ResponseDescription;
                        // Of all the reply types handled here, only the finalization reply copies
                        // the card number into the internal response.
                        internalResponse.PAN = finalizationResponse.Transaction.CardNumber;
                        internalResponse.ApprovalCode = finalizationResponse.Transaction.ApprovalCode;

                        if (int.TryParse(internalResponse.TxnResponseCode, out int responseCode))
                        {
                            TransactionResponseCode responseStatus = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => t.Code == responseCode);
                            if (responseStatus != null)
                            {
                                internalResponse.Message = (responseStatus.Code == 0) ? responseStatus.Description : string.Format("Response: {0} - {1}  ", responseStatus.Code, responseStatus.Description);
                                if (responseStatus.Code == 0)
                                {
                                    internalResponse.TxnResponseCode = MiGSConstants.SuccessActionCode;
                                    internalResponse.ActionCode = MiGSConstants.SuccessActionCode;
                                }
                            }
                        }

                    }
                }
            }
            else if (epgResponse.EPGTxnTypeId == EPGConstants.TrasnactionType.Capture)
            {
                // Capture replies copy the same four fields as authorization.
                CaptureRes captureResponse = JsonConvert.DeserializeObject<CaptureRes>(epgResponse.Response);
                if (captureResponse != null)
                {
                    if (captureResponse.Transaction != null)
                    {
                        internalResponse.TransactionNo = captureResponse.Transaction.TransactionID;
                        internalResponse.ActionCode = internalResponse.TxnResponseCode = captureResponse.Transaction.ResponseCode;
                        internalResponse.Message = captureResponse.Transaction.ResponseDescription;
                        internalResponse.ApprovalCode = captureResponse.Transaction.ApprovalCode;

                        if (int.TryParse(internalResponse.TxnResponseCode, out int responseCode))
                        {
                            TransactionResponseCode responseStatus = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => t.Code == responseCode);
                            if (responseStatus != null)
                            {
                                internalResponse.Message = (responseStatus.Code == 0) ? responseStatus.Description : string.Format("Response: {0} - {1}  ", responseStatus.Code, responseStatus.Description);
                                if (responseStatus.Code == 0)
                                {
                                    internalResponse.TxnResponseCode = MiGSConstants.SuccessActionCode;
                                    internalResponse.ActionCode = MiGSConstants.SuccessActionCode;
                                }
                            }
                        }
                    }
                }
            }
            else if (epgResponse.EPGTxnTypeId == EPGConstants.TrasnactionType.Reversal)
            {
                // Reversal replies are handled the same way as capture.
                ReversalRes reversalResponse = JsonConvert.DeserializeObject<ReversalRes>(epgResponse.Response);
                if (reversalResponse != null)
                {
                    if (reversalResponse.Transaction != null)
                    {
                        internalResponse.TransactionNo = reversalResponse.Transaction.TransactionID;
                        internalResponse.ActionCode = internalResponse.TxnResponseCode = reversalResponse.Transaction.ResponseCode;
                        internalResponse.Message = reversalResponse.Transaction.ResponseDescription;
                        internalResponse.ApprovalCode = reversalResponse.Transaction.ApprovalCode;

                        if (int.TryParse(internalResponse.TxnResponseCode, out int responseCode))
                        {
                            TransactionResponseCode responseStatus = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => t.Code == responseCode);
                            if (responseStatus != null)
                            {
                                internalResponse.Message = (responseStatus.Code == 0) ? responseStatus.Description : string.Format("Response: {0} - {1}  ", responseStatus.Code, responseStatus.Description);
                                if (responseStatus.Code == 0)
                                {
                                    internalResponse.TxnResponseCode = MiGSConstants.SuccessActionCode;
                                    internalResponse.ActionCode = MiGSConstants.SuccessActionCode;
                                }
                            }
                        }
                    }
                }
            }
            else if (epgResponse.EPGTxnTypeId == EPGConstants.TrasnactionType.Refund)
            {
                // Refund replies are handled the same way as capture.
                RefundRes refundResponse = JsonConvert.DeserializeObject<RefundRes>(epgResponse.Response);
                if (refundResponse != null)
                {
                    if (refundResponse.Transaction != null)
                    {
                        internalResponse.TransactionNo = refundResponse.Transaction.TransactionID;
                        internalResponse.ActionCode = internalResponse.TxnResponseCode = refundResponse.Transaction.ResponseCode;
                        internalResponse.Message = refundResponse.Transaction.ResponseDescription;
                        internalResponse.ApprovalCode = refundResponse.Transaction.ApprovalCode;

                        if (int.TryParse(internalResponse.TxnResponseCode, out int responseCode))
                        {
                            TransactionResponseCode responseStatus = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => t.Code == responseCode);
                            if (responseStatus != null)
                            {
                                internalResponse.Message = (responseStatus.Code == 0) ? responseStatus.Description : string.Format("Response: {0} - {1}  ", responseStatus.Code, responseStatus.Description);
                                if (responseStatus.Code == 0)
                                {
                                    internalResponse.TxnResponseCode = MiGSConstants.SuccessActionCode;
                                    internalResponse.ActionCode = MiGSConstants.SuccessActionCode;
                                }
                            }
                        }
                    }
                }
            }
            else if (epgResponse.EPGTxnTypeId == EPGConstants.TrasnactionType.QueryTransaction)
            {
                // Query replies carry only a status; TransactionNo and ApprovalCode keep whatever
                // values they had before.
                QueryTransactionRes queryTransactionResponse = JsonConvert.DeserializeObject<QueryTransactionRes>(epgResponse.Response);
                if (queryTransactionResponse != null)
                {
                    if (queryTransactionResponse.Transaction != null)
                    {
                        // Only the code and description are copied, then remapped the same way as
                        // the other types.
                        internalResponse.ActionCode = internalResponse.TxnResponseCode = queryTransactionResponse.Transaction.ResponseCode;
                        internalResponse.Message = queryTransactionResponse.Transaction.ResponseDescription;

                        if (int.TryParse(internalResponse.TxnResponseCode, out int responseCode))
                        {
                            TransactionResponseCode responseStatus = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => t.Code == responseCode);
                            if (responseStatus != null)
                            {
                                internalResponse.Message = (responseStatus.Code == 0) ? responseStatus.Description : string.Format("Response: {0} - {1}  ", responseStatus.Code, responseStatus.Description);
                                if (responseStatus.Code == 0)
                                {
                                    internalResponse.TxnResponseCode = MiGSConstants.SuccessActionCode;
                                    internalResponse.ActionCode = MiGSConstants.SuccessActionCode;
                                }
                            }
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Builds the gateway request for one internal transaction. As a side effect it overwrites
		/// internalRequest.RetrievalRefNr with a newly generated reference, so each call produces a
		/// different OrderID.
		/// </summary>
		public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq internalRequest, MessageFormat format)
		{
			// Defaults to "0" when the amount is blank or the total is not positive.
			String amount = 0.ToString();
			if (!String.IsNullOrWhiteSpace(internalRequest.AmountTrxn))
			{
				// If AmountTrxn does not parse, totalAmount is 0, and only the fee and tip can
				// raise it.
				Decimal.TryParse(internalRequest.AmountTrxn, out Decimal totalAmount);
				// Fee and tip are added only when they parse and are positive. For example
				// AmountTrxn "1000", fee "50" and tip "-5" give 1050, because the negative tip is
				// skipped.
				if (Decimal.TryParse(internalRequest.FeeAmount, out Decimal feeAmount))
				{
					if (feeAmount > 0)
						totalAmount = totalAmount + feeAmount;
				}
				if (Decimal.TryParse(internalRequest.TipAmount, out Decimal tipAmount))
				{
					if (tipAmount > 0)
						totalAmount = totalAmount + tipAmount;
				}
				// A zero or negative total keeps the "0" default instead of being converted.
				if (totalAmount > 0)
				{
					// The total is passed to AmountConverter.ConvertFromPiaster with 2 as its
					// second argument, and the result's ToString output is sent as the gateway
					// amount.
					amount = AmountConverter.ConvertFromPiaster(totalAmount, 2).ToString();
				}
			}
			String currency = String.Empty;
			// A null code converts to 0. A non-numeric code throws FormatException, and a value
			// outside the Int16 range throws OverflowException, before any request is built.
			Int16 currencyCodeTrxn = Convert.ToInt16(internalRequest.CurrencyCodeTrxn);
			// The currency text sent to the gateway is the cached entry's Describtion. When no
			// cached Id matches, it stays an empty string.
			Currency transactionCurrency = CacheManager.Instance.CurrencyList.FirstOrDefault(s => s.Id == currencyCodeTrxn);
			if (transactionCurrency != null)
				currency = transactionCurrency.Describtion;
			// Expiry is read as two-digit year then month. On failure expiryDate stays
			// DateTime.MinValue, so the authorization sends month "01" and year "0001". The
			// four-digit year follows the invariant culture's two-digit-year rule.
			DateTime.TryParseExact(internalRequest.DateExpiration, "yyMM", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime expiryDate);

			// The account is looked up only when the merchant channel names one. Otherwise
			// userName, password and customer are all sent as empty strings.
			EPGAccount epgAccount = null;
			if (MerchantChannel.EPGAccountId.HasValue)
				epgAccount = EPGAccountDBHelper.GetEPGAccount(MerchantChannel.EPGAccountId.Value);
			String userName = String.Empty;
			String password = String.Empty;
			String customer = String.Empty;
			if (epgAccount != null)
			{
				if (!String.IsNullOrWhiteSpace(epgAccount.UserName))
				{
					userName = epgAccount.UserName;
				}
				if (!String.IsNullOrWhiteSpace(epgAccount.Password))
				{
					// The stored password is decrypted with RC4DataEncryption before it is placed
					// in the request. A blank stored value skips decryption and leaves the
					// password empty.
					password = RC4DataEncryption.DecryptData(epgAccount.Password);
				}
				if (!String.IsNullOrWhiteSpace(epgAccount.Customer))
				{
					customer = epgAccount.Customer;
				}
			}

			// The reference is built from UTC time, so it does not depend on the server's time
			// zone.
			DateTime epgDateTime = DateTime.UtcNow;
			// Sixteen characters in all: ten digits from the format "yyMMddHHss" (year, month,
			// day, hour and seconds), three digits of day-of-year (day 45 becomes "045"), and the
			// three-digit shared counter (7 becomes "007").
			internalRequest.RetrievalRefNr = epgDateTime.ToString("yyMMddHHss") + epgDateTime.DayOfYear.ToString("000") + NextRetrievalRefSuffix().ToString("D3");
			// Web requests are sent as "Web". Every other request is sent as "POS" and has to pass
			// the card-present checks in the authorization branch.
			string epgChannel = internalRequest.IsWebRequest ? "Web" : "POS";
			string epgOrderName = "Pay";
			// "VCC:Y;" is always sent. The CPT flag is N when the channel uses separate
			// authorization and capture, and Y otherwise.
			string epgTransactionHint = "VCC:Y;";
			if (MerchantChannel.IsAuthCaptureEPG)
				epgTransactionHint += "CPT:N;";
			else
				epgTransactionHint += "CPT:Y;";
			// Authorization is the fallback when none of the checks below selects another type.
			EPGConstants.TrasnactionType currentTxnTypeId = EPGConstants.TrasnactionType.Authorization;

			// Checked in priority order: an explicit EPGTxnTypeId wins, then the 3DS check, then a
			// present 3DS transaction id, then the three processing codes. In this method
			// QueryTransaction and Payment can only be reached through EPGTxnTypeId.
			if (EPGTxnTypeId != null)
				currentTxnTypeId = EPGTxnTypeId.Value;
            else if (IsCheck3DS)
                currentTxnTypeId = EPGConstants.TrasnactionType.Registration;
            else if (!String.IsNullOrWhiteSpace(internalRequest.vpc_3DSXID))
                currentTxnTypeId = EPGConstants.TrasnactionType.Finalization;
            else if (internalRequest.ProcessingCode == ProcessingCodeConstants.PC200200)
                currentTxnTypeId = EPGConstants.TrasnactionType.Capture;
            else if (internalRequest.ProcessingCode == ProcessingCodeConstants.PC200000)
                currentTxnTypeId = EPGConstants.TrasnactionType.Refund;
            else if (internalRequest.ProcessingCode == ProcessingCodeConstants.PC200300)
                currentTxnTypeId = EPGConstants.TrasnactionType.Reversal;

            // Registration and Payment both build the same registration request, which carries
            // ResponseUrl as the gateway's return path.
            if (currentTxnTypeId == EPGConstants.TrasnactionType.Registration || currentTxnTypeId == EPGConstants.TrasnactionType.Payment)
            {
                return new RegistrationReq()
                {
                    Registration = new EPGRegistration()
                    {
                        Amount = amount,
                        Channel = epgChannel,
                        Currency = currency,
                        UserName = userName,
                        Password = password,
                        Customer = customer,
                        TransactionHint = epgTransactionHint,
                        OrderID = internalRequest.RetrievalRefNr,
                        OrderName = epgOrderName,
                        ReturnPath=internalRequest.ResponseUrl
                    }
                };
            }
            else if (currentTxnTypeId == EPGConstants.TrasnactionType.Finalization)
            {
                // Finalization needs only the credentials and the 3DS transaction id that chose
                // this branch.
                return new FinalizationReq()
                {
                    Finalization = new EPGFinalization()
                    {
                        UserName = userName,
                        Password = password,
                        Customer = customer,
                        TransactionID = internalRequest.vpc_3DSXID
                    }
                };
            }
            else if (currentTxnTypeId == EPGConstants.TrasnactionType.Capture)
            {
                // Capture, refund and reversal all refer to an earlier gateway transaction through
                // internalRequest.TransactionNo, and they send no card data.
                return new CaptureReq()
                {
                    Capture = new EPGCapture()
                    {
                        Amount = amount,
                        Currency = currency,
                        TransactionID = internalRequest.TransactionNo,
                        Customer = customer,
                        UserName = userName,
                        Password = password
                    }
                };
            }
            else if (currentTxnTypeId == EPGConstants.TrasnactionType.Refund)
            {
                return new RefundReq()
                {
                    Refund = new EPGRefund()
                    {
                        Amount = amount,
                        Currency = currency,
                        TransactionID = internalRequest.TransactionNo,
                        Customer = customer,
                        UserName = userName,
                        Password = password
                    }
                };
            }
            else if (currentTxnTypeId == EPGConstants.TrasnactionType.Reversal)
            {
                return new ReversalReq()
                {
                    Reversal = new EPGReversal()
                    {
                        Amount = amount,
                        Currency = currency,
                        TransactionID = internalRequest.TransactionNo,
                        Customer = customer,
                        UserName = userName,
                        Password = password
                    }
                };
            }
            else if (currentTxnTypeId == EPGConstants.TrasnactionType.QueryTransaction)
            {
                // The query carries no amount or currency, only the earlier TransactionNo and the
                // credentials.
                return new QueryTransactionReq()
                {
                    QueryTransaction = new EPGQueryTransaction()
                    {
                        TransactionID = internalRequest.TransactionNo,
                        Customer = customer,
                        UserName = userName,
                        Password = password
                    }
                };
            }
            else
            {
                // Authorization path. For POS requests, emvInfo stays non-null; that value decides
                // whether the card number or the EMV block is sent.
                String POSEntryModeFirstDigits = null;
                SOLRANEX.TLVParser.EMVInfoWrapper emvInfo = null;
                if (!internalRequest.IsWebRequest)
                {
                    // POSEntryMode must be non-null here. It is left-padded to three digits and
                    // its first two are kept, so "51" becomes "051", giving "05", while "5"
                    // becomes "005", giving "00".
                    POSEntryModeFirstDigits = internalRequest.POSEntryMode.PadLeft(3, '0').Substring(0, 2);

                    // Any POS entry mode other than "05" is rejected before any EMV data is read.
                    if (POSEntryModeFirstDigits != "05")
                        throw new SOLRANEXException("POSEntryMode is not supported with EPG");

                    // A POS request without chip data throws a system exception, because the EMV
                    // fields below all come from it.
                    if (internalRequest.ICCardSystemRelatedData == null)
                        throw new SOLRANEXSystemException("ICCardSystemRelatedData Is empty");
                    // The plain wrapper parses the raw ICC data into ExtractedTLVList, which
                    // GetTagFromEMVInfo then searches by tag.
                    emvInfo = new SOLRANEX.TLVParser.EMVInfoPlainWrapper();
                    emvInfo.LoadData(internalRequest.ICCardSystemRelatedData);
                }

                // For web requests CardNumber carries the PAN. For POS requests it is null, and
                // AccountNumber is taken from track 2 below. Language is "AR" only for Arabic
                // requests and "EN" for all others.
                AuthorizationReq auth= new AuthorizationReq()
                {
                    Authorization = new EPGAuthorization()
                    {
                        Amount = amount,
                        Channel = epgChannel,
                        Currency = currency,
                        UserName = userName,
                        Password = password,
                        Customer = customer,
                        TransactionHint = epgTransactionHint,
                        OrderID = internalRequest.RetrievalRefNr,
                        OrderName = epgOrderName,
                        CardNumber = emvInfo == null ?internalRequest.PAN :null,
                        ExpiryMonth = expiryDate.ToString("MM"),
                        ExpiryYear = expiryDate.ToString("yyyy"),
                        VerifyCode = internalRequest.cvv2,
                        Language =RequestLanguage== CUBELang.Arabic? "AR":"EN"
                        
                    }
                };
                // The EMV block is added only for POS requests. Each tag read through
                // GetTagFromEMVInfo is null when the chip data lacks that tag.
                if (emvInfo != null)
                {
                    auth.Authorization.EMVRequest = new EMVRequest();
                    auth.Authorization.EMVRequest.ApplicationTransactionCounter = GetTagFromEMVInfo(emvInfo, "9F36");
                    auth.Authorization.EMVRequest.CvmResults = GetTagFromEMVInfo(emvInfo, "9F34");
                    auth.Authorization.EMVRequest.ExtraParameters = new ExtraParameters();
                    // These values are fixed strings sent with every POS request, whatever the
                    // chip data contains.
                    auth.Authorization.EMVRequest.ExtraParameters.TerminalInterfaceMode = "Contact";
                    auth.Authorization.EMVRequest.ExtraParameters.OperationEnvironment = "2";
                    auth.Authorization.EMVRequest.ExtraParameters.CardHolderAuthenticationMethod = "1";
                    auth.Authorization.EMVRequest.ExtraParameters.DedicatedFile = GetTagFromEMVInfo(emvInfo, "84");
                    auth.Authorization.EMVRequest.ExtraParameters.DeviceType = GetTagFromEMVInfo(emvInfo, "9F6E");
                    auth.Authorization.EMVRequest.ExtraParameters.TerminalOperator = GetTagFromEMVInfo(emvInfo, "9F5C");
                    auth.Authorization.EMVRequest.ExtraParameters.CardHolderAuthenticationEntity = GetTagFromEMVInfo(emvInfo, "5A");
                    auth.Authorization.EMVRequest.ExtraParameters.TerminalModel = "IDTechVP5300";
                    auth.Authorization.EMVRequest.ExtraParameters.CardHolderAuthCapability = GetTagFromEMVInfo(emvInfo, "5F4C");
                    auth.Authorization.EMVRequest.AmountOther = "0.00";
                    auth.Authorization.EMVRequest.IssuerApplicationData = GetTagFromEMVInfo(emvInfo, "9F10");
                    auth.Authorization.EMVRequest.CardSequenceNumber = GetTagFromEMVInfo(emvInfo, "5F34");
                    auth.Authorization.EMVRequest.UnpredictableNumber = GetTagFromEMVInfo(emvInfo, "9F37");
                    auth.Authorization.EMVRequest.TransactionType = GetTagFromEMVInfo(emvInfo, "9C");
                    auth.Authorization.EMVRequest.ApplicationIdentifier = GetTagFromEMVInfo(emvInfo, "9F06");
                    auth.Authorization.EMVRequest.TransactionDate = GetTagFromEMVInfo(emvInfo, "9A");
                    auth.Authorization.EMVRequest.TransactionSequenceCounter = GetTagFromEMVInfo(emvInfo, "9F41");
                    auth.Authorization.EMVRequest.CryptogramInformationData = GetTagFromEMVInfo(emvInfo, "9F27");
                    // Terminal capabilities and track 2 come from the internal request fields, not
                    // from the parsed tags.
                    auth.Authorization.EMVRequest.TerminalCapabilities = internalRequest.TermCapa;
                    auth.Authorization.EMVRequest.ApplicationInterchangeProfile = GetTagFromEMVInfo(emvInfo, "82");
                    auth.Authorization.EMVRequest.Track2 = internalRequest.Track2Data;
                    auth.Authorization.EMVRequest.TransactionCurrencyCode = GetTagFromEMVInfo(emvInfo, "5F2A");
                    auth.Authorization.EMVRequest.TerminalType = GetTagFromEMVInfo(emvInfo, "9F35");
                    auth.Authorization.EMVRequest.TerminalCountryCode = GetTagFromEMVInfo(emvInfo, "9F1A");
                    auth.Authorization.EMVRequest.InterfaceDeviceSerialNumber = GetTagFromEMVInfo(emvInfo, "9F1E");
                    auth.Authorization.EMVRequest.TerminalVerificationResult = GetTagFromEMVInfo(emvInfo, "95");
                    auth.Authorization.EMVRequest.Cryptogram = GetTagFromEMVInfo(emvInfo, "9F26");
                    auth.Authorization.EMVRequest.TerminalApplicationVersionNumber = GetTagFromEMVInfo(emvInfo, "9F09");
                    // The account number is the part of track 2 before the first '=', with any
                    // leading ';' removed, so ";1234=5678" gives "1234". Track2Data must be
                    // non-null for POS requests.
                    auth.Authorization.AccountNumber = internalRequest.Track2Data.Split('=')[0].TrimStart(';');
                }
                return auth;
                
            }
        }

        /// <summary>
        /// Returns the value of the first parsed TLV whose TagStr equals tagStr exactly. It returns
        /// null when the wrapper, its list or a match is missing, so a missing tag never throws.
        /// </summary>
        private String GetTagFromEMVInfo(SOLRANEX.TLVParser.EMVInfoWrapper emvInfo,String tagStr)
        {
            String ret = null;
            if (emvInfo != null && emvInfo.ExtractedTLVList != null)
            {
                // The comparison is ordinal and case-sensitive, so tags must be written in the
                // same case the parser produces.
                TLVObject tlv = emvInfo.ExtractedTLVList.FirstOrDefault(s => s.TagStr == tagStr);
                if (tlv != null)
                {
                    ret = tlv.Value;
                }
            }
            return ret;
        }

		/// <summary>
		/// Returns null for every input, so this adapter never provides an SMS model.
		/// </summary>
		public override SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
		{
			return null;
		}
	}
}
