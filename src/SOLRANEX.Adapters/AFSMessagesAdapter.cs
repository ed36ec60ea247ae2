/*
 * Turns internal transaction requests into AFS-format ISO 8583 messages and maps AFS responses
 * back into internal response objects. ConvertToExternalRequest first runs CheckEntryMode, which
 * rewrites PAN, track 2 and chip fields in place on the request. It then fills the message fields,
 * adds a filtered EMV block for 1200 messages, and prefixes a length header through
 * calucalateLength. Settlement requests get their own field mapping, and
 * ConvertFromExternalResponse reads back response fields, translating three-digit action codes
 * with MapResponceCode before the cached description lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.CubeMessages;
using Common.Message.IntegrationMessages;
using Framework.Manager;
using SOLRANEX.DUKPKey;
using SOLRANEX.ISOEngine;
using ISOFields = SOLRANEX.ISOEngine.ISOFields;
using SOLRANEX.TLVParser;
using SOLRANEX.Utilities;

namespace SOLRANEX.Adapters
{
    /// <summary>
    /// AFS-specific adapter built on ISOMessagesAdapter; it keeps no per-call state apart from the
    /// EMV tag whitelist.
    /// </summary>
    public class AFSMessagesAdapter : ISOMessagesAdapter
    {
        /// <summary>
        /// Whitelist of EMV tag numbers copied into field 55; any tag read from the card data that
        /// is not listed here is dropped. Duplicate entries are harmless because the list is only
        /// used with Contains.
        /// </summary>
        private int[] ALlowedEMVTags = new int[] {
            0x4F /*AID*/, 0x82 /*AIP*/, 0x84 /*DedFileName*/, 0x8A /*ARC*/, 0x8E, 0x91 /*IssAuthDATA*/,
            0x95 /*Term Verif Results*/, 0x9A /*Term Trans Date*/, 0x9C /*Tran Type*/, 0x5F2A /*Trans Currency Code*/, 0x5F34 /*PAN sequence number*/,
            0x9F02 /*Amount Authorized*/, 0x9F03 /*Amount Other*/, 0x9F07, 0x9F09 /*Application Ver Num*/, 0x9F26 /*Cryptogram*/, 0x9F27 /*Cryptogram Info Data*/,
            0x9F34 /*CVM*/, 0x9F35 /*Terminal Type*/, 0x9F36 /*AC*/, 0x9F37 /*Unpredictable Number*/, 0x9F41 /*Transaction sequence count*/,
            0x9F53, 0xDF00, 0xDF01, 0xDF02, 0x9F0D, 0x9F0E, 0x9F0F, 0x9F10 /*IssuerAppData*/, 0x9F1A /*Country code*/, 0x9F1E /*IFD*/, 0x9F33 /*Term Capability*/,
            0x9F6, 0x9F7CE, 0xCB, 0xDF01, 0xDF09, 0xFF20, 0xFF21, 0x9F6E
        };

        /// <summary>
        /// Builds the outgoing request; the request object is changed along the way (PAN,
        /// Track2Data, MessageTypeID, SystemTraceNr, RetrievalRefNr, card fields), so callers see
        /// those values afterwards.
        /// </summary>
        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq transaction, MessageFormat format)
        {
            // Must run before any field is read, because it extracts PAN and cleans Track2Data for
            // swipe and chip entry; its return value is ignored since it changes the request in
            // place.
            CheckEntryMode(transaction);
            // The message type text is parsed as hex, so "1200" becomes 0x1200, the form the
            // factory expects.
            IsoMessage msg = MessageFactory.Instance.NewMessage(MessageFormat.AFS,
                Convert.ToInt32(transaction.MessageTypeID, 16), false);
            transaction.MessageTypeID = transaction.MessageTypeID.PadLeft(4, '0');

            // Always set here, so the message reason code field is always filled further down.
            transaction.ReconciliationIndicator = "001";

            // A given original transaction date is reused so that every derived timestamp and the
            // generated reference number match it.
            var localTrnDate = transaction.OrgTranDate.HasValue ? transaction.OrgTranDate.Value : DateTime.Now;

            // Ten characters for the transmission date-time field, twelve (with a two-digit year)
            // for the local transaction time field.
            string dateTimeTrxn = localTrnDate.ToString("MMddHHmmss");
            string dateTimeTrxnLocal = localTrnDate.ToString("yyMMddHHmmss");

            // Forces the trace number to six characters: "123" becomes "000123" and "1234567"
            // becomes "123456". A null or blank value is left as it is.
            if (!string.IsNullOrWhiteSpace(transaction.SystemTraceNr) && transaction.SystemTraceNr.Length != 6)
            {
                transaction.SystemTraceNr = transaction.SystemTraceNr.Length < 6
                ? (transaction.SystemTraceNr.PadLeft(6, '0'))
                : transaction.SystemTraceNr.Substring(0, 6);
            }
            // Terminal block: the characters from hex 8000, the terminal id space-padded to 8, the
            // trace number and five trailing spaces.
            string terminalDataInq = HexConverter.HexToAsciiString("8000") +
                                 transaction.AcquirerTerminalId.PadRight(8, ' ')
                                 + transaction.SystemTraceNr + "     ";
            // Additional data is tag f0, a two-byte length, then the block; a block length of 21
            // becomes hex "15", padded to "0015", before conversion.
            string additionalData = Utilities.HexConverter.HexToAsciiString("f0")
                                    + Utilities.HexConverter.HexToAsciiString(terminalDataInq.Length.ToString("X").PadLeft(4, '0'))
                                    + terminalDataInq;


            MessageFactory.Instance.SetMessageFieldValue(msg, ISOFields.PrimaryAccountNumber, transaction.PAN, false);
            // Only 1200 messages carry the caller's processing code; every other type is sent with
            // PC000000.
            if (transaction.MessageTypeID == MessageTypeConstants.MT1200)
                MessageFactory.Instance.SetMessageFieldValue(msg, ISOFields.ProcessingCode, transaction.ProcessingCode, false);
            else
                MessageFactory.Instance.SetMessageFieldValue(msg, ISOFields.ProcessingCode, ProcessingCodeConstants.PC000000, false);
            MessageFactory.Instance.SetMessageFieldValue(msg, ISOFields.AmountTrxn, transaction.AmountTrxn.PadLeft(12, '0'), false);
            MessageFactory.Instance.SetMessageFieldValue(msg, ISOFields.DateTime, dateTimeTrxn, false);
            MessageFactory.Instance.SetMessageFieldValue(msg, ISOFields.SystemTraceNr, transaction.SystemTraceNr, false);
            MessageFactory.Instance.SetMessageFieldValue(msg, ISOFields.TimeLocalTrxn, dateTimeTrxnLocal, false);
            if (!string.IsNullOrWhiteSpace(transaction.DateExpiration))
                MessageFactory.Instance.SetMessageFieldValue(msg, ISOFields.ExpirationDate, transaction.DateExpiration, false);
            if (!string.IsNullOrWhiteSpace(transaction.POSEntryMode))
            {
                // The entry mode is left-padded to three digits before taking two, so "5" becomes
                // "005" and yields "00", while "051" yields "05" and picks the fixed chip value.
                if (transaction.POSEntryMode.PadLeft(3, '0').Substring(0, 2) == "05")
                    SOLRANEX.ISOEngine.MessageFactory.Instance.SetMessageFieldValue(msg, ISOFields.POSEntryMode,
                        "560101511346101", false);
                else
                    SOLRANEX.ISOEngine.MessageFactory.Instance.SetMessageFieldValue(msg, ISOFields.POSEntryMode,
                        transaction.POSEntryMode, false);
            }

            // Field 24 is set to "200" only for 1200 messages.
            if (transaction.MessageTypeID == MessageTypeConstants.MT1200)
                SOLRANEX.ISOEngine.MessageFactory.Instance.SetMessageFieldValue(msg, 24, "200", false);
            if (!string.IsNullOrWhiteSpace(transaction.ReconciliationIndicator))
                SOLRANEX.ISOEngine.MessageFactory.Instance.SetMessageFieldValue(msg, ISOFields.MessageReasonCode, transaction.ReconciliationIndicator, false);
            if (!string.IsNullOrWhiteSpace(transaction.Track2Data))
                SOLRANEX.ISOEngine.MessageFactory.Instance.SetMessageFieldValue(msg, ISOFields.Track2, transaction.Track2Data, false);

            // Generated reference: last year digit, three-digit day of year, two-digit hour, then
            // the trace number. Year digit 4, day 45, hour 09 and trace 000123 give
            // "404509000123". The D6 specifier has no effect on a string, which is why the trace
            // number was normalised to six characters above.
            if (string.IsNullOrWhiteSpace(transaction.RetrievalRefNr))
            {
                transaction.RetrievalRefNr = String.Format("{0}{1:D3}{2:HH}{3:D6}", localTrnDate.Year % 10,
                    localTrnDate.DayOfYear, localTrnDate, transaction.SystemTraceNr);
            }

            // Left-padding covers a shorter supplied reference so the field is always twelve
            // characters.
            SOLRANEX.ISOEngine.MessageFactory.Instance.SetMessageFieldValue(msg, ISOFields.RetrievalRefNr, transaction.RetrievalRefNr.PadLeft(12, '0'), false);
            // Terminal and acquirer ids are space-padded on the right here, unlike the
            // zero-padding used in settlement messages.
            SOLRANEX.ISOEngine.MessageFactory.Instance.SetMessageFieldValue(msg, ISOFields.AcquiringTerminalId, transaction.AcquirerTerminalId.PadRight(8, ' '), false);
            SOLRANEX.ISOEngine.MessageFactory.Instance.SetMessageFieldValue(msg, ISOFields.AcquiringInstId, transaction.AcquiringInstID.PadRight(15, ' '), false);
            SOLRANEX.ISOEngine.MessageFactory.Instance.SetMessageFieldValue(msg, ISOFields.AdditionalData, additionalData, true);
            SOLRANEX.ISOEngine.MessageFactory.Instance.SetMessageFieldValue(msg, ISOFields.CurrencyCodeTrxn, transaction.CurrencyCodeTrxn.PadLeft(3, '0'), false);

            // Created for every message but only loaded and used in the 1200 branch.
            TLVParser.EMVInfoWrapper emvWrapper = new EMVInfoPlainWrapper();
            // The EMV block is only built for 1200 messages that carry chip data; other messages
            // get no field 55.
            if (transaction.MessageTypeID == MessageTypeConstants.MT1200)
            {
                if (transaction.ICCardSystemRelatedData != null)
                {
                    // Loading parses the chip data into TLV entries; the card fields copied below
                    // come from that parsed data.
                    emvWrapper.LoadData(transaction.ICCardSystemRelatedData);

                    //Get Card Holder Name from EMV If exists
                    transaction.CardHolderName = emvWrapper.CardHolderName;
                    transaction.ApplicationID = emvWrapper.ApplicationID;
                    transaction.ApplicationName = emvWrapper.ApplicationName;
                    transaction.ApplicationLabel = emvWrapper.ApplicationLabel;
                    transaction.SignatureRequired = emvWrapper.SignatureRequired;

                    // Field 55 is built as hex text: the allowed TLVs are joined in upper case and
                    // wrapped in an FF20 template tag.
                    var emvData = "";
                    var returnEmvData = "FF20";
                    var relatedDataTagsValues = emvWrapper.ExtractedTLVList.Where(e => ALlowedEMVTags.Contains(e.TagInt)).ToList();
                    relatedDataTagsValues.ForEach(v => emvData += v.ToString().ToUpper());
                    // Two hex characters make one byte. Up to 255 bytes the length is "81" plus
                    // one byte, so 60 hex characters give 30 bytes and "FF20811E"; longer data
                    // uses "82" plus two bytes.
                    var emvDataLength2 = emvData.Length / 2;
                    if (emvDataLength2 <= 255)
                        returnEmvData = returnEmvData + "81" + emvDataLength2.ToString("X").PadLeft(2, '0');
                    else
                        returnEmvData = returnEmvData + "82" + emvDataLength2.ToString("X").PadLeft(4, '0');
                    returnEmvData += emvData;
                    // The finished hex string is turned into characters before it is stored in
                    // field 55.
                    SOLRANEX.ISOEngine.MessageFactory.Instance.SetMessageFieldValue(msg, 55, HexConverter.HexToAsciiString(returnEmvData), true);
                }
            }
            // For 1400 messages field 56 points back to a 1200 with the same trace number and
            // transmission time.
            if (transaction.MessageTypeID == MessageTypeConstants.MT1400)
                SOLRANEX.ISOEngine.MessageFactory.Instance.SetMessageFieldValue(msg, 56, MessageTypeConstants.MT1200 + transaction.SystemTraceNr + dateTimeTrxn, false);

            // Fields are cleaned up before the length is measured, so the header counts the final
            // field set.
            msg.CleanUpFields();
            // Must come after all fields are set, because the header length is taken from the
            // message text at this moment.
            msg = this.calucalateLength(msg);
            IsoMessageReq message = new IsoMessageReq();
            message.ISO = msg.ToString();
            message.MessageBuffer = msg.GetBytes();

            return message;
        }
        #region Messages Conversations
        IsoMessage calucalateLength(IsoMessage message)
        {
            // The length is written in hex with four digits: a 300-character message gives "012C".
            string len = message.ToString().Length.ToString("X").PadLeft(4, '0');
            // The length text and a backslash go in front of the existing header, so calling this
            // twice would prefix the header twice.
            message.IsoHeader = HexStringToString(len) + "\\" + message.IsoHeader;
            return message;
        }
        /// <summary>
        /// Rejects null or odd-length input with ArgumentException; each two-character pair is
        /// appended unchanged, so the result equals the input text.
        /// </summary>
        string HexStringToString(string hexString)
        {
            if (hexString == null || (hexString.Length & 1) == 1)
            {
                throw new ArgumentException();
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hexString.Length; i += 2)
            {
                string hexChar = hexString.Substring(i, 2);
                sb.Append(hexChar);

            }
            return sb.ToString();
        }

        /// <summary>
        /// Normalises card data by entry mode; web requests and requests without an entry mode pass
        /// through untouched.
        /// </summary>
        ExecuteTransactionReq CheckEntryMode(ExecuteTransactionReq transaction)
        {
            if (IsWebRequest)
            {
                return transaction;
            }

            if (string.IsNullOrWhiteSpace(transaction.POSEntryMode)) return transaction;

            //parse card info based on POSEntryMode's value
            EMVInfoWrapper emvWrapper;
            // Same padding rule as the outgoing field: the first two digits of the three-digit
            // entry mode choose the branch.
            switch (transaction.POSEntryMode.PadLeft(3, '0').Substring(0, 2))
            {
                //0 Manual or Manual with cvv and exp date
                case "01":
                    // Manual entry keeps the PAN and track data exactly as the caller sent them.
                    break;
                //2 Magnetic Stripe / Contactless Mag Stripe
                case "80":
                case "02":
                    // Requires Track2Data to be set. For ";1234=5678?" the PAN becomes "1234" and
                    // the track becomes "1234=5678".
                    transaction.PAN = transaction.Track2Data.Split('=')[0].TrimStart(';');
                    transaction.Track2Data = transaction.Track2Data.TrimStart(';').TrimEnd('?');
                    break;
                //5 Contact chip EMV
                case "05":
                    // Chip entry throws when no chip data is present, and it takes the PAN and
                    // track 2 the same way as a swipe.
                    transaction.TerminalInputCapability = "CHIP";
                    emvWrapper = new EMVInfoPlainWrapper();

                    if (transaction.ICCardSystemRelatedData == null)
                        throw new SOLRANEXSystemException("ICCardSystemRelatedData Is empty");
                    transaction.CardHolderName = emvWrapper.CardHolderName; //Get Card Holder Name from EMV If exists
                    transaction.ApplicationID = emvWrapper.ApplicationID;
                    transaction.ApplicationName = emvWrapper.ApplicationName;
                    transaction.ApplicationLabel = emvWrapper.ApplicationLabel;
                    transaction.SignatureRequired = emvWrapper.SignatureRequired;
                    // A card sequence number is left-padded to three digits; when none is
                    // available the default constant is used, so the field is never blank
                    // afterwards.
                    if (!string.IsNullOrWhiteSpace(emvWrapper.CardSeqNum))
                    {
                        transaction.CardSequenceNr = emvWrapper.CardSeqNum;
                        transaction.CardSequenceNr = transaction.CardSequenceNr.PadLeft(3, '0');
                    }
                    if (string.IsNullOrWhiteSpace(transaction.CardSequenceNr))
                    {
                        transaction.CardSequenceNr = MiGSConstants.CardSeqNumDefault;
                    }
                    transaction.PAN = transaction.Track2Data.Split('=')[0].TrimStart(';');
                    transaction.Track2Data = String.Format("{0}", transaction.Track2Data.TrimStart(';').TrimEnd('?'));
                    break;
                default:
                    // Any entry mode other than 01, 02, 05 or 80 stops the request with an
                    // exception.
                    throw new SOLRANEXSystemException("Unkown POS Entry Mode " + transaction.POSEntryMode);
            }
            return transaction;
        }



        /// <summary>
        /// Builds the token string: "00923" plus the CVV2 left-padded with spaces to three
        /// characters. A null CVV2 becomes empty, giving three spaces.
        /// </summary>
        private string GetTokens(ExecuteTransactionReq transaction)
        {
            if (transaction.cvv2 == null) { transaction.cvv2 = string.Empty; }

            string cvv2Data = $"00923{transaction.cvv2.PadLeft(3, ' ')}";

            string vertokenDataTag = string.Empty;
            // The verification token is added only when the merchant channel enforces 3-D Secure
            // and a token is present. A token that is not valid Base64 throws, and a valid one is
            // right-padded to 32 characters.
            if (MerchantChannel.Enforce3DSecure && !string.IsNullOrWhiteSpace(transaction.vpc_VerToken))
            {
                try
                {
                    Convert.FromBase64String(transaction.vpc_VerToken);
                }
                catch
                {
                    throw new SOLRANEXSystemException("Invalid VerToken");
                }

                vertokenDataTag = $"C01212C01332{transaction.vpc_VerToken.PadRight(32, ' ')}";
            }

            string tokens = $"{cvv2Data}{vertokenDataTag}";
            return tokens;
        }
        /// <summary>
        /// Decrypts the request's PIN key with the host keys, then 3DES-encrypts the online PIN
        /// block from the swipe or EMV data with that key. Any failure is logged and thrown again.
        /// </summary>
        private string EncryptPIN(ExecuteTransactionReq transaction, EMVInfoWrapper swipeEmvData)
        {
            try
            {
                var hostsKeys = GetEncryptionKeysFromHost(transaction);

                var decKey = DUKPTDecrypter.Dcrypt3DES(hostsKeys, transaction.PINKey);
                LogManager.LogMessage("set online PIN", EventType.Information);
                var encOnlineKey = DUKPTDecrypter.Encrypt3DES(swipeEmvData.OnlinePinBlock, decKey);
                return encOnlineKey;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Builds a settlement message; BatchTotals must be at least 105 characters or an exception
        /// is thrown before any message is created.
        /// </summary>
        public override IsoMessage ConvertSettlementModelToISO(SettlementModel settlement, MessageFormat format)
        {
            if (settlement.BatchTotals == null || settlement.BatchTotals.Length < 105)
            {
                throw new SOLRANEXSystemException("Invalid Settlement Totals Length");
            }
            IsoMessage settlementMsg = MessageFactory.Instance.NewMessage(MessageFormat.AFS,
                Convert.ToInt32(settlement.MessageTypeID, 16), false);

            // Each settlement field is left-padded with zeros to its fixed width, for example a
            // trace number "42" becomes "000042".
            MessageFactory.Instance.SetMessageFieldValue(settlementMsg, ISOFields.ProcessingCode, settlement.ProcessingCode.PadLeft(6, '0'), false);
            MessageFactory.Instance.SetMessageFieldValue(settlementMsg, ISOFields.SystemTraceNr, settlement.STAN.PadLeft(6, '0'), false);
            MessageFactory.Instance.SetMessageFieldValue(settlementMsg, ISOFields.AcqInstId, settlement.Acquirer.PadLeft(3, '0'), false);//needed
            MessageFactory.Instance.SetMessageFieldValue(settlementMsg, ISOFields.AcquiringTerminalId, settlement.TerminalID.PadLeft(8, '0'), false);
            MessageFactory.Instance.SetMessageFieldValue(settlementMsg, ISOFields.AcquiringInstId, settlement.MerchantID.PadLeft(15, '0'), false);
            MessageFactory.Instance.SetMessageFieldValue(settlementMsg, ISOFields.NetManData, settlement.BatchID.PadLeft(6, '0'), false);

            MessageFactory.Instance.SetMessageFieldValue(settlementMsg, ISOFields.BatchTotals, settlement.BatchTotals, false);

            return settlementMsg;
        }

        #endregion

        #region Convert From External
        /// <summary>
        /// Copies each response field only when it is present, so missing fields leave earlier
        /// values on the internal response untouched.
        /// </summary>
        public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
        {
            var response = (IsoMessage)externalResponse;

            internalResponse.MessageTypeID = response.TypeStr;
            var fieldValue = response.GetObjectValue(ISOFields.ProcessingCode);
            if (fieldValue != null) { internalResponse.ProcessingCode = fieldValue.ToString().PadLeft(6, '0'); }


            fieldValue = response.GetObjectValue(ISOFields.AmountTrxn);
            if (fieldValue != null) { internalResponse.AmountTrxn = fieldValue.ToString(); }

            fieldValue = response.GetObjectValue(ISOFields.DateTime);
            if (fieldValue != null)
            {
                // The response has no year, so the current year is put in front: "0315120000"
                // parses as March 15, 12:00:00 of this year. A shorter value is zero-padded to ten
                // digits first.
                internalResponse.DateTime = DateTime.ParseExact(DateTime.Now.Year + fieldValue.ToString().PadLeft(10, '0'), "yyyyMMddHHmmss", null);
            }
            fieldValue = response.GetObjectValue(ISOFields.SystemTraceNr);
            if (fieldValue != null) { internalResponse.SystemTraceNr = fieldValue.ToString(); }
            fieldValue = response.GetObjectValue(ISOFields.TimeLocalTrxn);
            if (fieldValue != null) { internalResponse.DateTimeLocalTrxn = fieldValue.ToString(); }
            fieldValue = response.GetObjectValue(ISOFields.EffectiveDate);
            if (fieldValue != null) { internalResponse.DateEffective = Convert.ToString(fieldValue); }
            fieldValue = response.GetObjectValue(ISOFields.POSEntryMode);
            if (fieldValue != null) { internalResponse.POSEntryMode = Convert.ToString(fieldValue); }
            fieldValue = response.GetObjectValue(ISOFields.RetrievalRefNr);
            if (fieldValue != null)
            {
                // The retrieval reference also serves as the transaction number.
                internalResponse.RetrievalRefNr = fieldValue.ToString();
                internalResponse.TransactionNo = fieldValue.ToString();
            }
            fieldValue = response.GetObjectValue(ISOFields.CurrencyCodeTrxn);
            if (fieldValue != null) internalResponse.CurrencyCode = fieldValue.ToString();

            fieldValue = response.GetObjectValue(ISOFields.ActionCode);

            if (fieldValue != null)
            {
                internalResponse.ActionCode = Convert.ToString(response.GetObjectValue(ISOFields.ActionCode));

                try
                {
                    // An unmapped action code becomes an empty string, so Int32.Parse throws. The
                    // exception is logged, ActionCode and TxnResponseCode stay empty, and Message
                    // is not set.
                    string newRes = MapResponceCode(internalResponse.ActionCode);
                    internalResponse.ActionCode = newRes;
                    internalResponse.TxnResponseCode = internalResponse.ActionCode;
                    // The mapped code is compared as a number, so "05" matches a cached entry
                    // whose code is 5.
                    TransactionResponseCode responseCode = Framework.Manager.CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => t.Code == Int32.Parse(newRes));
                    internalResponse.Message = responseCode == null ? "" : responseCode.Description;
                }
                catch (Exception ex)
                {
                    LogException(ex);
                }
            }

        }

        /// <summary>
        /// Maps three-digit host action codes to two-digit response codes, for example "116" to
        /// "51"; any code not listed maps to an empty string. The table is rebuilt on every call.
        /// </summary>
        private string MapResponceCode(string code)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("000", "00");
            dic.Add("107", "01");
            dic.Add("108", "02");
            dic.Add("109", "03");
            dic.Add("200", "04");
            dic.Add("100", "05");
            dic.Add("913", "06");
            dic.Add("207", "07");
            dic.Add("001", "08");
            dic.Add("923", "09");
            dic.Add("002", "10");
            dic.Add("003", "11");
            dic.Add("902", "12");
            dic.Add("110", "13");
            dic.Add("111", "14");
            dic.Add("908", "15");
            dic.Add("004", "16");
            dic.Add("903", "19");
            dic.Add("921", "21");
            dic.Add("909", "22");
            dic.Add("113", "23");
            dic.Add("301", "24");
            dic.Add("302", "25");
            dic.Add("308", "26");
            dic.Add("304", "27");
            dic.Add("305", "28");
            dic.Add("306", "29");
            dic.Add("904", "30");
            dic.Add("905", "31");
            dic.Add("201", "33");
            dic.Add("202", "34");
            dic.Add("203", "35");
            dic.Add("204", "36");
            dic.Add("205", "37");
            dic.Add("206", "38");
            dic.Add("114", "39");
            dic.Add("115", "40");
            dic.Add("208", "41");
            dic.Add("209", "43");
            dic.Add("116", "51");
            dic.Add("101", "54");
            dic.Add("117", "55");
            dic.Add("118", "56");
            dic.Add("119", "57");
            dic.Add("120", "58");
            dic.Add("102", "59");
            dic.Add("103", "60");
            dic.Add("121", "61");
            dic.Add("104", "62");
            dic.Add("122", "63");
            dic.Add("123", "65");
            dic.Add("105", "66");
            dic.Add("911", "68");
            dic.Add("106", "75");
            dic.Add("906", "90");
            dic.Add("907", "91");
            dic.Add("124", "93");
            dic.Add("915", "95");

            string res = string.Empty;
            if (dic.ContainsKey(code))
                res = dic[code];
            return res;
        }
        #endregion



        #region Other methods
        /// <summary>
        /// No terminal-to-merchant check is made for this adapter; every request passes.
        /// </summary>
        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq request)
        {
            return true;
        }
        /// <summary>
        /// No SMS is produced for this adapter; the model always has IsSendSMS false.
        /// </summary>
        public override SMSModel
            GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
        {
            return new SMSModel { IsSendSMS = false };
        }
        #endregion
    }
}
