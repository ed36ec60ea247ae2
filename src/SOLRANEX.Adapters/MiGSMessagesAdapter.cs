/*
 * Translates an internal ExecuteTransactionReq into a set of MiGS "vpc_" name/value pairs and
 * reads the gateway's reply back into an ExecuteTransactionRes. ConvertToExternalRequest starts
 * from the ordered list built by InitRequest. For card-present requests it normalises card data
 * with CheckEntryMode, picks the command with MapMiGSCommand, derives input capability with
 * SetCapabilities, adds decrypted merchant credentials, signs the list with GenerateSecureHash and
 * drops blank entries. The instance fields carry order, card and wallet values from that call to
 * NotifyAlleRio, which ConvertFromExternalResponse starts on a background task after a successful
 * pay. GenerateSMSTemplate reads the converted request dictionary afterwards.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.CubeMessages;
using Common.Message.IntegrationMessages;
using Common.Message.IntegrationMessages.UPG;
using Framework.Manager;
using Newtonsoft.Json;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.ISOEngine;
using SOLRANEX.Security;
using SOLRANEX.TLVParser;
using SOLRANEX.Utilities;
using RestSharp;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace SOLRANEX.Adapters
{
    /// <summary>
    /// Depends on inherited state (TransactionMerchant, MerchantChannel, TransactionTerminal, Host,
    /// IsWebRequest) being set for the current transaction. The private fields below hold values
    /// from the most recent ConvertToExternalRequest call and are read later by NotifyAlleRio.
    /// </summary>
    public class MiGSMessagesAdapter : HTTPMessagesAdapter
    {
        /// <summary>
        /// Whitelist for the EMV data forwarded in vpc_EMVICCData. CheckEntryMode keeps a TLV
        /// object only if its TagInt is a key here; the int values are not read anywhere in this
        /// class.
        /// </summary>
        Dictionary<int, int> ALlowedEMVTags = new Dictionary<int, int>() {
            {40742, 8},
            {40743, 1},
            {40720, 32},
            {40759, 4},
            {40757, 1},
            {40758, 2},
            {149, 5},
            {154, 3},
            {156, 1},
            {40706, 6},
            {40734, 8},
            {24362, 2},
            {130, 2},
            {40730, 2},
            {40756, 3},
            {40755, 3},
            {132, 16},
            {40713, 2},
            {40769, 4},
            {40707, 6},
            {145, 16},
            {113, 127},
            {114, 127},
            {40787, 1},
        };

        /// <summary>
        /// Set only when the terminal has no name and the request carries an OrderId; NotifyAlleRio
        /// sends it as order_id.
        /// </summary>
        string orderId;
        /// <summary>
        /// PAN as it stands after CheckEntryMode; NotifyAlleRio overwrites this field with a masked
        /// form before sending it.
        /// </summary>
        string cardNumber;
        string terminlId;
        /// <summary>
        /// Copied from IsFromWallet and sent to NotifyAlleRio as IsPMW.
        /// </summary>
        bool isPMWallet;
        /// <summary>
        /// Assigned only by SetCapabilities. While null it leads to an empty
        /// vpc_TerminalInputCapability, which is removed before sending.
        /// </summary>
        string inputCapability;

        /// <summary>
        /// Passes when no merchant is loaded. Throws MerchantNotMiGS when a merchant exists but its
        /// channel has no MiGS account ids. The exception is logged and rethrown, so the method
        /// never returns false.
        /// </summary>
        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq transaction)
        {
            try
            {
                if (TransactionMerchant != null && (MerchantChannel.MiGSAccountId == null || !MerchantChannel.MiGSAccountId.Any()))
                {
                    throw new SOLRANEXSystemException(MiGSConstants.MerchantNotMiGS);
                }
            }
            catch (Exception e)
            {
                LogException(e);
                throw;
            }
            return true;
        }

        public SortedList<string, string> InitRequest()
        {
            // Every field is preset to an empty string, so later code can assign by key without
            // adding it. VPCStringComparer fixes the iteration order, and that order is the order
            // in which GenerateSecureHash concatenates the fields. Entries still blank at the end
            // are stripped in ConvertToExternalRequest.
            SortedList<string, string> requestQueryString = new SortedList<string, string>(new VPCStringComparer())
                {
                    { MiGSConstants.vpc_Version, string.Empty},
                    { MiGSConstants.vpc_Command, string.Empty},
                    { MiGSConstants.vpc_AccessCode, string.Empty},
                    { MiGSConstants.vpc_MerchTxnRef, string.Empty},
                    { MiGSConstants.vpc_Merchant, string.Empty},
                    { MiGSConstants.vpc_OrderInfo, string.Empty},
                    { MiGSConstants.vpc_Amount, string.Empty},
                    { MiGSConstants.vpc_CardNum, string.Empty},
                    { MiGSConstants.vpc_CardExp, string.Empty},
                    { MiGSConstants.vpc_Currency, string.Empty},
                    { MiGSConstants.vpc_SecureHash, string.Empty},
                    { MiGSConstants.vpc_SecureHashType, string.Empty},
                    { MiGSConstants.vpc_ReturnAuthResponseData, string.Empty},
                    { MiGSConstants.vpc_User, string.Empty},
                    { MiGSConstants.vpc_Password, string.Empty},
                    { MiGSConstants.vpc_TerminalID, string.Empty},
                    { MiGSConstants.vpc_TransNo, string.Empty},
                    { MiGSConstants.vpc_CardTrack2, string.Empty},
                    { MiGSConstants.vpc_POSEntryMode, string.Empty},
                    { MiGSConstants.vpc_EMVICCData, string.Empty},
                    { MiGSConstants.vpc_TxSource, string.Empty},
                    { MiGSConstants.vpc_CardSecurityCode, string.Empty},
                    { MiGSConstants.vpc_TerminalAttended, string.Empty},
                    { MiGSConstants.vpc_CardholderActivatedTerminal, string.Empty},
                    { MiGSConstants.vpc_TerminalInputCapability, string.Empty},
                    { MiGSConstants.vpc_TerminalLocation, string.Empty},
                    { MiGSConstants.vpc_CardSeqNum, string.Empty},
                    { MiGSConstants.vpc_VerType, string.Empty},
                    { MiGSConstants.vpc_VerToken, string.Empty},
                    { MiGSConstants.vpc_3DSXID, string.Empty},
                    { MiGSConstants.vpc_3DSECI, string.Empty},
                    { MiGSConstants.vpc_3DSenrolled, string.Empty},
                    { MiGSConstants.vpc_3DSstatus, string.Empty},
                    { MiGSConstants.vpc_TicketNo, string.Empty},
                };

            requestQueryString[MiGSConstants.vpc_Version] = MiGSConstants.MiGS_Version;
            requestQueryString[MiGSConstants.vpc_SecureHashType] = MiGSConstants.MiGS_SecureHashType;
            requestQueryString[MiGSConstants.vpc_ReturnAuthResponseData] = MiGSConstants.MiGS_ReturnAuthResponseData;
            // Web requests get the web transaction source; ConvertToExternalRequest may replace
            // this later with the MOTO source.
            requestQueryString[MiGSConstants.vpc_TxSource] = (IsWebRequest) ? MiGSConstants.MiGS_WebTxSource : MiGSConstants.MiGS_TxSource;

            return requestQueryString;
        }

        /// <summary>
        /// Normalises card data according to the first two digits of the POS entry mode, padded to
        /// three digits first. For example "51" becomes "051" and gives "05", while "021" gives
        /// "02". It changes and returns the same object. A blank entry mode leaves the request
        /// unchanged.
        /// </summary>
        private ExecuteTransactionReq CheckEntryMode(ExecuteTransactionReq transaction)
        {
            if (string.IsNullOrWhiteSpace(transaction.POSEntryMode))
            {
                return transaction;
            }
            var POSEnteryModeTwoDigits = transaction.POSEntryMode.PadLeft(3, '0').Substring(0, 2);
            switch (POSEnteryModeTwoDigits)
            {
                // "01" passes PAN, track 2 and entry mode through unchanged.
                case "01":
                    break;
                case "02":
                case "80":
                case "91":
                    // The PAN is the part of track 2 before '=' with any leading ';' removed. For
                    // example ";4111111111111111=2512?" gives "4111111111111111".
                    transaction.PAN = transaction.Track2Data.Split('=')[0].TrimStart(';');
                    // Strips any existing ';' and '?' before rewrapping, so the sentinels are
                    // never doubled. For example "4111=2512?" becomes ";4111=2512?x".
                    transaction.Track2Data = $";{transaction.Track2Data.TrimStart(';').TrimEnd('?')}?x";
                    // Entry modes "02" and "80" are rewritten to "901"; "91" keeps the value it
                    // arrived with.
                    if (POSEnteryModeTwoDigits != "91")
                    {
                        transaction.POSEntryMode = "901";
                    }
                    break;
                case "05":
                case "07":
                    // Chip path: the raw ICC data is parsed, and card holder and application
                    // details are copied onto the request. Missing ICC data throws before parsing.
                    EMVInfoWrapper emvInfoWrapper = new EMVInfoPlainWrapper();
                    if (transaction.ICCardSystemRelatedData == null)
                        throw new SOLRANEXSystemException("ICCardSystemRelatedData Is empty");
                    emvInfoWrapper.LoadData(transaction.ICCardSystemRelatedData);
                    transaction.CardHolderName = emvInfoWrapper.CardHolderName;
                    transaction.ApplicationID = emvInfoWrapper.ApplicationID;
                    transaction.ApplicationName = emvInfoWrapper.ApplicationName;
                    transaction.ApplicationLabel = emvInfoWrapper.ApplicationLabel;
                    transaction.SignatureRequired = emvInfoWrapper.SignatureRequired;
                    string Field55Content = "";
                    // Keeps only whitelisted tags and joins their uppercased string forms.
                    // ConvertFromStringToHex reads the result as hex digit pairs, and the base64
                    // of those bytes replaces ICCardSystemRelatedData.
                    List<TLVObject> emvObjects = emvInfoWrapper.ExtractedTLVList.Where(e => ALlowedEMVTags.ContainsKey(e.TagInt)).ToList();
                    emvObjects.ForEach(v => Field55Content += v.ToString().ToUpper());
                    byte[] data = ConvertFromStringToHex(Field55Content);
                    var base64 = Convert.ToBase64String(data);
                    transaction.ICCardSystemRelatedData = base64;
                    // A sequence number read from the chip wins and is padded to three digits, so
                    // "1" becomes "001". Otherwise any value already on the request is kept, and
                    // MiGSConstants.CardSeqNumDefault is used only when none exists.
                    if (!string.IsNullOrWhiteSpace(emvInfoWrapper.CardSeqNum))
                    {
                        transaction.CardSequenceNr = emvInfoWrapper.CardSeqNum;
                        transaction.CardSequenceNr = transaction.CardSequenceNr.PadLeft(3, '0');
                    }
                    if (string.IsNullOrWhiteSpace(transaction.CardSequenceNr))
                    {
                        transaction.CardSequenceNr = MiGSConstants.CardSeqNumDefault;
                    }
                    // Chip transactions also carry track 2, so the PAN and track 2 get the same
                    // treatment as in the magnetic-stripe branch.
                    transaction.PAN = transaction.Track2Data.Split('=')[0].TrimStart(';');
                    transaction.Track2Data = $";{transaction.Track2Data.TrimStart(';').TrimEnd('?')}?x";
                    break;
                default:
                    // Any other two-digit prefix aborts the conversion; ConvertToExternalRequest
                    // logs the exception and rethrows it.
                    throw new SOLRANEXSystemException("Unkown POS Entry Mode " + transaction.POSEntryMode);
            }
            return transaction;
        }

        /// <summary>
        /// Maps the message type and processing code to a MiGS command. For example MT0200 with
        /// PC200000 gives refund, and MTI0400 with PC200000 gives voidRefund. PC002000 also maps to
        /// pay, and ConvertToExternalRequest then adds the installment ticket. Any combination not
        /// listed leaves the string empty and throws.
        /// </summary>
        private string MapMiGSCommand(ExecuteTransactionReq transaction)
        {
            string migsStr = string.Empty;

            if (transaction.MessageTypeID == MessageTypeConstants.MT0200)
            {
                if (transaction.ProcessingCode == ProcessingCodeConstants.PC000000 || transaction.ProcessingCode == ProcessingCodeConstants.PC200100 || transaction.ProcessingCode == ProcessingCodeConstants.PC002000)
                {
                    migsStr = MiGSConstants.pay;
                }
                else if (transaction.ProcessingCode == ProcessingCodeConstants.PC020000)
                {
                    migsStr = MiGSConstants.voidPurchase;
                }
                else if (transaction.ProcessingCode == ProcessingCodeConstants.PC200000)
                {
                    migsStr = MiGSConstants.refund;
                }
                else if (transaction.ProcessingCode == ProcessingCodeConstants.PC200200)
                {
                    migsStr = MiGSConstants.capture;
                }
                else if (transaction.ProcessingCode == ProcessingCodeConstants.PC200300)
                {
                    migsStr = MiGSConstants.voidAuthorisation;
                }
            }
            else if (transaction.MessageTypeID == MessageTypeConstants.MTI0400 && transaction.ProcessingCode == ProcessingCodeConstants.PC200000)
            {
                migsStr = MiGSConstants.voidRefund;
            }

            if (string.IsNullOrEmpty(migsStr))
                throw new SOLRANEXSystemException("Transaction message type is not handled by MiGS!");

            return migsStr;
        }

        /// <summary>
        /// The order of steps matters. CheckEntryMode must run before PAN and track 2 are copied.
        /// MapMiGSCommand must run before the void and installment checks. Every nulling of a field
        /// must happen before GenerateSecureHash, because blank values are left out of both the
        /// hash and the final dictionary. Exceptions are logged and rethrown.
        /// </summary>
        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq internalRequest, MessageFormat format)
        {
            try
            {
                SortedList<string, string> requestQueryString = InitRequest();
                // resolve POS entry mode (fallback or track2 + og EMV)
                var transaction = internalRequest;
                // Web requests skip CheckEntryMode, so their PAN, track 2 and entry mode are used
                // exactly as received.
                if (!internalRequest.IsWebRequest)
                {
                    transaction = CheckEntryMode(internalRequest);
                }

                // map transaction general info
                if (!string.IsNullOrWhiteSpace(transaction.SystemTraceNr) && transaction.SystemTraceNr.Length > 40)
                {
                    // The merchant transaction reference is capped at 40 characters; shorter or
                    // blank values pass through unchanged.
                    requestQueryString[MiGSConstants.vpc_MerchTxnRef] = transaction.SystemTraceNr.Substring(0, 40);
                }
                else
                {
                    requestQueryString[MiGSConstants.vpc_MerchTxnRef] = transaction.SystemTraceNr;
                }
                if (!string.IsNullOrWhiteSpace(transaction.AmountTrxn))
                {
                    decimal selectedAmount;
                    // If AmountTrxn does not parse, the base stays 0. Fee and tip are added only
                    // when they parse and are positive.
                    decimal.TryParse(transaction.AmountTrxn, out selectedAmount);
                    if (decimal.TryParse(transaction.FeeAmount, out decimal feeDecimal) && feeDecimal > 0)
                        selectedAmount += feeDecimal;
                    if (decimal.TryParse(transaction.TipAmount, out decimal tipDecimal) && tipDecimal > 0)
                        selectedAmount += tipDecimal;
                    // Convert.ToInt32 rounds to the nearest whole number, with halves going to the
                    // even neighbour. For example amount "1000", fee "50" and tip "25" send
                    // "1075".
                    requestQueryString[MiGSConstants.vpc_Amount] = Convert.ToInt32(selectedAmount).ToString();
                }
                requestQueryString[MiGSConstants.vpc_CardNum] = transaction.PAN;
                requestQueryString[MiGSConstants.vpc_CardExp] = transaction.DateExpiration;
                requestQueryString[MiGSConstants.vpc_TerminalID] = transaction.CardAcceptorTerminalID;
                requestQueryString[MiGSConstants.vpc_TransNo] = transaction.TransactionNo;
                requestQueryString[MiGSConstants.vpc_CardTrack2] = transaction.Track2Data;
                requestQueryString[MiGSConstants.vpc_EMVICCData] = transaction.ICCardSystemRelatedData;
                requestQueryString[MiGSConstants.vpc_CardSecurityCode] = transaction.cvv2;

                //empty order id is in migs mean there is no restriction for how many times order id can be used but it can be just a sequence
                if (!string.IsNullOrWhiteSpace(TransactionTerminal.Name))
                {
                    // Per-bank configuration decides whether vpc_OrderInfo carries the terminal
                    // name or the TerminalId; either is cut to its first 34 characters.
                    if (SysConfigurationManager.GetConfParamBool(ConfParameterConstants.EnableSendTerminalNameMiGS, TransactionMerchant.BankId))
                        requestQueryString[MiGSConstants.vpc_OrderInfo] = TransactionTerminal.Name.Length <= 34 ? TransactionTerminal.Name : TransactionTerminal.Name.Substring(0, 34);
                    else
                        requestQueryString[MiGSConstants.vpc_OrderInfo] = TransactionTerminal.TerminalId.ToString().Length <= 34 ? TransactionTerminal.TerminalId.ToString() : TransactionTerminal.TerminalId.ToString().Substring(0, 34);
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(transaction.OrderId))
                    {
                        // Only in this branch does the orderId field change, so NotifyAlleRio
                        // reports an order id only for terminals without a name.
                        requestQueryString[MiGSConstants.vpc_OrderInfo] = transaction.OrderId;
                        orderId = transaction.OrderId;
                    }
                }
                // Captured here for NotifyAlleRio, which runs later on another thread.
                cardNumber = transaction.PAN;
                terminlId = transaction.CardAcceptorTerminalID;
                isPMWallet = transaction.IsFromWallet;
                string migsCommand = MapMiGSCommand(transaction);
                requestQueryString[MiGSConstants.vpc_Command] = migsCommand;


                // Fee and tip are zeroed on the request object only after vpc_Amount has already
                // been computed from them.
                if (migsCommand == MiGSConstants.voidPurchase)
                {
                    transaction.FeeAmount = transaction.TipAmount = 0.ToString();
                }

                //request queyr strint mapping
                requestQueryString[MiGSConstants.vpc_TerminalAttended] = "Y";
                // A blank cardholder-activated indicator defaults to MiGSConstants.selfServiced.
                if (string.IsNullOrWhiteSpace(transaction.CardholderActivatedTerminal))
                {
                    transaction.CardholderActivatedTerminal = MiGSConstants.selfServiced;
                }

                // TermCapa is read as hex; SetCapabilities throws for combinations it does not
                // support, which aborts the conversion.
                if (!string.IsNullOrWhiteSpace(transaction.TermCapa))
                {
                    SetCapabilities(transaction);
                }
                requestQueryString[MiGSConstants.vpc_POSEntryMode] = transaction.POSEntryMode;
                requestQueryString[MiGSConstants.vpc_CardholderActivatedTerminal] = transaction.CardholderActivatedTerminal;
                requestQueryString[MiGSConstants.vpc_TerminalInputCapability] = inputCapability;
                requestQueryString[MiGSConstants.vpc_TerminalLocation] = transaction.TerminalLocation;

                if (!string.IsNullOrWhiteSpace(transaction.CardSequenceNr))
                {
                    // Padded again here because the value may come from the request unpadded, for
                    // example with entry mode "01", where CheckEntryMode does not touch it.
                    requestQueryString[MiGSConstants.vpc_CardSeqNum] = transaction.CardSequenceNr.PadLeft(3, '0');
                }

                // Convert.ToInt16 gives 0 for a null code and throws on non-numeric text.
                short currencyCodeTrxn = Convert.ToInt16(transaction.CurrencyCodeTrxn);

                // The numeric code is matched against the cached currency list by Id. If nothing
                // matches, vpc_Currency stays empty and is dropped from the request.
                var currency = CacheManager.Instance.CurrencyList.FirstOrDefault(s => s.Id == currencyCodeTrxn);
                if (currency != null)
                {
                    requestQueryString[MiGSConstants.vpc_Currency] = currency.Describtion;
                }
                if (IsWebRequest)
                {
                    // Only web requests forward the 3-D Secure verification fields taken from the
                    // request.
                    requestQueryString[MiGSConstants.vpc_VerType] = transaction.vpc_VerType;
                    requestQueryString[MiGSConstants.vpc_VerToken] = transaction.vpc_VerToken;
                    requestQueryString[MiGSConstants.vpc_3DSXID] = transaction.vpc_3DSXID;
                    requestQueryString[MiGSConstants.vpc_3DSECI] = transaction.vpc_3DSECI;
                    requestQueryString[MiGSConstants.vpc_3DSenrolled] = transaction.vpc_3DSenrolled;
                    requestQueryString[MiGSConstants.vpc_3DSstatus] = transaction.vpc_3DSstatus;
                }
                // handle moto transactions
                if (!string.IsNullOrWhiteSpace(internalRequest.MotoFlag) && internalRequest.MotoFlag == "1")
                {
                    // MOTO requests switch the transaction source and null the card security code,
                    // so the code is neither hashed nor sent.
                    requestQueryString[MiGSConstants.vpc_TxSource] = MiGSConstants.MiGS_MotoTxSource;
                    requestQueryString[MiGSConstants.vpc_CardSecurityCode] = null;
                }
                if (transaction.MessageTypeID == MessageTypeConstants.MT0200 && transaction.ProcessingCode == ProcessingCodeConstants.PC002000)
                {
                    // Installment purchases need a numeric CampaignId. The ticket is "TAK&"
                    // followed by the number, at least two digits, so 3 gives "TAK&03" and 12
                    // gives "TAK&12".
                    if (!int.TryParse(transaction.CampaignId, out int installment))
                        throw new SOLRANEXSystemException("Invalid installment CampaignId");
                    requestQueryString[MiGSConstants.vpc_TicketNo] = string.Format("TAK&{0:00}", installment);
                }

                // handle account details
                var migs = MerchantChannel.MiGSAccountId.FirstOrDefault(x => x.HostRefId == Host.HostRefId);
                // Credentials and the secure hash are added only when a merchant is loaded and one
                // of its MiGS accounts matches the current host's HostRefId. Without such an
                // account the request goes out unsigned.
                if (TransactionMerchant != null && migs != null)
                {
                    // Stored credentials are decrypted with RC4DataEncryption; blank stored values
                    // become empty strings, which are removed later.
                    requestQueryString[MiGSConstants.vpc_Merchant] = !string.IsNullOrWhiteSpace(migs.AMAMerchantId) ? RC4DataEncryption.DecryptData(migs.AMAMerchantId) : string.Empty;
                    requestQueryString[MiGSConstants.vpc_User] = !string.IsNullOrWhiteSpace(migs.AMAUser) ? RC4DataEncryption.DecryptData(migs.AMAUser) : string.Empty;
                    requestQueryString[MiGSConstants.vpc_Password] = !string.IsNullOrWhiteSpace(migs.AMAPassword) ? RC4DataEncryption.DecryptData(migs.AMAPassword) : string.Empty;
                    requestQueryString[MiGSConstants.vpc_AccessCode] = !string.IsNullOrWhiteSpace(migs.AMAAccessCode) ? RC4DataEncryption.DecryptData(migs.AMAAccessCode) : string.Empty;

                    if (IsWebRequest)
                    {
                        // Web requests carry no card-present or terminal data; these fields are
                        // nulled so they are left out of both the hash and the request.
                        requestQueryString[MiGSConstants.vpc_CardTrack2] = null;
                        requestQueryString[MiGSConstants.vpc_POSEntryMode] = null;
                        requestQueryString[MiGSConstants.vpc_CardSeqNum] = null;
                        requestQueryString[MiGSConstants.vpc_EMVICCData] = null;
                        requestQueryString[MiGSConstants.vpc_TerminalAttended] = null;
                        requestQueryString[MiGSConstants.vpc_CardholderActivatedTerminal] = null;
                        requestQueryString[MiGSConstants.vpc_TerminalInputCapability] = null;
                        requestQueryString[MiGSConstants.vpc_TerminalLocation] = null;
                        requestQueryString[MiGSConstants.vpc_TerminalID] = null;
                    }
                    if (IsWebRequest && migsCommand == MiGSConstants.pay)
                    {
                        // A web pay additionally omits the API user and password.
                        requestQueryString[MiGSConstants.vpc_User] = null;
                        requestQueryString[MiGSConstants.vpc_Password] = null;
                    }
                    if (!string.IsNullOrWhiteSpace(migs.AMASecretHashKey))
                    {
                        // Computed last so that the hash covers exactly the fields that will be
                        // sent. A merchant without a secret key gets no vpc_SecureHash.
                        requestQueryString[MiGSConstants.vpc_SecureHash] = GenerateSecureHash(requestQueryString, RC4DataEncryption.DecryptData(migs.AMASecretHashKey));
                    }
                }
                // Null, empty and whitespace values are dropped; the remaining pairs are added in
                // the comparer's sorted order.
                var clearNullValues = new Dictionary<string, string>();
                foreach (var item in requestQueryString)
                {
                    if (!string.IsNullOrWhiteSpace(item.Value))
                    {
                        clearNullValues.Add(item.Key, item.Value);
                    }
                }
                MiGSHttpReq migsRequest = new MiGSHttpReq();
                migsRequest.MiGSRequest = clearNullValues;
                return migsRequest;
            }
            catch (Exception e)
            {
                LogException(e);
                throw;
            }
        }

        /// <summary>
        /// Exceptions are logged and not rethrown, so the caller may receive a partly filled
        /// response.
        /// </summary>
        public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
        {
            try
            {
                var megResponse = (MiGSHttpRes)externalResponse;
                // The reply arrives as an array of "name=value" strings, each trimmed before
                // lookup.
                string[] messageValues = megResponse.MiGSResponse;
                messageValues = messageValues.Select(sValue => sValue.Trim()).ToArray();
                // ActionCode is the acquirer response code. On success the gateway message is
                // copied as is. Otherwise it is prefixed with the code and URL-decoded, so code
                // "05" with message "Declined" gives "Response: 05 - Declined".
                internalResponse.ActionCode = GetValueFromMessageValues(MiGSConstants.vpc_AcqResponseCode, messageValues);

                if (GetValueFromMessageValues(MiGSConstants.vpc_AcqResponseCode, messageValues) == MiGSConstants.SuccessActionCode)
                {
                    internalResponse.Message = GetValueFromMessageValues(MiGSConstants.vpc_Message, messageValues);
                }
                else
                {
                    var bankErrorCode = GetValueFromMessageValues(MiGSConstants.vpc_AcqResponseCode, messageValues);
                    internalResponse.Message = $"Response: {bankErrorCode} - {HttpUtility.UrlDecode(GetValueFromMessageValues(MiGSConstants.vpc_Message, messageValues))}";
                }

                internalResponse.SystemTraceNr = GetValueFromMessageValues(MiGSConstants.vpc_MerchTxnRef, messageValues);
                internalResponse.ApprovalCode = GetValueFromMessageValues(MiGSConstants.vpc_AuthorizeId, messageValues);
                internalResponse.RetrievalRefNr = GetValueFromMessageValues(MiGSConstants.vpc_ReceiptNo, messageValues);
                internalResponse.TransactionNo = GetValueFromMessageValues(MiGSConstants.vpc_TransactionNo, messageValues);
                internalResponse.TxnResponseCode = GetValueFromMessageValues(MiGSConstants.vpc_TxnResponseCode, messageValues);
                internalResponse.AmountTrxn = GetValueFromMessageValues(MiGSConstants.vpc_Amount, messageValues);
                // If there is no acquirer code and TxnResponseCode is not "0", the generic
                // communication error text is used. For web declines with a code other than "00",
                // the cached response text replaces the message only when the lookup returns
                // something.
                if (string.IsNullOrWhiteSpace(internalResponse.ActionCode) && internalResponse.TxnResponseCode != 0.ToString())
                {
                    internalResponse.Message = GetErrorMessage(ErrorMessagesEnum.CommunicationErrorMessage);
                }
                else if (!string.IsNullOrWhiteSpace(internalResponse.ActionCode) && internalResponse.TxnResponseCode != 0.ToString() && internalResponse.ActionCode != "00" && IsWebRequest)
                {
                    string code = CacheManager.Instance.GetTransactionResponse(internalResponse.ActionCode, true);
                    if (!string.IsNullOrWhiteSpace(code))
                    {
                        internalResponse.Message = code;
                    }
                }
                // Returned chip data is URL-decoded and base64-decoded, then rendered as uppercase
                // hex without separators, the same form as the internal request.
                string emvValue = GetValueFromMessageValues(MiGSConstants.vpc_EMVICCData, messageValues);
                if (!string.IsNullOrWhiteSpace(emvValue))
                {
                    var urlDecodedEmv = HttpUtility.UrlDecode(emvValue);
                    byte[] b = System.Convert.FromBase64String(urlDecodedEmv);
                    string hex = ByteArrayToHexString(b);
                    if (!string.IsNullOrWhiteSpace(hex))
                    {
                        internalResponse.ICCardSystemRelatedData = hex;
                    }
                }

                // Notify AlleRio if it is enabled
                string operation = GetValueFromMessageValues(MiGSConstants.vpc_Command, messageValues);
                // Only successful pay replies for merchants with IsAlleRioEnabled trigger the
                // notification. The task is not awaited, so the response returns without waiting
                // for it; NotifyAlleRio logs its own failures.
                if (TransactionMerchant != null && TransactionMerchant.IsAlleRioEnabled && operation == MiGSConstants.pay && internalResponse.ActionCode == MiGSConstants.SuccessActionCode)
                {
                    Task.Factory.StartNew(() =>
                    {
                        NotifyAlleRio(internalResponse, megResponse);
                    });
                }
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        /// <summary>
        /// Builds the notification request, signs it with GetAlleRioHMAC, logs the encrypted body,
        /// sends it, and logs the encrypted reply linked to the same log id. Any failure, including
        /// a short card number, is caught and logged.
        /// </summary>
        private void NotifyAlleRio(ExecuteTransactionRes internalResponse, MiGSHttpRes megResponse)
        {
            long alleRioLogId = 0;
            try
            {
                string operation = AlleRioActions.Notification;
                string merchantId = (TransactionMerchant != null) ? Convert.ToString(TransactionMerchant.MerchantId) : string.Empty;

                if (!string.IsNullOrEmpty(cardNumber))
                {
                    // Keeps the first 6 and last 4 digits and fills the middle with 'X', so
                    // "4111111111111111" becomes "411111XXXXXX1111". This needs at least 10
                    // characters; anything shorter throws in PadLeft and ends in the catch. The
                    // masked value overwrites the cardNumber field itself.
                    cardNumber = cardNumber.Substring(0, 6) + string.Empty.PadLeft(cardNumber.Length - 10, 'X') + cardNumber.Substring(cardNumber.Length - 4);
                }

                TransactionNotificationReq notificationRequest = new TransactionNotificationReq()
                {
                    order_id = orderId,
                    merchant_id = merchantId,
                    migs_response = megResponse.ToString(),
                    card_number = cardNumber,
                    retrieval_ref_no = internalResponse.RetrievalRefNr,
                    IsPMW = isPMWallet
                };

                // Must be set after the other fields, because the HMAC covers card_number,
                // merchant_id, migs_response, order_id and retrieval_ref_no.
                notificationRequest.hmac = GetAlleRioHMAC(notificationRequest);

                string requestBody = JsonConvert.SerializeObject(notificationRequest);
                // The request body is logged only after RC5DataEncryption; the returned id ties
                // the later response log entry to this request.
                alleRioLogId = LogManager.LogCommunicationMessage(null, null, RC5DataEncryption.EncryptData(requestBody), null, 0, TransactionTerminal.NodeId, TransactionMerchant.MerchantRefId);

                IRestResponse response = AlleRioCommunicator.Instance.SendRequest(notificationRequest, operation);
                string responseBody = RC5DataEncryption.EncryptData(response.Content);
                LogManager.LogCommunicationMessageAsync(null, null, null, responseBody, 0, null, null, default(int?), null, 0, null, alleRioLogId);

                if (response.ErrorException == null)
                {
                    TransactionNotificationRes notificationResponse = new TransactionNotificationRes();
                    notificationResponse = JsonConvert.DeserializeObject<TransactionNotificationRes>(response.Content);
                }
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        /// <summary>
        /// HMAC-SHA256 keyed with the UTF-8 bytes of the configured secret. It covers card_number,
        /// merchant_id, migs_response, order_id and retrieval_ref_no joined in that order with no
        /// separators, and returns uppercase hex. Any failure is logged and gives an empty string.
        /// </summary>
        private string GetAlleRioHMAC(TransactionNotificationReq request)
        {
            try
            {
                string hash = string.Empty;

                string transactionDataPlainText = string.Empty;

                string secretKey = SysConfigurationManager.GetConfParameterValue(AlleRioConstants.AlleRioNotificationSecretKey);
                transactionDataPlainText = $"{request.card_number}{request.merchant_id}{request.migs_response}{request.order_id}{request.retrieval_ref_no}";

                using (HMACSHA256 sha256Hash = new HMACSHA256(Encoding.UTF8.GetBytes(secretKey)))
                {
                    // Compute hash for the combination
                    byte[] hashBytes = sha256Hash.ComputeHash(Encoding.UTF8.GetBytes(transactionDataPlainText));

                    // Convert the hash bytes to a hexadecimal string
                    hash = ByteArrayToHexString(hashBytes);
                }
                return hash;
            }
            catch (Exception e)
            {
                LogException(e);
                return string.Empty;
            }
        }

        /// <summary>
        /// Decodes the hex TermCapa into a BitArray, which numbers bits from the least significant
        /// bit of the first byte. So index 7 is the top bit of byte one, indexes 6 and 5 are the
        /// next two, and indexes 14 and 12 fall in byte two. For example "E0" sets 7, 6 and 5 and
        /// gives "CKM", while "60" gives "CM".
        /// </summary>
        public void SetCapabilities(ExecuteTransactionReq request)
        {
            byte[] data = HexConverter.StringToByteArray(request.TermCapa);
            BitArray bits2 = new BitArray(data);
            bool hasKeypad = bits2.Get(7);
            bool hasMagStrip = bits2.Get(6);
            bool hasSmartChip = bits2.Get(5);
            bool hasContactless = bits2.Get(14);
            bool hasEcomm = bits2.Get(12);
            // Only the six listed combinations are accepted. Chip with keypad but no magnetic
            // stripe, or none of the three, falls through to the exception.
            if (hasMagStrip && hasSmartChip && hasKeypad)
            {
                inputCapability = "CKM";
            }
            else if (hasSmartChip && !hasMagStrip && !hasKeypad)
            {
                inputCapability = "C";
            }
            else if (hasSmartChip && hasMagStrip && !hasKeypad)
            {
                inputCapability = "CM";
            }
            else if ((!hasSmartChip && !hasMagStrip) && hasKeypad)
            {
                inputCapability = "K";
            }
            else if (!hasSmartChip && hasMagStrip && hasKeypad)
            {
                inputCapability = "KM";
            }
            else if (!hasSmartChip && hasMagStrip && !hasKeypad)
            {
                inputCapability = "M";
            }
            else
            {
                throw new SOLRANEXSystemException("Termincal Capablities is not Valid.");
            }
        }

        /// <summary>
        /// Returns the text after the first '=' of the first entry whose text contains
        /// propertyName, so "vpc_Message=Approved" gives "Approved". Returns an empty string when
        /// no entry matches.
        /// </summary>
        private string GetValueFromMessageValues(string propertyName, string[] messageValues)
        {
            string outValue = string.Empty;
            foreach (string item in messageValues)
            {
                if (item.Contains(propertyName))
                {
                    outValue = item.Split('=')[1];
                    break;
                }
            }
            return outValue;
        }

        /// <summary>
        /// Builds "key=value&amp;..." in the list's comparer order. It skips vpc_SecureHash and
        /// vpc_SecureHashType, blank values and keys without the strVpc or strUser prefix. The
        /// '&amp;' is omitted only after the entry in the final list position. The secret key is
        /// read as hex, and the uppercase hex HMAC-SHA256 is returned. A null list or any exception
        /// yields an empty string, and the caller then drops that string as blank.
        /// </summary>
        public static string GenerateSecureHash(SortedList<string, string> requestParameters, string merchantSecretKey)
        {
            try
            {
                if (requestParameters == null)
                    return string.Empty;

                string secureHash = string.Empty;
                string hashInput = string.Empty;
                int count = 0;
                foreach (var item in requestParameters)
                {
                    if (item.Key == MiGSConstants.vpc_SecureHash || item.Key == MiGSConstants.vpc_SecureHashType)
                    {
                        count++;
                        continue;
                    }
                    else
                    {
                        if (item.Value != null && !string.IsNullOrWhiteSpace(item.Value))
                        {
                            if (item.Key.StartsWith(MiGSConstants.strVpc) || item.Key.StartsWith(MiGSConstants.strUser))
                            {
                                if (count < requestParameters.Count - 1)
                                {
                                    hashInput += $"{item.Key}={item.Value}&";
                                }
                                else
                                {
                                    hashInput += $"{item.Key}={item.Value}";
                                }
                            }
                        }
                        count++;
                    }
                }
                using (HMACSHA256 sha256Hash = new HMACSHA256(HexStringToByteArray(merchantSecretKey)))
                {
                    // Compute hash for the combination
                    byte[] hashBytes = sha256Hash.ComputeHash(Encoding.UTF8.GetBytes(hashInput));

                    // Convert the hash bytes to a hexadecimal string
                    secureHash = ByteArrayToHexString(hashBytes);
                }
                return secureHash;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// BitConverter gives "0A-FF" for bytes 0x0A and 0xFF; removing the dashes gives "0AFF".
        /// </summary>
        public static string ByteArrayToHexString(byte[] ba)
        {
            string hex = BitConverter.ToString(ba);
            return hex.Replace("-", "");
        }

        /// <summary>
        /// Reads consecutive hex digit pairs, so "0AFF" gives bytes 0x0A and 0xFF.
        /// </summary>
        public static byte[] HexStringToByteArray(string hex)
        {
            int NumberChars = hex.Length;
            byte[] bytes = new byte[NumberChars / 2];
            for (int i = 0; i < NumberChars; i += 2)
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            return bytes;
        }

        /// <summary>
        /// Dashes are stripped first, and a trailing unpaired digit is ignored because the byte
        /// count is half the length rounded down. For example "0A-FF-1" gives bytes 0x0A and 0xFF.
        /// </summary>
        public static byte[] ConvertFromStringToHex(string inputHex)
        {
            inputHex = inputHex.Replace("-", "");
            byte[] bytes = new byte[inputHex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(inputHex.Substring(i * 2, 2), 16);
            }
            return bytes;
        }

        /// <summary>
        /// Fills the model only for a successful pay or voidPurchase, choosing the sale or void
        /// configuration keys. PAN and currency are read from the converted request dictionary. If
        /// either was dropped as blank, the lookup throws, the exception is logged, and a partly
        /// filled model is returned.
        /// </summary>
        public override SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
        {
            SMSModel sMSModel = new SMSModel();
            try
            {
                MiGSHttpReq migsRequest = (MiGSHttpReq)exRequest;

                ExecuteTransactionRes internalResponse = inResponse;

                ExecuteTransactionReq internalRequest = inRequest;

                if (internalResponse.ActionCode == MiGSConstants.SuccessActionCode &&
                    (migsRequest.MiGSRequest[MiGSConstants.vpc_Command] == MiGSConstants.pay ||
                    migsRequest.MiGSRequest[MiGSConstants.vpc_Command] == MiGSConstants.voidPurchase))
                {
                    bool isSale = migsRequest.MiGSRequest[MiGSConstants.vpc_Command] == MiGSConstants.pay;

                    string sendSMSConfig = isSale ? ConfParameterConstants.SendSMSWithTransactionSale : ConfParameterConstants.SendSMSWithTransactionVoid;

                    string transactionSMSTemplate = isSale ? SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.TransactionSMSTemplate, bankId) : SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.TransactionSMSTemplateVoid, bankId);

                    bool isSMSEnabled = false;
                    // A missing or unparsable configuration value leaves SMS sending disabled.
                    bool.TryParse(SysConfigurationManager.GetConfParameterValue(sendSMSConfig, bankId), out isSMSEnabled);

                    sMSModel.IsSendSMS = isSMSEnabled;
                    sMSModel.TransactionSMSTemplate = transactionSMSTemplate;

                    sMSModel.toMobileNumber = internalRequest.MobileNo;

                    sMSModel.PAN = migsRequest.MiGSRequest[MiGSConstants.vpc_CardNum];

                    sMSModel.Curr = migsRequest.MiGSRequest[MiGSConstants.vpc_Currency];
                    // Prefers the request amount, then the amount returned by the gateway, and
                    // finally "0".
                    sMSModel.Amount = !string.IsNullOrWhiteSpace(internalRequest.AmountTrxn) ? internalRequest.AmountTrxn : !string.IsNullOrWhiteSpace(internalResponse.AmountTrxn) ? internalResponse.AmountTrxn : "0";

                    var merchant = TransactionMerchant;
                    if (merchant != null)
                    {
                        sMSModel.MerchantName = merchant.MerchantName;
                        sMSModel.MerchantID = merchant.MerchantId.ToString("0");
                    }

                    sMSModel.ReferenceNumber = internalResponse.TransactionNo;

                    // CommunicationLogId comes from the inherited adapter state, linking the SMS
                    // to the logged exchange.
                    sMSModel.CommunicationLogId = CommunicationLogId;
                }
            }
            catch (Exception e)
            {
                LogException(e);
            }
            return sMSModel;
        }

    }

}
