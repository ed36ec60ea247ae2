/*
 * Translates the platform's internal transaction request into MPGS gateway request objects and
 * maps MPGS responses back onto the internal response. ConvertToExternalRequest first normalises
 * the request in place through CheckEntryMode. It then derives terminal and cardholder values into
 * instance fields through SetCapabilities and SetCardholderActivated, and sums amount, fee and tip
 * into one total string. Finally it picks one builder (refund, void, 3DS check, 3DS result, web
 * pay/authorize/capture, or card-present EMV or magnetic authorize) or throws. The EMV and
 * magnetic builders read those instance fields, so the derivation steps must run first on the same
 * adapter instance. ConvertFromExternalResponse takes the reverse path, turning gateway result
 * codes, 3DS data and returned EMV data into the internal response, and it logs failures rather
 * than rethrowing them.
 */
using Common.Constants;
using Common.Exceptions;
using Common.Message.CubeMessages;
using Common.Message.IntegrationMessages;
using SOLRANEX.Utilities;
using System;
using System.Collections.Generic;
using Common.Message.IntegrationMessages.MPGS;
using Transaction = Common.Message.IntegrationMessages.MPGS.Transaction;
using SOLRANEX.TLVParser;
using Framework.Manager;
using System.Linq;
using Common.DbPropertyLayer;
using SOLRANEX.DBHelper;
using SOLRANEX.HostsCommunicatorEngine;
using System.Collections;

namespace SOLRANEX.Adapters
{
    /// <summary>
    /// Adapter for the MPGS gateway on top of the HTTP adapter base. Only the ExecuteTransactionReq
    /// path is implemented; the DC and UPG conversion entry points throw NotSupportedException.
    /// </summary>
    public class MPGSMessagesAdapter : HTTPMessagesAdapter
    {
        /// <summary>
        /// inputCapability and cardholderActivated are computed from the current request and read
        /// later by the EMV and magnetic-stripe builders. As instance fields, all three keep their
        /// last values from one call to the next on the same adapter.
        /// </summary>
        string pinEntryCapability;
        string inputCapability;
        string cardholderActivated;

        /// <summary>
        /// Direct-connection conversion is not offered by this adapter, and any call throws.
        /// </summary>
        public override ExternalRequestBase ConvertToDCRequest(ExecuteTransactionReq internalRequest, ExternalRequestBase request)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// No terminal-to-merchant check is made for MPGS, so every transaction passes.
        /// </summary>
        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq transaction)
        {
            return true;
        }

        /// <summary>
        /// Normalises a card-present request in place and returns the same object it received. Web
        /// requests and requests with a blank entry mode pass through untouched.
        /// </summary>
        ExecuteTransactionReq CheckEntryMode(ExecuteTransactionReq transaction)
        {
            // Web requests skip normalisation; their later routing does not depend on the entry
            // mode.
            if (IsWebRequest)
            {
                return transaction;
            }
            if (string.IsNullOrWhiteSpace(transaction.POSEntryMode))
            {
                return transaction;
            }
            // Padding lets two-digit and three-digit codes compare alike: "51" becomes "051" and
            // yields "05", and "021" yields "02". A single digit such as "1" becomes "001", yields
            // "00" and falls to the default throw.
            switch (transaction.POSEntryMode.PadLeft(3, '0').Substring(0, 2))
            {
                // Key-entered cards need no track or chip processing here.
                case "01":
                    break;
                case "02":
                    transaction.TerminalInputCapability = "MAGNETIC_STRIPE";
                    // The PAN is the part of track 2 before '='. For example, ";1234=5678?" gives
                    // PAN "1234" and, once ';' and '?' are trimmed, track "1234=5678". A null
                    // Track2Data throws NullReferenceException on Split.
                    transaction.PAN = transaction.Track2Data.Split('=')[0].TrimStart(';');
                        transaction.Track2Data = transaction.Track2Data.TrimStart(';').TrimEnd('?');

                    break;
                case "80":
                    // Uses the same track 2 split as the swipe case; only the reported input
                    // capability differs.
                    transaction.TerminalInputCapability = "CHIP_AND_MAGNETIC_STRIPE";
                    transaction.PAN = transaction.Track2Data.Split('=')[0].TrimStart(';');
                        transaction.Track2Data = transaction.Track2Data.TrimStart(';').TrimEnd('?');
                    break;
                case "05":
                    transaction.TerminalInputCapability = "CHIP";

                    // The chip branch requires ICC data. The wrapper parses it and supplies the
                    // holder name, application and signature values that are copied onto the
                    // request.
                    EMVInfoWrapper wrapper = new EMVInfoPlainWrapper();
                    if (transaction.ICCardSystemRelatedData == null)
                        throw new SOLRANEXSystemException("ICCardSystemRelatedData Is empty");

                    wrapper.LoadData(transaction.ICCardSystemRelatedData);

                    transaction.CardHolderName = wrapper.CardHolderName;
                    transaction.ApplicationID = wrapper.ApplicationID;
                    transaction.ApplicationName = wrapper.ApplicationName;
                    transaction.ApplicationLabel = wrapper.ApplicationLabel;
                    transaction.SignatureRequired = wrapper.SignatureRequired;

                    // A sequence number from the chip data wins and is left-padded to three
                    // digits, so "1" becomes "001". If neither the chip nor the request supplies
                    // one, the MiGS default constant is used, so after this branch CardSequenceNr
                    // is never blank.
                    if (!string.IsNullOrWhiteSpace(wrapper.CardSeqNum))
                    {
                        transaction.CardSequenceNr = wrapper.CardSeqNum;
                        transaction.CardSequenceNr = transaction.CardSequenceNr.PadLeft(3, '0');
                    }
                    if (string.IsNullOrWhiteSpace(transaction.CardSequenceNr))
                    {
                        transaction.CardSequenceNr = MiGSConstants.CardSeqNumDefault;
                    }

                    transaction.PAN = transaction.Track2Data.Split('=')[0].TrimStart(';');
                    // Formatting with "{0}" yields the trimmed track unchanged.
                    transaction.Track2Data = string.Format("{0}", transaction.Track2Data.TrimStart(';').TrimEnd('?'));

                    break;
                default:
                    // Any other two-digit prefix, for example "00" or "07", rejects the
                    // transaction.
                    throw new SOLRANEXSystemException("Unkown POS Entry Mode " + transaction.POSEntryMode);
            }
            return transaction;
        }

        /// <summary>
        /// Reads terminal capability flags from TermCapa through a BitArray, whose index i is bit
        /// i%8 (least significant first) of byte i/8. Indexes 7, 6 and 5 are the top three bits of
        /// the first byte. Indexes 14 and 12 are the 0x40 and 0x10 bits of the second byte.
        /// </summary>
        public void SetCapabilities(ExecuteTransactionReq request)
        {
            byte[] _bytes = HexConverter.StringToByteArray(request.TermCapa);
            BitArray _bitArray = new BitArray(_bytes);

            bool inputCapabilityMagneticStripe, inputCapabilityChip;
            // Example: a first byte of 0xE0 sets indexes 7, 6 and 5. Manual, magnetic stripe and
            // chip are then all true, and inputCapability becomes
            // CHIP_AND_KEY_ENTRY_AND_MAGNETIC_STRIPE.
            bool inputCapabilityManual = _bitArray.Get(7);
            inputCapabilityMagneticStripe = _bitArray.Get(6);
            inputCapabilityChip = _bitArray.Get(5);
            bool pinEntryCapabilityOnlinePin = _bitArray.Get(14);
            bool pinEntryCapabilityOfflinePin = _bitArray.Get(12);

            // Example: a second byte of 0xB8 has 0x10 set but not 0x40, so offline is true and
            // online false, giving OFFLINE_PIN_ONLY. Online without offline falls through to
            // UNKNOWN.
            if (pinEntryCapabilityOnlinePin && pinEntryCapabilityOfflinePin)
                pinEntryCapability = "PIN_SUPPORTED";
            else if (!pinEntryCapabilityOfflinePin && !pinEntryCapabilityOnlinePin)
                pinEntryCapability = "PIN_NOT_SUPPORTED";
            else if (!pinEntryCapabilityOnlinePin && pinEntryCapabilityOfflinePin)
                pinEntryCapability = "OFFLINE_PIN_ONLY";
            else
                pinEntryCapability = "UNKNOWN";

            // Combinations not listed, such as chip with key entry but no stripe, or no input
            // means at all, give UNKNOWN.
            if (inputCapabilityMagneticStripe && inputCapabilityChip && inputCapabilityManual)
                inputCapability = "CHIP_AND_KEY_ENTRY_AND_MAGNETIC_STRIPE";
            else if (inputCapabilityChip && !inputCapabilityMagneticStripe && !inputCapabilityManual)
                inputCapability = "CHIP";
            else if (inputCapabilityChip && inputCapabilityMagneticStripe && !inputCapabilityManual)
                inputCapability = "CHIP_AND_MAGNETIC_STRIPE";
            else if (!inputCapabilityChip && !inputCapabilityMagneticStripe && inputCapabilityManual)
                inputCapability = "KEY_ENTRY";
            else if (!inputCapabilityChip && inputCapabilityMagneticStripe && inputCapabilityManual)
                inputCapability = "KEY_ENTRY_AND_MAGNETIC_STRIPE";
            else if (!inputCapabilityChip && inputCapabilityMagneticStripe && !inputCapabilityManual)
                inputCapability = "MAGNETIC_STRIPE";
            else
                inputCapability = "UNKNOWN";
        }

        /// <summary>
        /// Entry point for card and web transactions. The steps run in a fixed order:
        /// CheckEntryMode mutates the request, the capability and cardholder fields are set, the
        /// total is built, and the first matching branch chooses the operation. Refund and void are
        /// tested before the 3DS and web flags, so they win even on web requests. Any exception is
        /// logged and rethrown with its stack intact.
        /// </summary>
        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq internalRequest, MessageFormat format)
        {
            try
            {
                // CheckEntryMode returns the object it was given, so request and internalRequest
                // are one instance from here on.
                ExecuteTransactionReq request = CheckEntryMode(internalRequest);
                // Both derivation steps must run before MPGSEmvAuthReq or MPGSMagneticAuthReq,
                // which read the resulting fields. A blank TermCapa or MsgReasonCode leaves the
                // corresponding field as it was.
                if (!string.IsNullOrWhiteSpace(request.TermCapa))
                {
                    SetCapabilities(request);
                }
                if (!string.IsNullOrWhiteSpace(request.MsgReasonCode))
                    SetCardholderActivated(request.MsgReasonCode);


                // totalAmount stays an empty string when AmountTrxn is blank. The refund builder
                // converts it to a decimal and then throws FormatException.
                string totalAmount = string.Empty;
                if (!string.IsNullOrWhiteSpace(request.AmountTrxn))
                {
                    decimal amount;
                    // An unparsable AmountTrxn leaves amount at 0, because TryParse sets its out
                    // value to zero on failure.
                    decimal.TryParse(request.AmountTrxn, out amount);

                    decimal fees;
                    // Fee and tip are added only when they parse and are positive. For example,
                    // amount 1000, fee 50 and tip 0 give 1050 before conversion.
                    if (decimal.TryParse(request.FeeAmount, out fees) && fees > 0m)
                    {
                        amount = amount + fees;
                    }

                    decimal tips;
                    if (decimal.TryParse(request.TipAmount, out tips) && tips > 0m)
                    {
                        amount = amount + tips;
                    }
                    if (amount > 0m)
                    {
                        // The currency's DecimalPlace drives ConvertFromPiaster. A currency code
                        // absent from the cache makes FirstOrDefault return null, and the
                        // DecimalPlace access then throws. A zero total skips this lookup
                        // entirely.
                        int currencyDecimalPlace = CacheManager.Instance.CurrencyList.FirstOrDefault(s => s.Id == Convert.ToInt32(internalRequest.CurrencyCodeTrxn)).DecimalPlace;
                        amount = AmountConverter.ConvertFromPiaster(amount, currencyDecimalPlace);
                    }
                    // The result is rounded with RoundUp to two places and formatted by
                    // decimal.ToString, which follows the current culture.
                    totalAmount = AmountConverter.RoundUp(amount, 2).ToString();
                }
                //Refund
                if (request.MessageTypeID == MessageTypeConstants.MT0200 && request.ProcessingCode == ProcessingCodeConstants.PC200000)
                    return MPGSRefundReq(request, totalAmount);
                //Void
                else if (request.MessageTypeID == MessageTypeConstants.MT0200 && (request.ProcessingCode == ProcessingCodeConstants.PC020000 || request.ProcessingCode == ProcessingCodeConstants.PC200300))
                    return MPGSVoidReq(request, totalAmount);

                else if (IsCheck3DS)//Check 3DS
                    return MPGSCheck3DSReq(request, totalAmount);
                else if (IsProcess3DS)//Process 3DS
                    return MPGSProcessACSReq(request, totalAmount);
                else if (IsWebRequest)//web payment
                {
                    // For web requests, merchants without auth/capture use a single PAY. With
                    // auth/capture, a 0200 with processing code PC200200 becomes a capture and
                    // everything else becomes an authorization.
                    if (!MerchantChannel.IsAuthCaptureMPGS)
                    {
                        return MPGSManualPay(request, totalAmount);
                    }
                    else if (request.MessageTypeID == MessageTypeConstants.MT0200 && request.ProcessingCode == ProcessingCodeConstants.PC200200)
                        return MPGSManualCapture(request, totalAmount);
                    else
                        return MPGSManualAuthorize(request, totalAmount);
                }
                else
                {
                    // POSEntryMode must be non-null here, since PadLeft is called on it. The
                    // two-digit prefix uses the same padding as CheckEntryMode.
                    string POSEntryMode = internalRequest.POSEntryMode.PadLeft(3, '0').Substring(0, 2);

                    // Every card-present path requires IsAuthCaptureMPGS. Without it, or with a
                    // prefix other than 01, 05, 02 or 80, the request is rejected.
                    if (MerchantChannel.IsAuthCaptureMPGS && POSEntryMode == "01")
                    {
                        return MPGSManualAuthorize(request, totalAmount);
                    }
                    else if (MerchantChannel.IsAuthCaptureMPGS && POSEntryMode == "05")
                    {
                        return MPGSEmvAuthReq(request, totalAmount);
                    }
                    else if (MerchantChannel.IsAuthCaptureMPGS && (POSEntryMode == "02" || POSEntryMode == "80"))
                    {
                        return MPGSMagneticAuthReq(request, totalAmount);
                    }
                    else
                        throw new SOLRANEXException("POSEntryMode is not supported with MPGS");
                }
            }
            catch (Exception e)
            {
                // The exception is logged here, then rethrown unchanged to the caller.
                LogException(e);
                throw;
            }
        }

        /// <summary>
        /// Maps a numeric message reason code to the MPGS cardholder-activated value. Non-numeric
        /// text parses to 0 and so maps to NOT_CARDHOLDER_ACTIVATED, as does 9. Codes 5 and 8, or
        /// any other unlisted number, leave the field unchanged.
        /// </summary>
        private void SetCardholderActivated(string requestMsgReasonCode)
        {
            int msgCode;
            int.TryParse(requestMsgReasonCode, out msgCode);
            switch (msgCode)
            {
                case 0:
                    cardholderActivated = "NOT_CARDHOLDER_ACTIVATED";
                    break;
                case 1:
                    cardholderActivated = "AUTOMATED_DISPENSING_MACHINE_WITH_PIN";
                    break;
                case 6:
                    cardholderActivated = "ELECTRONIC_COMMERCE";
                    break;
                case 4:
                    cardholderActivated = "IN_FLIGHT_COMMERCE";
                    break;
                case 3:
                    cardholderActivated = "LIMITED_AMOUNT_TERMINAL";
                    break;
                case 9:
                    cardholderActivated = "NOT_CARDHOLDER_ACTIVATED";
                    break;
                case 2:
                    cardholderActivated = "SELF_SERVICE_TERMINAL";
                    break;
                case 7:
                    cardholderActivated = "TRANSPONDER_TRANSACTION";
                    break;
            }
            // The throw fires only when the field is still null or empty after the switch.
            if (string.IsNullOrEmpty(cardholderActivated))
            {
                throw new SOLRANEXSystemException("CardholderActivated is not matched with MsgResCode");
            }
        }

        /// <summary>
        /// A refund carries only amount and currency. totalAmount must be a decimal string, so an
        /// empty total throws FormatException in Convert.ToDecimal. The currency starts as the MPGS
        /// constant and is replaced by the cached description when the numeric code is found.
        /// </summary>
        private MPGSRefundReq MPGSRefundReq(ExecuteTransactionReq request, string totalAmount)
        {
            MPGSRefundReq mpgsPaymentReq = new MPGSRefundReq()
            {
                apiOperation = MPGSConstants.OperationRefund,
                transaction = new RefundTransaction()
                {
                    currency = MPGSConstants.Currency,
                    amount = Convert.ToDecimal(totalAmount),
                }
            };
            // Convert.ToInt16 turns a null code into 0, and throws FormatException or
            // OverflowException on non-numeric or out-of-range text. The same lookup pattern
            // repeats in the other builders.
            short _CurrencyCodeTrxn = Convert.ToInt16(request.CurrencyCodeTrxn);
            Currency currency = CacheManager.Instance.CurrencyList.FirstOrDefault(s => s.Id == _CurrencyCodeTrxn);
            if (currency != null)
                mpgsPaymentReq.transaction.currency = currency.Describtion;
            return mpgsPaymentReq;
        }

        /// <summary>
        /// A void names only the gateway transaction to reverse, through TargetTransactionId; no
        /// amount or currency is sent.
        /// </summary>
        private MPGSVoidReq MPGSVoidReq(ExecuteTransactionReq request, string totalAmount)
        {
            MPGSVoidReq mpgsPaymentReq = new MPGSVoidReq()
            {
                apiOperation = MPGSConstants.OperationVoid,
                transaction = new TransactionVoidReq()
                {
                    targetTransactionId = request.TargetTransactionId,
                }
            };
            return mpgsPaymentReq;
        }

        /// <summary>
        /// Builds the 3DS check with card number, expiry, session id and the response URL for the
        /// redirect page. DateExpiration is read as year in the first two characters and month in
        /// the next two. A value shorter than four characters throws ArgumentOutOfRangeException.
        /// </summary>
        private MPGS3DSCheckSReq MPGSCheck3DSReq(ExecuteTransactionReq request, string totalAmount)
        {
            var mpgs3dsReq = new MPGS3DSCheckSReq
            {
                apiOperation = MPGSConstants.OperationCheck3DS,
                ThreeDSecure = new ThreeDSecure()
                {
                    authenticationRedirect = new AuthenticationRedirect()
                    {
                        pageGenerationMode = MPGSConstants.PageGenerationMode,
                        responseUrl = request.ResponseUrl
                    }
                },
                order = new DSorder()
                {
                    amount = totalAmount,
                    currency = MPGSConstants.Currency
                },
                sourceOfFunds = new sourceOfFunds()
                {
                    provided = new provided()
                    {
                        card = new card()
                        {
                            number = request.PAN,
                            expiry = new expiry()
                            {
                                month = request.DateExpiration.Substring(2, 2),
                                year = request.DateExpiration.Substring(0, 2)
                            }
                        }
                    }
                },
                session = new DSSession()
                {
                    id = request.SessionId
                },
            };

            // The order currency starts as the MPGS default and is overwritten when the
            // transaction currency is cached.
            short _CurrencyCodeTrxn = Convert.ToInt16(request.CurrencyCodeTrxn);
            Currency currency = CacheManager.Instance.CurrencyList.FirstOrDefault(s => s.Id == _CurrencyCodeTrxn);
            if (currency != null)
                mpgs3dsReq.order.currency = currency.Describtion;

            return mpgs3dsReq;
        }

        /// <summary>
        /// Passes the PaRes from the request back to the gateway; no card or amount data is
        /// included.
        /// </summary>
        private MPGS3DSProcessACSReq MPGSProcessACSReq(ExecuteTransactionReq request, string totalAmount)
        {
            var mpgs3dsProcessACSReq = new MPGS3DSProcessACSReq
            {
                apiOperation = MPGSConstants.ProcessAcsResult,
                _3DSecure = new _3DSecureACS()
                {
                    paRes = request.PaRes
                }
            };
            return mpgs3dsProcessACSReq;
        }

        /// <summary>
        /// Single-step web PAY carrying card number, security code and expiry. The source starts as
        /// internet and may be switched to MOTO below.
        /// </summary>
        private MPGSManualPayReq MPGSManualPay(ExecuteTransactionReq request, string totalAmount)
        {
            MPGSManualPayReq mpgsPaymentReq = new MPGSManualPayReq()
            {
                apiOperation = MPGSConstants.OperationPAY,
                order = new MPGSPayOrder()
                {
                    amount = totalAmount
                },
                sourceOfFunds = new MPGSManualPaySourceOfFunds()
                {
                    type = MPGSConstants.SourceOfFundType,
                    provided = new MPGSManualPayProvided()
                    {
                        card = new Card()
                        {
                            number = request.PAN,
                            securityCode = request.cvv2,
                            expiry = new MPGReqExpiry()
                            {
                                month = request.DateExpiration.Substring(2, 2),
                                year = request.DateExpiration.Substring(0, 2),
                            },
                        }
                    }
                },
                transaction = new MPGSPayTransaction
                {
                    source = MPGSConstants.TransactionSourceInternet
                }
            };

            // Sub-merchant details are added only when AdditionalData is an MPGSConfigurations
            // whose IsSubMerchant is true; a null IsSubMerchant counts as false. City and country
            // come from the cached state and country lists, and an unmatched id leaves them null.
            if (AdditionalData != null && AdditionalData is MPGSConfigurations && ((MPGSConfigurations)AdditionalData).IsSubMerchant.GetValueOrDefault())
            {
                mpgsPaymentReq.order.subMerchant = new MPGSOrderSubMerchant
                {
                    bankIndustryCode = MerchantChannel?.CategoryCodeId.ToString(),
                    identifier = MerchantChannel?.MerchantAcqIdForSupportServices.ToString(),
                    phone = TransactionMerchant?.ContactPersonPhone,
                    registeredName = MerchantChannel?.MerchantName,
                    tradingName = MerchantChannel?.MerchantName,
                    address = new MPGSOrderSubMerchantAddress
                    {
                        city = CacheManager.Instance.StateList.FirstOrDefault(x => x.Id == MerchantChannel.StateId)?.Name,
                        company = MerchantChannel?.MerchantName,
                        country = CacheManager.Instance.CountryList.FirstOrDefault(x => x.Id == MerchantChannel.CountryId)?.Iso,
                        street = MerchantChannel?.Address1,
                    }
                };
            }
            // 3DS data is attached only for web requests, on merchants that enforce 3DS, and only
            // when a verification token is present. The XID, ECI, enrolment and status values are
            // copied as received.
            if (IsWebRequest && MerchantChannel.Enforce3DSecure && !string.IsNullOrWhiteSpace(request.vpc_VerToken))
            {
                mpgsPaymentReq.authentication = new MPGSAuthentication
                {
                    _3ds = new MPGS3DSecure
                    {
                        transactionId = request.vpc_3DSXID,
                        acsEci = request.vpc_3DSECI,
                        authenticationToken = request.vpc_VerToken
                    },
                    _3ds1 = new MPGS3DSecure1
                    {
                        veResEnrolled = request.vpc_3DSenrolled,
                        paResStatus = request.vpc_3DSstatus
                    }
                };
            }
            // A MOTO flag of exactly "1" switches the source to MOTO and drops the security code.
            // Because this runs after construction, it overrides the internet source set above.
            if (!string.IsNullOrWhiteSpace(request.MotoFlag) && request.MotoFlag == "1")
            {
                mpgsPaymentReq.transaction.source = MPGSConstants.TransactionSourceMoto;
                mpgsPaymentReq.sourceOfFunds.provided.card.securityCode = null;
            }


            short _CurrencyCodeTrxn = Convert.ToInt16(request.CurrencyCodeTrxn);
            Currency currency = CacheManager.Instance.CurrencyList.FirstOrDefault(s => s.Id == _CurrencyCodeTrxn);
            if (currency != null)
                mpgsPaymentReq.order.currency = currency.Describtion;

            return mpgsPaymentReq;
        }

        /// <summary>
        /// Authorize used for key-entered cards and for web auth/capture merchants. The source is
        /// internet for web requests and the card-present constant otherwise.
        /// </summary>
        private MPGSManualAuthReq MPGSManualAuthorize(ExecuteTransactionReq request, string totalAmount)
        {
            MPGSManualAuthReq mpgsAuthReq = new MPGSManualAuthReq()
            {
                apiOperation = MPGSConstants.OperationAUTHORIZE,
                order = new mAuthOrder()
                {
                    amount = totalAmount
                },
                sourceOfFunds = new mAuthSourceOfFunds()
                {
                    provided = new mAuthProvided()
                    {
                        card = new mAuthCard()
                        {
                            expiry = new mAuthExpiry()
                            {
                                month = request.DateExpiration.Substring(2, 2),
                                year = request.DateExpiration.Substring(0, 2),
                            },
                            number = request.PAN,
                            securityCode = request.cvv2
                        }
                    },
                    type = "CARD"
                },
                transaction = new mAuthTransaction
                {
                    source = IsWebRequest ? MPGSConstants.TransactionSourceInternet : MPGSConstants.TransactionSource
                }
            };

            if (AdditionalData != null && AdditionalData is MPGSConfigurations && ((MPGSConfigurations)AdditionalData).IsSubMerchant.GetValueOrDefault())
            {
                mpgsAuthReq.order.subMerchant = new MPGSOrderSubMerchant
                {
                    bankIndustryCode = MerchantChannel?.CategoryCodeId.ToString(),
                    identifier = MerchantChannel?.MerchantAcqIdForSupportServices.ToString(),
                    phone = TransactionMerchant?.ContactPersonPhone,
                    registeredName = MerchantChannel?.MerchantName,
                    tradingName = MerchantChannel?.MerchantName,
                    address = new MPGSOrderSubMerchantAddress
                    {
                        city = CacheManager.Instance.StateList.FirstOrDefault(x => x.Id == MerchantChannel.StateId)?.Name,
                        company = MerchantChannel?.MerchantName,
                        country = CacheManager.Instance.CountryList.FirstOrDefault(x => x.Id == MerchantChannel.CountryId)?.Iso,
                        street = MerchantChannel?.Address1,
                    }
                };
            }

            short _CurrencyCodeTrxn = Convert.ToInt16(request.CurrencyCodeTrxn);
            Currency currency = CacheManager.Instance.CurrencyList.FirstOrDefault(s => s.Id == _CurrencyCodeTrxn);
            
            if (currency != null)
                mpgsAuthReq.order.currency = currency.Describtion;

            // PIN rule: with neither PIN block nor key serial number, the request goes out without
            // a PIN. With both, they are attached as the PIN payload. With only one of them, a
            // plain Exception is thrown.
            if (string.IsNullOrWhiteSpace(request.PinBlock) && string.IsNullOrWhiteSpace(request.KeySerialNumber))
                return mpgsAuthReq;

            if (!string.IsNullOrWhiteSpace(request.PinBlock) && !string.IsNullOrWhiteSpace(request.KeySerialNumber))
            {
                mpgsAuthReq.sourceOfFunds.provided.card.pin = new SourceOfFundsProvidedCardPin
                {
                    encryptionState = "VALID",
                    keySerialNumber = request.KeySerialNumber,
                    payload = request.PinBlock,
                };
            }
            else
            {
                throw new Exception("An error occurred while validation PIN Block");
            }

                return mpgsAuthReq;
        }

        /// <summary>
        /// The capture carries only amount and currency inside its transaction element.
        /// </summary>
        private MPGSCaptureReq MPGSManualCapture(ExecuteTransactionReq request, string totalAmount)
        {
            MPGSCaptureReq mpgsAuthReq = new MPGSCaptureReq()
            {
                apiOperation = MPGSConstants.OperationCAPTURE,
                transaction = new transaction()
                {
                    amount = totalAmount
                }
            };

            short _CurrencyCodeTrxn = Convert.ToInt16(request.CurrencyCodeTrxn);
            Currency currency = CacheManager.Instance.CurrencyList.FirstOrDefault(s => s.Id == _CurrencyCodeTrxn);
            if (currency != null)
                mpgsAuthReq.transaction.currency = currency.Describtion;

            return mpgsAuthReq;
        }

        /// <summary>
        /// Builds a chip authorize. It reads inputCapability and cardholderActivated, set earlier
        /// by ConvertToExternalRequest. It also looks up the terminal's inventory record by node id
        /// for the serial number, and adds EMV tags parsed from ICCardSystemRelatedData.
        /// </summary>
        public MPGSEmvAuthReq MPGSEmvAuthReq(ExecuteTransactionReq request, string totalAmount)
        {
            short _CurrencyCodeTrxn = Convert.ToInt16(request.CurrencyCodeTrxn);
            var currency = CacheManager.Instance.CurrencyList.FirstOrDefault(s => s.Id == _CurrencyCodeTrxn);

            // TransactionTerminal must be non-null for NodeId. A missing inventory record only
            // leaves serialNumber null.
            var terminal = InventoryTerminalDBHelper.GetInventoryTerminalByNodeId(TransactionTerminal.NodeId);

            // An uncached currency falls back to the MPGS default. panEntryMode needs the raw
            // three-character entry mode, so "051" works and "51" throws. Serial numbers longer
            // than 16 characters keep only their first 16. The card number is taken from track 2
            // before '='.
            MPGSEmvAuthReq mpgsAuthReq = new MPGSEmvAuthReq()
            {
                apiOperation = MPGSConstants.OperationAUTHORIZE,
                transaction = new Transaction()
                {
                    source = MPGSConstants.TransactionSource
                },
                order = new Order()
                {
                    currency = currency != null ? currency.Describtion : MPGSConstants.Currency,
                    amount = totalAmount
                },
                posTerminal = new PosTerminal()
                {
                    inputCapability = inputCapability,
                    panEntryMode = getPanEntryFormPosEntry(request.POSEntryMode),
                    location = MPGSConstants.posTerminalLocationON,
                    lane = MPGSConstants.posTerminalLane,
                    attended = MPGSConstants.posTerminalAttened,
                    serialNumber = terminal != null ? (terminal.SerialNumber.Length > 16 ? terminal.SerialNumber.Substring(0, 16) : terminal.SerialNumber) : null,
                    onlineReasonCode = MPGSConstants.onlineReasonCode,
                    cardPresenceCapability = MPGSConstants.cardPresenceCapability,
                    cardholderActivated = cardholderActivated,

                },
                sourceOfFunds = new SourceOfFunds()
                {
                    type = MPGSConstants.SourceOfFundType,
                    provided = new Provided()
                    {
                        card = new CardEmv()
                        {
                            number = request.Track2Data.Split('=')[0].TrimStart(';'),
                            expiry = new Expiry()
                            {
                                month = request.DateExpiration.Substring(2, 2),
                                year = request.DateExpiration.Substring(0, 2),
                            },
                            sequenceNumber = request.CardSequenceNr,
                            track2 = request.Track2Data
                        }
                    }
                }
            };

            if (AdditionalData != null && AdditionalData is MPGSConfigurations && ((MPGSConfigurations)AdditionalData).IsSubMerchant.GetValueOrDefault())
            {
                mpgsAuthReq.order.subMerchant = new MPGSOrderSubMerchant
                {
                    bankIndustryCode = MerchantChannel?.CategoryCodeId.ToString(),
                    identifier = MerchantChannel?.MerchantAcqIdForSupportServices.ToString(),
                    phone = TransactionMerchant?.ContactPersonPhone,
                    registeredName = MerchantChannel?.MerchantName,
                    tradingName = MerchantChannel?.MerchantName,
                    address = new MPGSOrderSubMerchantAddress
                    {
                        city = CacheManager.Instance.StateList.FirstOrDefault(x => x.Id == MerchantChannel.StateId)?.Name,
                        company = MerchantChannel?.MerchantName,
                        country = CacheManager.Instance.CountryList.FirstOrDefault(x => x.Id == MerchantChannel.CountryId)?.Iso,
                        street = MerchantChannel?.Address1,
                    }
                };
            }

            // EMV tags are parsed again from the ICC data that CheckEntryMode already read. Tag
            // 5F34 from this parse overrides the sequence number set in the initializer.
            mpgsAuthReq.sourceOfFunds.provided.card.emvRequest = ParseEmv(request.ICCardSystemRelatedData);
            if (mpgsAuthReq.sourceOfFunds.provided.card.emvRequest.Emv5F34 != null)
            {
                // Example: a 5F34 value of "1" is sent as "001". Without the tag,
                // request.CardSequenceNr is padded instead; CheckEntryMode has already filled it
                // for chip entry.
                mpgsAuthReq.sourceOfFunds.provided.card.sequenceNumber = mpgsAuthReq.sourceOfFunds.provided.card.emvRequest.Emv5F34.PadLeft(3, '0');
            }
            else
            {
                mpgsAuthReq.sourceOfFunds.provided.card.sequenceNumber = request.CardSequenceNr.PadLeft(3, '0');
            }

            // Same PIN rule as the manual authorize: both blank means no PIN, both present
            // attaches it, and one alone throws.
            if (string.IsNullOrWhiteSpace(request.PinBlock) && string.IsNullOrWhiteSpace(request.KeySerialNumber))
                return mpgsAuthReq;

            if (!string.IsNullOrWhiteSpace(request.PinBlock) && !string.IsNullOrWhiteSpace(request.KeySerialNumber))
            {
                mpgsAuthReq.sourceOfFunds.provided.card.pin = new SourceOfFundsProvidedCardPin
                {
                    encryptionState = "VALID",
                    keySerialNumber = request.KeySerialNumber,
                    payload = request.PinBlock,
                };
            }
            else
            {
                throw new Exception("An error occurred while validation PIN Block");
            }

            return mpgsAuthReq;
        }

        /// <summary>
        /// Swipe or fallback authorize built from track 2, using the instance inputCapability and
        /// cardholderActivated and a fixed off-premises location.
        /// </summary>
        public MPGSMagneticAuthReq MPGSMagneticAuthReq(ExecuteTransactionReq request, string totalAmount)
        {
            // The currency must be in the cache. currency.Describtion is read without a fallback,
            // so an unknown code throws NullReferenceException.
            short _CurrencyCodeTrxn = Convert.ToInt16(request.CurrencyCodeTrxn);
            var currency = CacheManager.Instance.CurrencyList.FirstOrDefault(s => s.Id == _CurrencyCodeTrxn);


            MPGSMagneticAuthReq mpgsAuthReq = new MPGSMagneticAuthReq()
            {
                apiOperation = MPGSConstants.OperationAUTHORIZE,
                transaction = new Transaction()
                {
                    source = MPGSConstants.TransactionSource
                },
                order = new Order()
                {
                    currency = currency.Describtion,
                    amount = totalAmount
                },
                sourceOfFunds = new SourceOfFundsMagneticReq()
                {
                    provided = new ProvidedMagneticReq()
                    {
                        card = new CardMagneticAuthReq()
                {
                            expiry = new MPGReqExpiry()
                            {
                                month = request.DateExpiration.Substring(2, 2),
                                year = request.DateExpiration.Substring(0, 2),
                            },
                            number = request.Track2Data.Split('=')[0].TrimStart(';'),
                            track2 = request.Track2Data
                        }
                    },
                    type = MPGSConstants.SourceOfFundType
                },
                posTerminal = new PosTerminalMagneticReq()
                {
                    lane = MPGSConstants.posTerminalLane,
                    panEntryMode = getPanEntryFormPosEntry(request.POSEntryMode),
                    attended = MPGSConstants.posTerminalAttened,
                    cardholderActivated = cardholderActivated,
                    inputCapability = inputCapability,
                    location = "MERCHANT_TERMINAL_OFF_PREMISES",
                    onlineReasonCode = MPGSConstants.onlineReasonCode,
                }
            };

            if (AdditionalData != null && AdditionalData is MPGSConfigurations && ((MPGSConfigurations)AdditionalData).IsSubMerchant.GetValueOrDefault())
            {
                mpgsAuthReq.order.subMerchant = new MPGSOrderSubMerchant
                {
                    bankIndustryCode = MerchantChannel?.CategoryCodeId.ToString(),
                    identifier = MerchantChannel?.MerchantAcqIdForSupportServices.ToString(),
                    phone = TransactionMerchant?.ContactPersonPhone,
                    registeredName = MerchantChannel?.MerchantName,
                    tradingName = MerchantChannel?.MerchantName,
                    address = new MPGSOrderSubMerchantAddress
                    {
                        city = CacheManager.Instance.StateList.FirstOrDefault(x => x.Id == MerchantChannel.StateId)?.Name,
                        company = MerchantChannel?.MerchantName,
                        country = CacheManager.Instance.CountryList.FirstOrDefault(x => x.Id == MerchantChannel.CountryId)?.Iso,
                        street = MerchantChannel?.Address1,
                    }
                };
            }

            // Same PIN rule as the other authorize builders.
            if (string.IsNullOrWhiteSpace(request.PinBlock) && string.IsNullOrWhiteSpace(request.KeySerialNumber))
                return mpgsAuthReq;

            if (!string.IsNullOrWhiteSpace(request.PinBlock) && !string.IsNullOrWhiteSpace(request.KeySerialNumber))
            {
                mpgsAuthReq.sourceOfFunds.provided.card.pin = new SourceOfFundsProvidedCardPin
                {
                    encryptionState = "VALID",
                    keySerialNumber = request.KeySerialNumber,
                    payload = request.PinBlock,
                };
            }
            else
            {
                throw new Exception("An error occurred while validation PIN Block");
            }

            return mpgsAuthReq;

        }

        /// <summary>
        /// Maps an MPGS response onto the internal response. It counts as approved when response is
        /// present, result is absent or SUCCESS, and gatewayCode is absent or APPROVED, compared
        /// case-insensitively. Message is then refined from the cached response-code table and
        /// finally from any gateway error, so the error text wins. Exceptions are logged and
        /// swallowed, leaving internalResponse partly filled.
        /// </summary>
        public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
        {
            try
            {
                // This is a direct cast: a response of another type throws InvalidCastException,
                // which is caught below. A null response stays null and takes the outer else
                // branch.
                var mpgsResponse = (MPGSRes)externalResponse;

                if (mpgsResponse != null)
                {
                    if (mpgsResponse?.response != null && (mpgsResponse.result == null || mpgsResponse.result.ToUpper() == "SUCCESS")
                            && (mpgsResponse.response.gatewayCode == null || ((mpgsResponse.response.gatewayCode != null) && (mpgsResponse.response.gatewayCode.ToUpper() == "APPROVED"))))
                    {
                        // On approval, the message priority is: the acquirer message alone for the
                        // success code, then "Response code X - message" for another acquirer
                        // code, then the gateway code, then the result text.
                        if (mpgsResponse.response.acquirerCode == MPGSConstants.SuccessActionCode)
                        {
                            internalResponse.Message = mpgsResponse.response.acquirerMessage;
                        }
                        else if (mpgsResponse?.response != null && !string.IsNullOrWhiteSpace(mpgsResponse.response.acquirerCode))
                        {
                            internalResponse.Message = "Response code " + mpgsResponse.response.acquirerCode + " - " + mpgsResponse.response.acquirerMessage;
                        }
                        else
                        {
                            internalResponse.Message = (mpgsResponse?.response != null && !string.IsNullOrWhiteSpace(mpgsResponse.response.gatewayCode))
                            ? mpgsResponse.response.gatewayCode : mpgsResponse.result;
                        }

                        internalResponse.ApprovalCode = mpgsResponse?.response?.acquirerCode;
                        internalResponse.ActionCode = mpgsResponse?.authorizationResponse?.responseCode;
                    }
                    else
                    {
                        // When response is present, its gateway code becomes the message; when it
                        // is absent, the null-conditional chain yields null.
                        internalResponse.Message = (mpgsResponse?.response != null ? mpgsResponse.response.gatewayCode : mpgsResponse?.response?.acquirerMessage);

                        // "6" marks a failed gateway result. The numeric-code step below turns the
                        // message of such a result into "Error".
                        internalResponse.ApprovalCode = "6";
                        internalResponse.ActionCode = "6";
                    }

                    internalResponse.TxnResponseCode = mpgsResponse?.authorizationResponse?.responseCode;
                    internalResponse.SystemTraceNr = mpgsResponse?.authorizationResponse?.stan;
                    internalResponse.TransactionNo = mpgsResponse?.transaction?.id;
                    // AcsUrl and PaReq come from the customized authentication redirect, and each
                    // is null when any part of that path is missing. MD and ThreeDSecureId both
                    // take _3DSecureId.
                    internalResponse.AcsUrl = mpgsResponse?._3DSecure?.authenticationRedirect?.customized?.acsUrl != null ? mpgsResponse._3DSecure.authenticationRedirect.customized.acsUrl : null;
                    internalResponse.PaReq = mpgsResponse?._3DSecure?.authenticationRedirect?.customized?.paReq != null ? mpgsResponse._3DSecure.authenticationRedirect.customized.paReq : null;
                    internalResponse.ResponseProceed = mpgsResponse?.response?.gatewayRecommendation;
                    internalResponse.MD = mpgsResponse._3DSecureId;
                    internalResponse.ThreeDSecureId = mpgsResponse._3DSecureId;
                    internalResponse.AcsEci = mpgsResponse?._3DSecure?.acsEci;
                    internalResponse.AuthenticationToken = mpgsResponse?._3DSecure?.authenticationToken;
                    internalResponse.PaResStatus = mpgsResponse?._3DSecure?.paResStatus;
                    internalResponse.VeResEnrolled = mpgsResponse?._3DSecure?.veResEnrolled;
                    internalResponse.Xid = mpgsResponse?._3DSecure?.xid;
                    // ApprovalCode is reassigned here from transaction.authorizationCode,
                    // replacing the earlier acquirer code or "6". TransactionNo is likewise
                    // replaced by transaction.receipt a few lines below, so those later values are
                    // what callers see.
                    internalResponse.ApprovalCode = mpgsResponse?.transaction?.authorizationCode;
                    // The retrieval reference prefers authorizationResponse.transactionIdentifier
                    // and falls back to the receipt; it is null when both are empty.
                    internalResponse.RetrievalRefNr = !string.IsNullOrEmpty(mpgsResponse?.authorizationResponse?.transactionIdentifier) ? mpgsResponse.authorizationResponse.transactionIdentifier :
                        (!string.IsNullOrEmpty(mpgsResponse?.transaction?.receipt) ? mpgsResponse.transaction.receipt : null);
                    internalResponse.TransactionNo = mpgsResponse?.transaction?.receipt;
                    internalResponse.SystemTraceNr = mpgsResponse?.authorizationResponse?.stan;

                    internalResponse.orderResult = mpgsResponse.result;
                    internalResponse.orderStatus = mpgsResponse?.order != null ? mpgsResponse.order.status : string.Empty;

                    internalResponse.MPGSOrderId = mpgsResponse.OrderId;
                    internalResponse.MPGSTransactionId = mpgsResponse.TransactionId;

                    // Returned EMV data is converted back into the ICC field through
                    // GetEMVFromEMVRequest, only when it is present.
                    if (mpgsResponse != null && mpgsResponse.sourceOfFunds?.provided?.card?.emvResponse != null)
                    {
                        internalResponse.ICCardSystemRelatedData = GetEMVFromEMVRequest(mpgsResponse.sourceOfFunds.provided.card.emvResponse);
                    }
                }
                else
                {
                    // This branch runs only when mpgsResponse is null, so Message becomes an empty
                    // string.
                    internalResponse.Message = mpgsResponse?.error != null ? mpgsResponse.error.cause : string.Empty;
                }

                int temp;
                // A numeric acquirer code rewrites Message. A failed result ("6") becomes "Error".
                // Otherwise the code is looked up in the cached response list: code 0 gives the
                // description alone, and acquirer code "05" gives "Response code 05 -
                // <description>". An unmatched code keeps the existing message.
                if (mpgsResponse != null && mpgsResponse.response != null && !string.IsNullOrWhiteSpace(mpgsResponse.response.acquirerCode)
                    && int.TryParse(mpgsResponse.response.acquirerCode, out temp))
                {
                    if (internalResponse.ActionCode == "6")
                        internalResponse.Message = "Error";
                    else
                    {
                        var responseCode = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => t.Code == temp);
                        internalResponse.Message = responseCode == null ? internalResponse.Message : temp == 0 ? responseCode.Description :
                            "Response code " + mpgsResponse.response.acquirerCode + " - " + responseCode.Description;
                    }
                }

                // A message equal to "error" in any letter case sets the middleware action code to
                // InternalError and copies the message.
                if (internalResponse != null && internalResponse.Message != null && internalResponse.Message.ToLower().Equals(@"error"))
                {
                    internalResponse.MWActionCode = Convert.ToString((int)ActionCodes.InternalError);
                    internalResponse.MWMessage = internalResponse.Message;
                }

                // A gateway error object overwrites both messages with "cause - explanation" and
                // forces InternalError. It runs last, so it overrides every earlier message
                // choice.
                if (mpgsResponse != null && mpgsResponse.error != null)
                {
                    internalResponse.MWActionCode = Convert.ToString((int)ActionCodes.InternalError);
                    internalResponse.MWMessage = string.Format("{0} - {1}", mpgsResponse.error.cause, mpgsResponse.error.explanation);
                    internalResponse.Message = string.Format("{0} - {1}", mpgsResponse.error.cause, mpgsResponse.error.explanation);
                }


            }
            catch (Exception e)
            {
                // There is no rethrow: the caller receives whatever fields were set before the
                // failure.
                LogException(e);
            }
        }

        /// <summary>
        /// Converts a hex string, optionally dash-separated, to bytes: "0A-FF" becomes "0AFF" and
        /// then {0x0A, 0xFF}. An odd length drops the last digit because of integer division.
        /// Non-hex characters throw FormatException.
        /// </summary>
        public static byte[] ConvertFromStringToHex(string inputHex)
        {
            inputHex = inputHex.Replace("-", "");
            byte[] resultantArray = new byte[inputHex.Length / 2];
            for (int i = 0; i < resultantArray.Length; i++)
            {
                resultantArray[i] = Convert.ToByte(inputHex.Substring(i * 2, 2), 16);
            }
            return resultantArray;
        }

        /// <summary>
        /// Builds SMS settings for a transaction. The model is filled only when the response action
        /// code equals the success code and operation equals the capture constant; otherwise a
        /// default SMSModel is returned. Exceptions are logged, and the model built so far is
        /// returned.
        /// </summary>
        public override SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
        {
            SMSModel smsDetails = new SMSModel();
            try
            {
                string operation = string.Empty;
                string pan = string.Empty;

                ExecuteTransactionRes tmpResponse = inResponse;
                ExecuteTransactionReq tmpRequest = inRequest;
                if (tmpResponse.ActionCode == MPGSConstants.SuccessActionCode && operation == MPGSConstants.OperationCAPTURE)
                {
                    // isSale selects between the sale and void configuration key and template,
                    // both read per bank id. An unparsable send flag leaves IsSendSMS false.
                    bool isSale = operation == MPGSConstants.OperationCAPTURE ? true : false;
                    string configSale = isSale ? ConfParameterConstants.SendSMSWithTransactionSale : ConfParameterConstants.SendSMSWithTransactionVoid;
                    string templateConfig = isSale ? SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.TransactionSMSTemplate, bankId)
                        : SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.TransactionSMSTemplateVoid, bankId);
                    bool sendSMS = false;

                    bool.TryParse(SysConfigurationManager.GetConfParameterValue(configSale, bankId), out sendSMS);
                    smsDetails.IsSendSMS = sendSMS;
                    smsDetails.TransactionSMSTemplate = templateConfig;

                    smsDetails.toMobileNumber = tmpRequest.MobileNo;
                    smsDetails.PAN = pan;
                    smsDetails.Amount = tmpRequest.AmountTrxn;

                    // Merchant name and id are copied only when the transaction merchant is known.
                    Merchant merchant = TransactionMerchant;

                    if (merchant != null)
                    {
                        smsDetails.MerchantName = merchant.MerchantName;
                        smsDetails.MerchantID = merchant.MerchantId.ToString();
                    }
                    smsDetails.ReferenceNumber = tmpResponse.TransactionNo;
                    smsDetails.CommunicationLogId = CommunicationLogId;
                }
            }
            catch (Exception e)
            {
                LogException(e);
            }
            return smsDetails;
        }

        /// <summary>
        /// Copies selected EMV tags from ICC data into an EmvRequest. Tags not listed are ignored,
        /// and a repeated tag keeps its last value. Null input throws SOLRANEXSystemException
        /// before anything is parsed.
        /// </summary>
        public EmvRequest ParseEmv(string ICCardSystemRelatedData)
        {
            EmvRequest emvReq = new EmvRequest();
            EMVInfoWrapper wrapper = new EMVInfoPlainWrapper();
            if (ICCardSystemRelatedData == null)
                throw new SOLRANEXSystemException("ICCardSystemRelatedData Is empty");

            wrapper.LoadData(ICCardSystemRelatedData);

            var tlvList = wrapper.ExtractedTLVList;
            foreach (var item in tlvList)
            {
                string tagStr = item.TagStr;
                switch (tagStr)
                {

                    case "82":
                        emvReq.Emv82 = item.Value;
                        break;
                    case "84":
                        emvReq.EMV84 = item.Value;
                        break;
                    case "5F34":
                        emvReq.Emv5F34 = item.Value;
                        break;
                    case "95":
                        emvReq.Emv95 = item.Value;
                        break;
                    case "9A":
                        emvReq.Emv9A = item.Value;
                        break;
                    case "9C":
                        emvReq.Emv9C = item.Value;
                        break;
                    case "5F2A":
                        // A four-character value loses its first character, so "0123" becomes
                        // "123"; other lengths pass unchanged.
                        emvReq.Emv5F2A = item.Value.Length == 4 ? item.Value.Substring(1, 3) : item.Value;
                        break;
                    case "9F02":
                        emvReq.Emv9F02 = item.Value;
                        break;
                    case "9F10":
                        emvReq.Emv9F10 = item.Value;
                        break;
                    case "9F1A":
                        // Applies the same three-character trimming as tag 5F2A.
                        emvReq.Emv9F1A = item.Value.Length == 4 ? item.Value.Substring(1, 3) : item.Value;
                        break;
                    case "9F26":
                        emvReq.Emv9F26 = item.Value;
                        break;
                    case "9F27":
                        emvReq.Emv9F27 = item.Value;
                        break;
                    case "9F33":
                        emvReq.Emv9F33 = item.Value;
                        break;
                    case "9F34":
                        emvReq.Emv9F34 = item.Value;
                        break;
                    case "9F36":
                        emvReq.Emv9F36 = item.Value;
                        break;
                    case "9F37":
                        emvReq.Emv9F37 = item.Value;
                        break;
                }
            }
            return emvReq;
        }

        /// <summary>
        /// Maps a full three-character POS entry mode to the MPGS PAN entry value. 801 and 802 both
        /// give chip fallback, and 051 and 052 give chip. No padding is applied, so "51", any
        /// unlisted code, and null all throw SOLRANEXSystemException.
        /// </summary>
        public string getPanEntryFormPosEntry(string POSEntry)
        {
            if (POSEntry != null)
            {
                switch (POSEntry)
                {
                    case "011":
                        return MPGSConstants.PanEnteryKEYED;

                    case "021":
                        return MPGSConstants.PanEnterySWIPE;

                    case "801":
                        return MPGSConstants.PanEnteryCHIPFALLBACK;

                    case "802":
                        return MPGSConstants.PanEnteryCHIPFALLBACK;

                    case "051":
                        return MPGSConstants.PanEnteryCHIP;

                    case "052":
                        return MPGSConstants.PanEnteryCHIP;

                    default:
                        throw new SOLRANEXSystemException("POS Entery Mode is not found");
                }
            }
            throw new SOLRANEXSystemException("POS Entery Mode is not found");
        }

        /// <summary>
        /// UPG requests are not handled by this adapter.
        /// </summary>
        public override ExternalUPGRequestBase ConvertToExternalRequest(Common.Message.IntegrationMessages.UPG.UPGReq internalRequest, MessageFormat format)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// UPG responses are not handled either, and any call throws.
        /// </summary>
        public override void ConvertFromExternalResponse(ExecuteUPGTransactionRes externalResponse, Common.Message.IntegrationMessages.UPG.UPGRes internalResponse)
        {
            throw new NotSupportedException();
        }
    }
}
