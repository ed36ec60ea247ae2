/*
 * Translates between the internal transaction request and response objects and ISO 8583 messages
 * for the NPS host. ConvertToExternalRequest chooses a builder by message type: 100 or 200 for a
 * card sale or refund, 800 for a network request, 810 for a network reply. It then cleans up the
 * fields, puts the message length in hex at the front of the header, and returns both the ISO text
 * and its bytes. The sale/refund builder reads per-bank configuration parameters and the
 * communicator's cutover date, and it writes several normalised values back into the request
 * object. ConvertFromExternalResponse copies the host's reply fields into the internal response
 * and looks up a text for the action code.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using Common.Message.IntegrationMessages;
using SOLRANEX.ISOEngine;
using ISOFields = SOLRANEX.ISOEngine.ISOFields;
using Common.Constants;
using SOLRANEX.HostsCommunicatorEngine;
using Common.Message.CubeMessages;
using Common.DbPropertyLayer;
using Framework.Manager;
using Common.Logging;
using Common.Utilities;
using SOLRANEX.Security.Models;
using Common.Utilities.InputValidation;
using Common.Exceptions;
using SOLRANEX.TLVParser;

namespace SOLRANEX.Adapters
{
    /// <summary>
    /// Overrides the base adapter's conversion hooks for the NPS host; per-request values live in
    /// the ExecuteTransactionReq, which the builders below modify as they go.
    /// </summary>
    public class NPSMessagesAdapter : ISOMessagesAdapter
    {
        #region ConvertingInternalToExternalRequest
        /// <summary>
        /// Whitelist of EMV tag numbers compared against TLVObject.TagInt in the chip branch; a tag
        /// not listed here never reaches ICCSystemRelatedData, and the output keeps the card data's
        /// tag order, not this array's.
        /// </summary>
        int[] ALlowedEMVTags = new int[] { 0x9F26, 0x9F27, 0x9F37, 0x9F36, 0x9C, 0x95, 0x9A, 0x9F02, 0x5F2A, 0x82, 0x9F1A, 0x9F10, 0x9F34, 0x9F33, 0x9F35, 0x9F1E, 0x4F, 0x9F41, 0x9F53, 0x84, 0x9F09, 0x9F03 };

        /// <summary>
        /// Entry point for outgoing messages; the builder's result is cleaned, given its length
        /// header, then serialised twice, once as text (ISO) and once as bytes (MessageBuffer).
        /// </summary>
        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq internalRequest, MessageFormat format)
        {
            IsoMessage isoMessage = new IsoMessage();

            // MessageTypeID is read as a decimal number here, so a non-numeric value throws
            // FormatException; a type other than 100, 200, 800 or 810 matches no branch and
            // continues with the empty IsoMessage created above.
            if (int.Parse(internalRequest.MessageTypeID) == MessageTypeConstants.MT100 || int.Parse(internalRequest.MessageTypeID) == MessageTypeConstants.MT200)
            {
                isoMessage = SaleOrRefundMeeza(internalRequest, format);
            }
            else if (int.Parse(internalRequest.MessageTypeID) == 800)
            {
                isoMessage = NetworkMessageISO(internalRequest, format);
            }
            else if (int.Parse(internalRequest.MessageTypeID) == 810)
            {
                isoMessage = NetworkMessageISOResponse(internalRequest, format);
            }
            // Cleanup must run before calucalateLength, because the length is measured from
            // ToString() of the message as it stands at that call.
            isoMessage.CleanUpFields();
            isoMessage = calucalateLength(isoMessage);
            IsoMessageReq req = new IsoMessageReq();
            req.ISO = isoMessage.ToString();
            req.MessageBuffer = isoMessage.GetBytes();
            return req;

        }

        /// <summary>
        /// Measures the message text length and writes it as at least four uppercase hex digits at
        /// the start of the header, e.g. 300 characters gives "12C", padded to "012C". A length
        /// above 65535 gives five hex digits; that odd count makes HexStringToString throw
        /// ArgumentException.
        /// </summary>
        private IsoMessage calucalateLength(IsoMessage message)
        {
            string header = message.ToString().Length.ToString("X").PadLeft(4, '0');
            // "\\" is one backslash in C#, so the header becomes the hex length, a backslash, then
            // the header the message already had.
            message.IsoHeader = HexStringToString(header) + "\\" + message.IsoHeader;
            return message;
        }

        /// <summary>
        /// Checks a hex string and copies it two characters at a time
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        private string HexStringToString(string hexString)
        {
            // Null or odd-length input throws ArgumentException; the characters are not checked as
            // hex, and the loop appends every pair in order, so "012C" comes back as "012C".
            if (hexString == null || (hexString.Length & 1) == 1)
            {
                throw new ArgumentException();
            }
            var sb = new StringBuilder();
            for (var i = 0; i < hexString.Length; i += 2)
            {
                var hexChar = hexString.Substring(i, 2);
                sb.Append(hexChar);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds the 800 network request; it sets the transmission time, trace number, a fixed
        /// private data value and field 70 from the request's FunctionCode.
        /// </summary>
        private IsoMessage NetworkMessageISO(ExecuteTransactionReq transaction, MessageFormat format)
        {
            // The current local time is written back into the request as MMddHHmmss, so the caller
            // sees the same value that is sent in TransmissionDateAndTime.
            transaction.DateTimeLocalTrxn = DateTime.Now.ToString("MMddHHmmss");
            // Here the same MessageTypeID digits are read as hex, so "800" becomes 0x800, while
            // the dispatcher compared them as decimal 800.
            IsoMessage isoMessage = MessageFactory.Instance.NewMessage(MessageFormat.ASCII, Convert.ToInt32(transaction.MessageTypeID, 16));
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.TransmissionDateAndTime, transaction.DateTimeLocalTrxn);
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.SystemsTraceAuditNr, transaction.SystemTraceNr);
            // The private data value is a fixed literal that goes out unchanged on every 800
            // message.
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.PrivateAdditionalData, "6011002111S008182");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, 70, transaction.FunctionCode);

            return isoMessage;
        }

        /// <summary>
        /// Same layout as the 800 builder, plus ResponseCode "00" and a different fixed private
        /// data literal; it is used when this side answers with an 810.
        /// </summary>
        private IsoMessage NetworkMessageISOResponse(ExecuteTransactionReq transaction, MessageFormat format)
        {
            transaction.DateTimeLocalTrxn = DateTime.Now.ToString("MMddHHmmss");
            IsoMessage isoMessage = MessageFactory.Instance.NewMessage(MessageFormat.ASCII, Convert.ToInt32(transaction.MessageTypeID, 16));
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.TransmissionDateAndTime, transaction.DateTimeLocalTrxn);
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.SystemsTraceAuditNr, transaction.SystemTraceNr);
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.ResponseCode, "00");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.PrivateAdditionalData, "0111002111S10818");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, 70, transaction.FunctionCode);

            return isoMessage;
        }

        #region NPS 100, 200 Websites
        /// <summary>
        /// Builds a 100 (sale) or 200 (refund) message; fields marked !isSaleMeza are added only
        /// for 200, and web requests take a fixed entry mode and a token block instead of the
        /// card-present branches.
        /// </summary>
        private IsoMessage SaleOrRefundMeeza(ExecuteTransactionReq transaction, MessageFormat format)
        {
            bool isSaleMeza = int.Parse(transaction.MessageTypeID) == MessageTypeConstants.MT100;

            DateTime trxDateTime = DateTime.Now;
            string timeTrxn = trxDateTime.ToString("HHmmss");
            string dateMmdd = trxDateTime.ToString("MMdd");
            // On the communicator's cutover day the capture date moves to tomorrow's MMdd, e.g.
            // cutover today on the 14th gives capture date the 15th while DateEffective stays the
            // 14th.
            string dateEffectiveMmdd = (
                                        NPSCommunicator.Instance.CutoverDate == DateTime.Today
                                       ? trxDateTime.AddDays(1).ToString("MMdd")
                                       : dateMmdd);

            // The trace number is forced to six characters and written back to the request: "123"
            // becomes "000123", "12345678" becomes "123456"; a blank value is left as is.
            if (!string.IsNullOrWhiteSpace(transaction.SystemTraceNr) && transaction.SystemTraceNr.Length != 6)
            {
                transaction.SystemTraceNr = (transaction.SystemTraceNr.Length < 6 ? transaction.SystemTraceNr.PadLeft(6, '0') : transaction.SystemTraceNr.Substring(0, 6));
            }

            IsoMessage isoMessage = MessageFactory.Instance.NewMessage(MessageFormat.ASCII, Convert.ToInt32(transaction.MessageTypeID, 16));

            if (transaction.IsWebRequest)
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.PrimaryAccountNr, transaction.PAN);

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.ProcessingCode, transaction.ProcessingCode);

            // Amounts are left-padded with zeros to 12 digits, e.g. "938" becomes "000000000938";
            // a longer value is not truncated by PadLeft.
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.AmountTrxn, transaction.AmountTrxn.PadLeft(12, '0'));

            // Refunds repeat the transaction amount as the reconciliation and cardholder billing
            // amounts.
            if (!isSaleMeza)
            {
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.AmountReconciliation, transaction.AmountTrxn.PadLeft(12, '0'));
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.AmountCardholderBilling, transaction.AmountTrxn.PadLeft(12, '0'));
            }

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.TransmissionDateAndTime, trxDateTime.ToString("MMddHHmmss"));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.SystemsTraceAuditNr, transaction.SystemTraceNr);

            // Despite the field name, only the time HHmmss is sent here; the date parts go in
            // DateEffective and DateCapture.
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.DateAndTimeLocalTrxn, timeTrxn);

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.DateEffective, dateMmdd);

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.DateExpiration, transaction.DateExpiration);

            if (!isSaleMeza)
            {
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.DateSettlement, dateMmdd);
            }

            // Capture date uses the cutover-adjusted value, while DateEffective and DateSettlement
            // always use today.
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.DateCapture, dateEffectiveMmdd);

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.MerchantCategoryCode, transaction.MerchantType.PadLeft(4,'0'));


            if (transaction.IsWebRequest)
            {
                // Web requests always use entry mode "810", and the value is also stored back into
                // the request.
                transaction.POSEntryMode = "810";
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.POSEntryMode, transaction.POSEntryMode.PadLeft(3,'0'));

                string tokenFieldValue = GetTokens(transaction);

                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.AdditionalDataNationalUse, tokenFieldValue);
            }
            else
            {
                // A null POSEntryMode throws here. Only the first two digits after padding choose
                // the branch, e.g. "51" pads to "051" and takes the "05" chip branch; prefixes
                // other than 05, 01, 02 and 80 add no card data.
                string posEntryMode = transaction.POSEntryMode.PadLeft(3, '0');
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.POSEntryMode, posEntryMode);

                switch (posEntryMode.Substring(0, 2))
                {
                    case "05":
                        {
                            if (!string.IsNullOrWhiteSpace(transaction.Track2Data))
                            {
                                // The PAN is the part of track 2 before '=', with a leading ';'
                                // removed, e.g. ";4000123412341234=2512" gives "4000123412341234".
                                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.PrimaryAccountNr, transaction.Track2Data.Split('=')[0].TrimStart(';'));
                            }
                            else if (!string.IsNullOrWhiteSpace(transaction.PAN))
                            {
                                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.PrimaryAccountNr, transaction.PAN);
                            }

                            // The wrapper is created even without chip data so CardSeqNum can be
                            // read below; LoadData runs only when ICC data is present.
                            EMVInfoWrapper emvInfo = new EMVInfoPlainWrapper();
                            if (!string.IsNullOrWhiteSpace(transaction.ICCardSystemRelatedData))
                            {
                                emvInfo.LoadData(transaction.ICCardSystemRelatedData);
                            }

                            if (!string.IsNullOrWhiteSpace(transaction.Track2Data))
                            {
                                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.PrimaryAccountNr, transaction.Track2Data.Split('=')[0].TrimStart(';'));
                                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.Track2Data, transaction.Track2Data);
                            }

                            if (emvInfo.CardSeqNum != null)
                            {
                                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardSequenceNr, emvInfo.CardSeqNum);
                            }

                            if (!string.IsNullOrWhiteSpace(transaction.PinBlock))
                            {
                                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.PinData, transaction.PinBlock);
                            }

                            if (!string.IsNullOrWhiteSpace(transaction.ICCardSystemRelatedData))
                            {
                                string field55Content = "";
                                // The kept TLVs are joined as uppercase hex text in their original
                                // order, then turned into BCD bytes by HexToBcd for the ICC field.
                                List<TLVObject> allowedTags = emvInfo.ExtractedTLVList.Where(tag => ALlowedEMVTags.Contains(tag.TagInt)).ToList();
                                allowedTags.ForEach(tag => field55Content += tag.ToString().ToUpper());
                                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.ICCSystemRelatedData, IsoValue.HexToBcd(field55Content));
                            }
                            break;
                        }
                    case "01":
                        {
                            bool hasDateExpiration = false;
                            // The PAN field is set even when PAN is blank; track 2 is built as
                            // "PAN=expiry" only when both values are present.
                            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.PrimaryAccountNr, transaction.PAN);
                            if (!string.IsNullOrWhiteSpace(transaction.PAN))
                            {
                                if (!string.IsNullOrWhiteSpace(transaction.DateExpiration))
                                {
                                    hasDateExpiration = true;
                                }
                            }
                            if (hasDateExpiration)
                            {
                                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.Track2Data, string.Format("{0}={1}", transaction.PAN, transaction.DateExpiration));
                            }
                            // Manual entry gets the same token block as web requests, built by
                            // GetTokens from the cvv2, MOTO and 3-D Secure state.
                            string tokenFieldValue = GetTokens(transaction);
                            if (!string.IsNullOrWhiteSpace(tokenFieldValue))
                            {
                                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.AdditionalDataNationalUse, tokenFieldValue);
                            }
                            break;
                        }
                    case "02":
                    case "80":
                        {
                            // Entry modes 02 and 80 send only track-2-based data; the PAN comes
                            // from the track and a request without track 2 sends neither field.
                            if (!string.IsNullOrWhiteSpace(transaction.Track2Data))
                            {
                                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.PrimaryAccountNr, transaction.Track2Data.Split('=')[0].TrimStart(';'));
                                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.Track2Data, transaction.Track2Data);
                            }
                            break;
                        }
                }
            }

            // Defaulting the ReasonCode to 00 in case nothing is set
            if (string.IsNullOrEmpty(transaction.MsgReasonCode))
            {
                transaction.MsgReasonCode = "00";
            }
            // Reason code "06" adds OriginalDataElements as "203" followed by the request's
            // TransactionNo.
            if (transaction.MsgReasonCode == "06")
            {
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.OriginalDataElements, "203" + transaction.TransactionNo);
            }

            // The reason code, defaulted to "00" above and stored back into the request, is sent
            // as POSConditionCode.
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.POSConditionCode, transaction.MsgReasonCode);

            string acquirerNumberStr = transaction.NPSAcquirerCode;
            if (string.IsNullOrWhiteSpace(acquirerNumberStr))
                acquirerNumberStr = string.Empty;
            // A missing acquirer code becomes eleven zeros; a short one is zero-padded, e.g.
            // "818005" becomes "00000818005"; a longer one is sent unchanged.
            if (acquirerNumberStr.Length != 11)
            {
                acquirerNumberStr = acquirerNumberStr.PadLeft(11, '0');
            }
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.AcquiringInstIdCode, acquirerNumberStr);

            // Per-bank configuration is looked up by BankId parsed as long, so a non-numeric
            // BankId throws FormatException; the same parse is repeated for each later
            // configuration field.
            string forwardingInstIdCode = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.NPSField33, long.Parse(transaction.BankId));
            if (forwardingInstIdCode == null)
            {
                forwardingInstIdCode = string.Empty;
            }
            // Sales send the configured forwarding institution, while refunds repeat the padded
            // acquirer code.
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.FrwdingInstIdCode, (isSaleMeza ? forwardingInstIdCode : acquirerNumberStr));

            if (transaction.IsWebRequest)
            {
                // Web requests without track 2 get a synthesised "PAN=expiry" track when both
                // values exist.
                if (string.IsNullOrWhiteSpace(transaction.Track2Data))
                {
                    if (!string.IsNullOrWhiteSpace(transaction.PAN) && !string.IsNullOrWhiteSpace(transaction.DateExpiration))
                    {
                        MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.Track2Data, string.Format("{0}={1}", transaction.PAN, transaction.DateExpiration));
                    }
                }
            }

            if (string.IsNullOrWhiteSpace(transaction.RetrievalRefNr))
            {
                // When absent, the retrieval reference is last year digit, three-digit day of
                // year, two-digit hour, then the trace number; e.g. year ending 7, day 45, hour
                // 09, trace "002893" gives "704509002893". The D6 specifier is applied to a string
                // and has no effect, so the trace is inserted exactly as stored.
                transaction.RetrievalRefNr = string.Format("{0}{1:D3}{2:HH}{3:D6}", (trxDateTime.Year % 10), trxDateTime.DayOfYear, trxDateTime, transaction.SystemTraceNr);
            }
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.RetrievalReferenceNr, transaction.RetrievalRefNr.PadLeft(12, '0'));

            // The acquirer terminal id takes precedence over CardAcceptorTerminalID; either one is
            // right-padded with spaces to 16 characters.
            if (!string.IsNullOrWhiteSpace(transaction.AcquirerTerminalId))
            {
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorTerminalID, transaction.AcquirerTerminalId.PadRight(16, ' '));
            }
            else
            {
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorTerminalID, transaction.CardAcceptorTerminalID.PadRight(16, ' '));
            }

            // AcquiringInstID is sent as the card acceptor id, right-padded to 15; a null value
            // throws here.
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorId, transaction.AcquiringInstID.PadRight(15, ' '));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorNameLoc, transaction.MerchantName);

            // Field 48 configuration is skipped only when blank or longer than 999 characters;
            // unlike the fields below, it has no check for the literal text "null".
            string nationalUse048 = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.NPSField48, long.Parse(transaction.BankId));
            if (!string.IsNullOrWhiteSpace(nationalUse048) && nationalUse048.Length <= 999)
            {
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.AdditionalData, nationalUse048);
            }

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CodeCurrencyTrxn, transaction.CurrencyCodeTrxn);

            if (!isSaleMeza)
            {
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CodeCurrencyRecon, transaction.CurrencyCodeTrxn);
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CodeCurrencyCardBilling, transaction.CurrencyCodeTrxn);
            }

            string nationalUse060 = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.NPSField60, long.Parse(transaction.BankId));
            // Configured values are skipped when blank, equal to "null" in any case after
            // trimming, or longer than 999 characters.
            if (!string.IsNullOrWhiteSpace(nationalUse060) && nationalUse060.Trim().ToLower() != "null" && nationalUse060.Length <= 999)
            {
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.AdditionalPOSData, nationalUse060);
            }


            string nationalUse061 = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.NPSField61, long.Parse(transaction.BankId));
            if (!string.IsNullOrWhiteSpace(nationalUse061) && nationalUse061.Trim().ToLower() != "null" && nationalUse061.Length <= 999)
            {
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.OtherAmounts, nationalUse061);
            }

            // PrivateData from configuration is sent only on refunds.
            if (!isSaleMeza)
            {
                string nationalUse127 = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.NPSField127, long.Parse(transaction.BankId));
                if (!string.IsNullOrWhiteSpace(nationalUse127) && nationalUse127.Trim().ToLower() != "null" && nationalUse127.Length <= 999)
                {
                    MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.PrivateData, nationalUse127);
                }
            }


            return isoMessage;
        }

        /// <summary>
        /// Builds the token block "&amp; 0000" + token count + "00" + total length + tokens.
        /// Without 3-D Secure the 12-character header plus the 10-character C0 prefix and its
        /// 26-character payload give 48, hence "048" and count 2; with a verification token, the CE
        /// token adds 10 + 202, giving 260 and count 3.
        /// </summary>
        private string GetTokens(ExecuteTransactionReq transaction)
        {
            bool isMoto = !string.IsNullOrWhiteSpace(transaction.MotoFlag);
            string motoFlag = transaction.MotoFlag;
            // A null cvv2 is replaced by an empty string in the request itself, so later readers
            // of the request also see "".
            if (transaction.cvv2 == null)
                transaction.cvv2 = string.Empty;

            string tokenCode = "048";
            int tokenNumber = 2;
            string ucafPart = string.Empty;
            string csmFlag;

            string csFieldValue = string.Empty;

            bool wasEnforced3DSecure = false;
            // The 3-D Secure path is taken only when the merchant channel enforces it and a
            // verification token was supplied.
            if (MerchantChannel.Enforce3DSecure && !string.IsNullOrWhiteSpace(transaction.vpc_VerToken))
            {
                wasEnforced3DSecure = true;
                try
                {
                    // The token is only checked for Base64 form and the decoded bytes are not
                    // kept; any decode failure becomes SOLRANEXSystemException "Invalid VerToken".
                    Convert.FromBase64String(transaction.vpc_VerToken);
                }
                catch
                {
                    throw new SOLRANEXSystemException("Invalid VerToken");
                }

                tokenCode = "260";
                tokenNumber = 3;
                var ucaf = string.Format(NPSConstants.UcafMessage, transaction.vpc_VerToken);
                // The UCAF text is right-padded to 202 so the payload matches the "00202" length
                // in the CE prefix; a longer UCAF is not truncated.
                ucafPart = string.Format("! CE00202 {0}", ucaf.PadRight(202));
            }

            // Precedence for the cvv2 flag: a MOTO flag wins, then "5" for an accepted 3-D Secure
            // token, "6" for enforced 3-D Secure with no token, otherwise "8".
            string cvv2Flag = string.Empty;
            if (isMoto)
            {
                cvv2Flag = motoFlag;
            }
            else if (wasEnforced3DSecure)
            {
                cvv2Flag = "5";
            }
            else if (MerchantChannel.Enforce3DSecure)
            {
                cvv2Flag = "6";
            }
            else
            {
                cvv2Flag = "8";
            }

            // The 3-D Secure flag is "2" when a token was sent, "1" when the merchant is 3-D
            // Secure but no token was sent, otherwise "0".
            csmFlag = string.Empty;
            if (wasEnforced3DSecure)
            {
                csmFlag = "2";
            }
            else if (transaction.IsMerchant3DSecure)
            {
                csmFlag = "1";
            }
            else
            {
                csmFlag = "0";
            }

            // The C0 payload is cvv2 padded to 4, 14 spaces, the cvv2 flag, "  1 ", the 3-D Secure
            // flag and two spaces, which is 26 characters when cvv2 is at most four characters and
            // the MOTO flag is one character.
            csFieldValue = string.Format("! C000026 {0}              {1}  1 {2}  ", transaction.cvv2.PadRight(4, ' '), cvv2Flag, csmFlag);


            string tokens = string.Format("& 0000{0}00{1}{2}{3}", tokenNumber, tokenCode, csFieldValue, ucafPart);
            return tokens;
        }

        #endregion

        /// <summary>
        /// Builds a complete message from literal values; only MessageTypeID is read from the
        /// transaction.
        /// </summary>
        private IsoMessage SaleTest(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage isoMessage = MessageFactory.Instance.NewMessage(MessageFormat.ASCII, Convert.ToInt32(transaction.MessageTypeID, 16));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.PrimaryAccountNr, "5594444135239508");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.ProcessingCode, "000000");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.AmountTrxn, "000000000938");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.AmountReconciliation, "000000000938");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.AmountCardholderBilling, "000000000938");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.TransmissionDateAndTime, "0221131952");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.SystemsTraceAuditNr, "002893");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.DateAndTimeLocalTrxn, "151952");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.DateEffective, "0221");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.DateExpiration, "1804");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.DateSettlement, "0221");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.DateCapture, "0221");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.MerchantCategoryCode, "5231");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.POSEntryMode, "810");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.POSConditionCode, "00");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.AcquiringInstIdCode, "81800512120");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.FrwdingInstIdCode, "81800512120");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.Track2Data, "5594444135239508=1804");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.RetrievalReferenceNr, "519219192893");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorTerminalID, "12345678".PadRight(16, ' '));
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorId, "123456789".PadRight(15, ' '));
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorNameLoc, "Computer Supplies Co. Cairo        CAIEG");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.AdditionalData, "000000000000000000000000000");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CodeCurrencyTrxn, "818");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CodeCurrencyRecon, "818");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CodeCurrencyCardBilling, "818");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.AdditionalPOSData, "MISREBC1+0000000");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.OtherAmounts, "DALLAVIK0000+0000000000");
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.PrivateData, "T000123812");

            return isoMessage;
        }
        #endregion

        #region ConvertingFromISOToInternal
        /// <summary>
        /// Copies each reply field into the internal response only when present, so absent fields
        /// leave the response's existing values untouched.
        /// </summary>
        public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
        {
            // A response that is not an IsoMessage throws InvalidCastException here.
            IsoMessage isoMessage = (IsoMessage)externalResponse;

            internalResponse.MessageTypeID = isoMessage.TypeStr;

            object objProcessingCode = isoMessage.GetObjectValue(ISOFields.ProcessingCode);
            if (objProcessingCode != null)
                internalResponse.ProcessingCode = objProcessingCode.ToString().PadLeft(6, '0');

            object objAmountTrxn = isoMessage.GetObjectValue(ISOFields.AmountTrxn);
            if (objAmountTrxn != null)
                internalResponse.AmountTrxn = objAmountTrxn.ToString();

            object objTransmissionDateAndTime = isoMessage.GetObjectValue(ISOFields.TransmissionDateAndTime);
            if (objTransmissionDateAndTime != null)
                internalResponse.DateTime = DateTime.ParseExact(DateTime.Now.Year + objTransmissionDateAndTime.ToString().PadLeft(10, '0'), "yyyyMMddHHmmss", null);

            object objSystemsTraceAuditNr = isoMessage.GetObjectValue(ISOFields.SystemsTraceAuditNr);
            if (objSystemsTraceAuditNr != null)
                internalResponse.SystemTraceNr = objSystemsTraceAuditNr.ToString().Substring(0, 6);

            object objDateAndTimeLocalTrxn = isoMessage.GetObjectValue(ISOFields.DateAndTimeLocalTrxn);
            if (objDateAndTimeLocalTrxn != null)
                internalResponse.DateTimeLocalTrxn = objDateAndTimeLocalTrxn.ToString();

            object objDateEffective = isoMessage.GetObjectValue(ISOFields.DateEffective);
            if (objDateEffective != null)
                internalResponse.DateEffective = Convert.ToString(objDateEffective);

            object oPOSEntryMode = isoMessage.GetObjectValue(ISOFields.POSEntryMode);
            if (oPOSEntryMode != null)
                internalResponse.POSEntryMode = Convert.ToString(oPOSEntryMode);  

            object objRetrievalReferenceNr = isoMessage.GetObjectValue(ISOFields.RetrievalReferenceNr);
            if (objRetrievalReferenceNr != null)
            {
                internalResponse.RetrievalRefNr = objRetrievalReferenceNr.ToString();
                // The retrieval reference also becomes the internal TransactionNo.
                internalResponse.TransactionNo = internalResponse.RetrievalRefNr;
            }

            object objNationalUse060 = isoMessage.GetObjectValue(ISOFields.AdditionalPOSData);
            // The AdditionalPOSData field is stored in B62 and PrivateData in field63.
            if (objNationalUse060 != null)
                internalResponse.B62 = Convert.ToString(objNationalUse060);

            object objAdditionalDataPrivate063 = isoMessage.GetObjectValue(ISOFields.PrivateData);
            if (objAdditionalDataPrivate063 != null)
                internalResponse.field63 = objAdditionalDataPrivate063.ToString();

            object objDateCapture = isoMessage.GetObjectValue(ISOFields.DateCapture);
            if (objDateCapture != null)
                internalResponse.CaptureDate = objDateCapture.ToString();

            object objMsgPOSConditionCode = isoMessage.GetObjectValue(ISOFields.POSConditionCode);
            if (objMsgPOSConditionCode != null)
                internalResponse.POSCondCode = objMsgPOSConditionCode.ToString();

            object objCodeCurrencyTrxn = isoMessage.GetObjectValue(ISOFields.CodeCurrencyTrxn);
            if (objCodeCurrencyTrxn != null)
                internalResponse.CurrencyCode = objCodeCurrencyTrxn.ToString();

            object objRspActionCode = isoMessage.GetObjectValue(ISOFields.ResponseCode);
            if (objRspActionCode != null)
            {
                internalResponse.ActionCode = objRspActionCode.ToString();
                // The description is found by numeric code, so an action code that is not an
                // integer finds no entry.
                var description = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => int.TryParse(internalResponse.ActionCode, out int code) && t.Code == code);
                // A found success code gets the bare description; other found codes get "Response:
                // code - description", and an unknown code gets an empty message.
                if (description != null && internalResponse.ActionCode == MiGSConstants.SuccessActionCode)
                {
                    internalResponse.Message = description.Description;
                }
                else
                {
                    internalResponse.Message = description == null ? "" : string.Format("Response: {0} - {1}", internalResponse.ActionCode, description.Description);
                }
            }

            object objNetworkManagementInformationCode = isoMessage.GetObjectValue(70);
            // Field 70 is read back as the network FunctionCode, and field 38 below as the
            // ApprovalCode.
            if (objNetworkManagementInformationCode != null)
                internalResponse.FunctionCode = objNetworkManagementInformationCode.ToString();

            object objAuthIDResp = isoMessage.GetObjectValue(38);
            if (objAuthIDResp != null)
                internalResponse.ApprovalCode = objAuthIDResp.ToString();
            
            object objQ2Token = isoMessage.GetObjectValue(ISOFields.CardIssuerReferenceData);
            if (objQ2Token != null)
            {
                var val = objQ2Token.ToString();
                if (!string.IsNullOrWhiteSpace(val))
                {
                    // The issuer reference field is split on '!' and the first entry starting with
                    // " Q2" is used as the receipt token source.
                    var entries = val.Split(new char[] { '!' });
                    if (entries != null && entries.Any())
                    {
                        var valToSet = entries.FirstOrDefault(s => s.StartsWith(" Q2"));
                        if (!string.IsNullOrWhiteSpace(valToSet) && valToSet.Length > 9)
                        {
                            // The first nine characters are dropped, the same width as the "
                            // C000026 " prefix GetTokens writes after each '!'; e.g. " Q200006
                            // ABC123" yields "ABC123".
                            internalResponse.ExternalReceiptToken = valToSet.Substring(9);
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Every request passes this check; no terminal-to-merchant check is done for NPS.
        /// </summary>
        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq request)
        {
            return true;
        }

        /// <summary>
        /// Returns null for every call, so no SMS template comes from this adapter.
        /// </summary>
        public override SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
        {
            return null;
        }
    }
}
