/*
 * Translates between internal transaction requests and ISO 8583 messages for a payment host, and
 * runs several host-facing socket routines. ConvertToExternalRequest rewrites the message type and
 * processing code, fills the common fields, looks up terminal and merchant rows to build the
 * fixed-width private fields, and adds either track 2 data or an EMV block with an optional
 * re-encrypted PIN, depending on the POS entry mode. It then prefixes a length header and returns
 * the message text and bytes. ConvertFromExternalResponse copies reply fields back, resolves the
 * action code text from a cache and reverses the outbound type mapping. SendBatchData uploads a
 * '?'-separated batch one packet at a time, and timer-driven methods send fixed echo and cut-over
 * frames over raw TCP.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Reflection;
using System.Security.Cryptography;
using Common.Message.IntegrationMessages;
using Common.Message.CubeMessages;
using Common.Message;
using Common.Exceptions;
using SOLRANEX.ISOEngine;
using ISOFields = SOLRANEX.ISOEngine.ISOFields;
using SOLRANEX.Utilities;
using Common.Constants;
using Framework;
using Framework.Manager;
using Common.DbPropertyLayer;
using SOLRANEX.HostsCommunicatorEngine;

using SOLRANEX.TLVParser;
using SOLRANEX.DBHelper;
using SOLRANEX.DUKPKey;
using SOLRANEX.Security;

namespace SOLRANEX.Adapters
{
    public class SelreliaMessagesAdapter : ISOMessagesAdapter
    {
        /// <summary>
        /// Tag numbers held as integers, each annotated with its EMV data element name.
        /// </summary>
        private int[] ALlowedEMVTags = new int[] 
               {  0x9F27, // Cryptogram Information Data
                  0x95,   // Terminal Verification Results (TVR)
                  0x9F26, // Cryptogram
                  0x9F02, // Amount, Authorized (Numeric)
                  0x9F03, // Amount, Other (Numeric)
                  0x82,   // Application Interchange Profile (AIP)
                  0x9F36, // Application Transaction Counter (ATC)
                  0x9F1A, // Terminal Country Code
                  0x5F2A, // Transaction Currency Code
                  0x9A,   // Transaction Date
                  0x9C,   // Transaction Type
                  0x9F37, // Unpredictable Number
                  0x9F10  // Issuer Application Data
                };

        /// <summary>
        /// Builds the outbound request in a fixed order: common fields, a type-specific step,
        /// private fields 48 to 126, then the entry-mode-specific card data. The request object is
        /// also mutated along the way (type, processing code, local time, PAN, expiry, EMV labels),
        /// so callers see those values afterwards.
        /// </summary>
        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq transaction, MessageFormat format)
        {
            // An amount is the only field checked up front; a missing STAN, entry mode or terminal
            // id fails later with a runtime exception instead.
            if (string.IsNullOrEmpty(transaction.AmountTrxn))
            {
                throw new SOLRANEXSystemException("Transaction Data Not Set");
            }

            // Processing code 020000 is sent as a 0420 with code 000000.
            // ConvertFromExternalResponse maps a 0430 reply back to 0210/020000, so the two
            // mappings must stay in step.
            if (transaction.ProcessingCode == "020000")
            {
                transaction.MessageTypeID = "0420";
                transaction.ProcessingCode = "000000";
            }

            else if (transaction.ProcessingCode == "200000")
            {
                transaction.MessageTypeID = "0220";
                transaction.ProcessingCode = "200000";
            }

            // Overwrites any caller-supplied local time with the current local clock as
            // MMddHHmmss, which fields 7, 12, 13 and 17 below are cut from.
            transaction.DateTimeLocalTrxn = DateTime.Now.ToString("MMddHHmmss");

            // The type string is parsed as hex, so "0200" becomes 0x200, which matches how the
            // message types are written as hex literals elsewhere, such as 0x1304.
            IsoMessage message = MessageFactory.Instance.NewMessage(MessageFormat.ISO87, Convert.ToInt32(transaction.MessageTypeID, 16));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.ProcessingCode, transaction.ProcessingCode.PadLeft(6, '0'), false);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.AmountTransaction, transaction.AmountTrxn.PadLeft(12, '0'), false);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DateTimeTransmission, transaction.DateTimeLocalTrxn, false);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.SystemTraceAuditNumber, transaction.SystemTraceNr.PadLeft(6, '0'), false);
            // Takes everything after the first four characters, the HHmmss part. For example,
            // "0315142530" gives "142530" here and "0315" for fields 13 and 17.
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DateTimeLocalTransaction, transaction.DateTimeLocalTrxn.Substring(4, transaction.DateTimeLocalTrxn.Length - 4), false);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DateLocalTransaction, transaction.DateTimeLocalTrxn.Substring(0, 4), false);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DateCapture, transaction.DateTimeLocalTrxn.Substring(0, 4), false);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.POSEntryMode, transaction.POSEntryMode, false);

            // Fixed acquirer institution value; the same string is sent again in field 100.
            string P32 = "09596579524";
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.AcquirerInstitutionIdCode, P32, false);
            // The terminal id is right-padded with spaces to 16 characters here, while the
            // unpadded value is used for the database lookup below.
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CardAcceptorTerminalID, transaction.CardAcceptorTerminalID.PadRight(16, ' '), false);

            // Both the terminal id and the merchant id must be numeric strings, since
            // Convert.ToDecimal throws on anything else before any lookup happens.
            decimal terminalId = Convert.ToDecimal(transaction.CardAcceptorTerminalID);
            Common.DbPropertyLayer.Terminal terminalRow = TerminalDBHelper.GetTerminalByTerminalId(terminalId);

            decimal merchantId = Convert.ToDecimal(transaction.CardAcceptorIDcode);
            Common.DbPropertyLayer.Merchant terminalMerchantRow = MerchantDBHelper.GetMerchantByMerchantId(merchantId);

            // The looked-up rows feed fields 43, 48 and 120. Each compose method falls back to
            // blank content when either row is null.
            string P43 = ComposeP43(terminalRow, terminalMerchantRow);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CardAcceptorNameLocation, P43, false);

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CurrencyCodeTransaction, transaction.CurrencyCodeTrxn, false);

            // Only 0200, 0220 and 0420 get type-specific fields. Any other type passes through
            // with just the common and private fields.
            switch (transaction.MessageTypeID)
            {
                case "0200":
                    ConvertTransactionRequest(transaction, message);
                    break;
                case "0220":
                    ConvertRefundRequest(transaction, message);
                    break;
                case "0420":
                    ConvertReversalRequest(transaction, message);
                    break;
            }

            // Field 48 is set after the type-specific step. Nothing in those steps touches field
            // 48, so the order does not matter for it.
            string P48 = ComposeP48(terminalRow, terminalMerchantRow);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.AdditionalDataPrivate, P48, false);

            string P60 = ComposeP60();
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.ReservedNational, P60, false);

            string P61 = ComposeP61();
            // Fields 61, 100, 120 to 126 and 63 are addressed by number because no named constant
            // is used for them here.
            MessageFactory.Instance.SetMessageFieldValue(message, 61, P61, false);

            string P100 = "09596579524";
            MessageFactory.Instance.SetMessageFieldValue(message, 100, P100, false);

            string P120 = ComposeP120(terminalRow, terminalMerchantRow);
            MessageFactory.Instance.SetMessageFieldValue(message, 120, P120, false);


            string P121 = "                  P0";
            MessageFactory.Instance.SetMessageFieldValue(message, 121, P121, false);

            string P123 = ComposeP123(transaction);
            MessageFactory.Instance.SetMessageFieldValue(message, 123, P123, false);

            string P124 = ComposeP124(transaction);
            MessageFactory.Instance.SetMessageFieldValue(message, 124, P124, false);

            string P125 = "111000100103";
            MessageFactory.Instance.SetMessageFieldValue(message, 125, P125, false);

            string P126 = "201            (+385) 1 5550 123   000";
            MessageFactory.Instance.SetMessageFieldValue(message, 126, P126, false);


            // Uses only the second character of the entry mode. For example, "051" gives 5 (chip)
            // and "021" gives 2; any digit other than 2, 5 or 8 reaches the default branch and
            // throws.
            int iPosEntryMode = int.Parse(transaction.POSEntryMode.Substring(1, 1));

            switch (iPosEntryMode)
            {
                case 2:
                case 8:
                    // Track 2 must contain '=': the PAN is the part before it and the expiry is
                    // the next four characters. For example, "12345678=2512101" gives PAN
                    // "12345678" and expiry "2512".
                    transaction.PAN = transaction.Track2Data.Split('=')[0];
                    transaction.DateExpiration = transaction.Track2Data.Split('=')[1].Substring(0, 4);
                    MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.Track2Data, transaction.Track2Data, false);
                    break;

                // Chip path: the card data is parsed from the TLV in ICCardSystemRelatedData. The
                // cardholder and application details are copied onto the request, and the selected
                // tags are serialised into field 63 by MapEMV.
                case 5: //SmartCard
                    EMVInfoWrapper emvData1 = new EMVInfoPlainWrapper();
                    emvData1.LoadData(transaction.ICCardSystemRelatedData);

                    transaction.CardHolderName = emvData1.CardHolderName;
                    transaction.ApplicationID = emvData1.ApplicationID;
                    transaction.ApplicationName = emvData1.ApplicationName;
                    transaction.ApplicationLabel = emvData1.ApplicationLabel;
                    transaction.SignatureRequired = emvData1.SignatureRequired;

                    MessageFactory.Instance.SetMessageFieldValue(message, 63, MapEMV(emvData1.ExtractedTLVList, transaction.POSEntryMode), false);
                    // Track 2 from the chip overrides any track 2 supplied on the request, but
                    // only when the chip data actually has one.
                    if (emvData1.Track2Data != null)
                    {
                        transaction.Track2Data = emvData1.Track2Data;
                    }


                    // Without any track 2 data on the chip path, no field 35 is sent and PAN and
                    // expiry are left as the caller set them.
                    if ((transaction.Track2Data != null) && (transaction.Track2Data != ""))
                    {
                        MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.Track2Data, transaction.Track2Data, false);
                        transaction.PAN = transaction.Track2Data.Split('=')[0];
                        transaction.DateExpiration = transaction.Track2Data.Split('=')[1].Substring(0, 4);
                    }

                    // A caller-supplied PIN block goes into field 52 first. When the chip also
                    // carries an online PIN block and a PIN key is present, the re-encrypted block
                    // below overwrites it.
                    if (!string.IsNullOrEmpty(transaction.PINData))
                    {
                        MessageFactory.Instance.SetMessageFieldValue(message, 52, transaction.PINData, false);
                    }
                    if ((emvData1.OnlinePinBlock != null) && (emvData1.OnlinePinBlock != ""))
                    {
                        if (transaction.PINKey != null && transaction.PINKey != "")
                        {
                            // EncryptPIN calls the host for a key, so this branch adds a network
                            // round trip. Its exceptions propagate out of
                            // ConvertToExternalRequest.
                            string PIN_1 = EncryptPIN(transaction, emvData1).ToUpper();
                            MessageFactory.Instance.SetMessageFieldValue(message, 52, PIN_1, false);
                        }
                    }
                    break;
                default:
                    throw new SOLRANEXSystemException("Unkown POS Entry Mode " + transaction.POSEntryMode);
            }
            if (!string.IsNullOrEmpty(transaction.PAN))
            {
                // Normalises the PAN by upper-casing it and stripping trailing 'F' padding. For
                // example, "12345678F" becomes "12345678".
                transaction.PAN = transaction.PAN.ToUpper().TrimEnd('F');
            }

            message.CleanUpFields();

            // The length header is added after CleanUpFields, so it reflects the final field set.
            // The returned request carries both the text form and the byte buffer of the same
            // message.
            IsoMessage mesageWithCalculatedLength = calucalateLength(message);
            IsoMessageReq isoMessageRequest = new IsoMessageReq();
            isoMessageRequest.ISO = mesageWithCalculatedLength.ToString();
            isoMessageRequest.MessageBuffer = mesageWithCalculatedLength.GetBytes();
            return isoMessageRequest;

        }

        /// <summary>
        /// Builds the 9-character field 124: "000", the batch id left-padded with zeros to 3, then
        /// "000". For example, BatchID "7" gives "000007000". A blank id gives "000000000", and ids
        /// longer than 3 characters are not cut, so the field grows.
        /// </summary>
        private string ComposeP124(ExecuteTransactionReq transaction)
        {
            string P124result = string.Empty;

            string strBatchNumber = string.Empty;

            if (!string.IsNullOrWhiteSpace(transaction.BatchID))
            {
                strBatchNumber = transaction.BatchID;
            }

            P124result += "000";
            P124result += strBatchNumber.PadLeft(3, '0');
            P124result += "000";

            return P124result;

        }

        /// <summary>
        /// Builds field 124's neighbour, field 123, as two 10-character space-padded columns. The
        /// first is the STAN; the second is the retrieval reference number if present, otherwise
        /// the STAN again.
        /// </summary>
        private string ComposeP123(ExecuteTransactionReq transaction)
        {
            string P123result = string.Empty;

            string strTrxn = string.Empty;
            string strRRN = string.Empty;


            if (!string.IsNullOrWhiteSpace(transaction.SystemTraceNr))
            {
                // Both columns start as the STAN so that the second still has a value when no RRN
                // is supplied. For example, STAN "123" with no RRN gives "123" followed by 7
                // spaces, then "123" followed by 7 spaces.
                strRRN = strTrxn = transaction.SystemTraceNr;
            }

            if (!string.IsNullOrWhiteSpace(transaction.RetrievalRefNr))
            {
                strRRN = transaction.RetrievalRefNr;
            }
            P123result += strTrxn.PadRight(10, ' ');
            P123result += strRRN.PadRight(10, ' ');

            return P123result;

        }

        /// <summary>
        /// Builds field 120 as the merchant's first address line, space-padded to 25 characters,
        /// followed by "0000". city is never assigned, so only the address contributes.
        /// </summary>
        private string ComposeP120(Common.DbPropertyLayer.Terminal terminal, Common.DbPropertyLayer.Merchant terminalMerchant)
        {
            string p120result = string.Empty;
            string city = string.Empty;
            string address = string.Empty;

            if (terminal != null && terminalMerchant != null)
            {
                if (terminalMerchant != null && !string.IsNullOrWhiteSpace(terminalMerchant.Address1))
                {
                    address = terminalMerchant.Address1;
                }

            }

            // With a null row or a blank address the result is 25 spaces plus "0000". An address
            // longer than 25 characters is not truncated.
            p120result += string.Format("{0}{1}", city, address).PadRight(25, ' ');
            p120result += "0000";

            return p120result;
        }

        /// <summary>
        /// Field 60 is a fixed 15-character constant with no inputs.
        /// </summary>
        private string ComposeP60()
        {
            string p60result = string.Empty;
            p60result += "4430";
            p60result += "EG2";
            p60result += "0000";
            p60result += "0000";

            return p60result;
        }

        /// <summary>
        /// Field 61 repeats the field 60 constant and appends "000", giving 18 characters.
        /// </summary>
        private string ComposeP61()
        {
            string p61result = string.Empty;
            p61result += "4430";
            p61result += "EG2";
            p61result += "0000";
            p61result += "0000";
            p61result += "000";
            return p61result;
        }

        private string ComposeP48(Common.DbPropertyLayer.Terminal terminal, Common.DbPropertyLayer.Merchant terminalMerchant)
        {

            /*
             Merchant Data
              Field 48 – Contains merchant data specific to the unique acceptor of the transaction
              Bytes 1-19 ( ASCII )
              Numeric identifier for merchant
              Bytes 20-23
              Unused
              Bytes 24-27
              Unused
             */

            string result = string.Empty;
            // Uses the MerchantId from the merchant row, not the request's CardAcceptorIDcode, and
            // leaves it blank if either row is missing.
            string merchantId = string.Empty;
            if (terminal != null && terminalMerchant != null)
            {
                merchantId = terminalMerchant.MerchantId.ToString();
            }

            // 19-character space-padded id plus two "0000" groups gives the 27 bytes described
            // above, as long as the id has at most 19 characters.
            result += merchantId.PadRight(19, ' ');
            result += "0000";
            result += "0000";

            return result;
        }

        /// <summary>
        /// Builds the 40-character field 43: the merchant name padded to 22, a 13-space block
        /// (businessName2 is never filled), 3 spaces and "EG". A name longer than 22 characters is
        /// not cut, which shifts the remaining columns.
        /// </summary>
        private string ComposeP43(Common.DbPropertyLayer.Terminal terminal, Common.DbPropertyLayer.Merchant terminalMerchant)
        {
            string p43result = string.Empty;
            string businessName = string.Empty;
            string businessName2 = string.Empty;

            if (terminal != null && terminalMerchant != null)
            {
                if (terminalMerchant != null && !string.IsNullOrWhiteSpace(terminalMerchant.MerchantName))
                {
                    businessName = terminalMerchant.MerchantName;
                }
            }

            p43result += businessName.PadRight(22, ' ');
            p43result += businessName2.PadRight(13, ' ');
            p43result += string.Empty.PadRight(3, ' ');
            p43result += "EG";

            return p43result;
        }

        /// <summary>
        /// Serialises selected EMV tags into field 63 as three marked sections ("! B2", "! B3", "!
        /// B4") behind a "&amp; " header carrying the total length. Each tag is appended only if
        /// found. Some tags have zero fillers when absent, but others are simply omitted, so the
        /// section lengths vary with the card data.
        /// </summary>
        private string MapEMV(List<TLVObject> ExtractedTLVList, string POSEntrymode)
        {
            // The lookup returns the first TLV whose tag string matches exactly, so tag strings
            // must use the same upper-case hex form as the literals below.
            Func<string, TLVObject> findTag = tag => ExtractedTLVList.FirstOrDefault(x => x.TagStr == tag);

            string emvResult = "! B200158 7FF90000";

            TLVObject cryptogramInfo = findTag("9F27");
            if (cryptogramInfo != null)
            {
                emvResult += cryptogramInfo.Value;
            }

            TLVObject tvr = findTag("95");
            if (tvr != null)
            {
                // The TVR is left-padded with zeros to 10 hex characters; the amounts below are
                // padded to 12 digits.
                emvResult += tvr.Value.PadLeft(10, '0');
            }

            TLVObject cryptogram = findTag("9F26");
            if (cryptogram != null)
            {
                emvResult += cryptogram.Value;
            }

            TLVObject amountAuthorized = findTag("9F02");
            if (amountAuthorized != null)
            {
                emvResult += amountAuthorized.Value.PadLeft(12, '0');
            }

            TLVObject amountOther = findTag("9F03");
            if (amountOther != null)
            {
                emvResult += amountOther.Value.PadLeft(12, '0');
            }
            else
            {
                emvResult += "000000000000";
            }

            TLVObject aip = findTag("82");
            if (aip != null)
            {
                emvResult += aip.Value;
            }

            TLVObject atc = findTag("9F36");
            if (atc != null)
            {
                emvResult += atc.Value;
            }

            TLVObject terminalCountry = findTag("9F1A");
            if (terminalCountry != null)
            {
                // The country code is appended twice after its leading zeros are stripped. For
                // example, a value of "0123" adds "123123".
                emvResult += terminalCountry.Value.TrimStart('0') + terminalCountry.Value.TrimStart('0');
            }

            TLVObject transactionDate = findTag("9A");
            if (transactionDate != null)
            {
                emvResult += transactionDate.Value;
            }

            TLVObject transactionType = findTag("9C");
            if (transactionType != null)
            {
                emvResult += transactionType.Value;
            }

            TLVObject unpredictableNumber = findTag("9F37");
            if (unpredictableNumber != null)
            {
                emvResult += unpredictableNumber.Value;
            }

            TLVObject issuerAppData = findTag("9F10");
            if (issuerAppData != null)
            {
                // Issuer application data is written as a 4-digit length followed by the value
                // right-padded with '0' to 64. For example, a 36-character value gives "0036", the
                // value, then 28 zeros.
                emvResult += issuerAppData.Value.Length.ToString().PadLeft(4, '0') + issuerAppData.Value.PadRight(64, '0');
            }

            emvResult += "! B300080 4F00";

            TLVObject interfaceDeviceSerial = findTag("9F1E");
            if (interfaceDeviceSerial != null)
            {
                // Tag 9F1E holds hex; it is converted to bytes and appended as ASCII text. When
                // the tag is absent, eight '0' characters stand in.
                emvResult += Encoding.ASCII.GetString(HexConverter.StringToByteArray(interfaceDeviceSerial.Value));
            }
            else
            {
                emvResult += "00000000";
            }

            TLVObject terminalCapabilities = findTag("9F33");
            if (terminalCapabilities != null)
            {
                // The terminal capabilities value is right-padded with zeros to 8 characters and
                // followed by a fixed run of twelve zeros.
                emvResult += terminalCapabilities.Value.PadRight(8, '0');
            }

            emvResult += "000000000000";

            TLVObject terminalType = findTag("9F35");
            if (terminalType != null)
            {
                emvResult += terminalType.Value;
            }

            TLVObject appVersion = findTag("9F09");
            if (appVersion != null)
            {
                emvResult += appVersion.Value.PadLeft(4, '0');
            }
            else
            {
                emvResult += "0000";
            }

            TLVObject cvmResults = findTag("9F34");
            if (cvmResults != null)
            {
                // CVM results appear twice: here left-padded to 6 characters, and raw in the B4
                // section below, each with a "000000" fallback.
                emvResult += cvmResults.Value.PadLeft(6, '0');
            }
            else
            {
                emvResult += "000000";
            }

            TLVObject dedicatedFileName = findTag("84");
            if (dedicatedFileName != null)
            {
                // The dedicated file name uses the same length-prefix scheme as 9F10, padded to 32
                // characters.
                emvResult += dedicatedFileName.Value.Length.ToString().PadLeft(4, '0') + dedicatedFileName.Value.PadRight(32, '0');
            }

            emvResult += "! B400020 ";
            // Writes the entry mode, then the same mode without leading zeros, then "0". For
            // example, "051" becomes "051510".
            emvResult += POSEntrymode + POSEntrymode.TrimStart('0') + "0";

            TLVObject panSequence = findTag("5F34");
            if (panSequence != null)
            {
                emvResult += panSequence.Value;
            }

            TLVObject cvmResultsRaw = findTag("9F34");
            if (cvmResultsRaw != null)
            {
                emvResult += cvmResultsRaw.Value;
            }
            else
            {
                emvResult += "000000";
            }

            emvResult += "    0 ";

            string emvHeader = "& 00005";
            // The 5-digit length counts the body, the 7-character header start and the 5 length
            // digits themselves, so it equals the length of the whole returned string. For
            // example, a 300-character body gives "& 0000500312".
            int totalLength = emvResult.Length + emvHeader.Length + 5;
            emvHeader += totalLength.ToString().PadLeft(5, '0');

            return emvHeader + emvResult;
        }

        /// <summary>
        /// Adds the 0220 fields. It runs before the entry-mode switch, so DateExpiration here is
        /// the value the caller supplied, not the one later parsed from track 2.
        /// </summary>
        private void ConvertRefundRequest(ExecuteTransactionReq transaction, IsoMessage message)
        {
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DateExpiration, transaction.DateExpiration, false);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.MerchantType, transaction.MerchantType.PadLeft(4, '0'), false);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.TransactionReferenceData, transaction.SystemTraceNr.PadLeft(12, '0'), false);
            // The retrieval reference number is zero-padded to 6 characters and sent as the
            // approval code; a longer value is not cut.
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.ApprovalCode, transaction.RetrievalRefNr.PadLeft(6, '0'), false);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.ActionCode, "00", false);


        }

        /// <summary>
        /// Adds the 0420 fields and the field 90 original-data element. The accounting date is the
        /// MMdd part of the local time set in ConvertToExternalRequest.
        /// </summary>
        private void ConvertReversalRequest(ExecuteTransactionReq transaction, IsoMessage message)
        {
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DateAccounting, transaction.DateTimeLocalTrxn.Substring(0, 4), false);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.TransactionReferenceData, transaction.SystemTraceNr.PadLeft(12, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.ApprovalCode, transaction.RetrievalRefNr.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.ActionCode, "00");
            string p90Value = ComposeP90(transaction);
            MessageFactory.Instance.SetMessageFieldValue(message, 90, p90Value);

        }

        /// <summary>
        /// Builds field 90 as "0200", the STAN padded to 12, the current time as yyMMddHHmmss, and
        /// an optional capture date. The result is then right-padded with '0' to 42 characters.
        /// </summary>
        private String ComposeP90(ExecuteTransactionReq transaction)
        {
            string result = string.Empty;
            result += "0200";
            result += transaction.SystemTraceNr.PadLeft(12, '0');
            result += DateTime.Now.ToString("yyMMddHHmmss");
            if (!string.IsNullOrWhiteSpace(transaction.DateCapture))
            {
                // PadLeft(6) pads with spaces, not zeros. For example, capture date "0315" adds
                // two spaces then "0315", giving 34 characters before the final zero padding to
                // 42.
                result += transaction.DateCapture.PadLeft(6);
            }

            result = result.PadRight(42, '0');

            return result;
        }

        /// <summary>
        /// Adds the 0200 fields: the STAN zero-padded to 12 as reference data, and the merchant
        /// type zero-padded to 4.
        /// </summary>
        private void ConvertTransactionRequest(ExecuteTransactionReq transaction, IsoMessage message)
        {
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.TransactionReferenceData, transaction.SystemTraceNr.PadLeft(12, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.MerchantType, transaction.MerchantType.PadLeft(4, '0'));
        }

        /// <summary>
        /// Fills a network-management message from UTC timestamps and request fields. Field 24
        /// takes the function code, and reference data is the STAN followed by six zeros.
        /// </summary>
        private void ConvertNetworkRequest(ExecuteTransactionReq transaction, IsoMessage message)
        {
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DateTimeTransmission, DateTime.UtcNow.ToString("yyMMddHHmm"));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.SystemTraceAuditNumber, transaction.SystemTraceNr);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DateTimeLocalTransaction, DateTime.UtcNow.ToString("yyMMddHHmmss"));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DateCapture, transaction.DateCapture.PadLeft(4, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, 24, transaction.FunctionCode);

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.TransactionReferenceData, transaction.SystemTraceNr + "000000");

            // The terminal id is zero-padded on the left to 8 characters here, unlike the
            // 16-character space padding used in ConvertToExternalRequest.
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CardAcceptorTerminalID, transaction.CardAcceptorTerminalID.PadLeft(8, '0'));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CardAcceptorIDcode, transaction.CardAcceptorIDcode.PadRight(15, ' '));

            if (!string.IsNullOrEmpty(transaction.SecurityRelatedControlInfo))
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.SecurityRelatedControlInfo, transaction.SecurityRelatedControlInfo);

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.ReservedPrivate, transaction.versions);
        }

        /// <summary>
        /// Fills a file-management message. It uses the same header fields as the network request,
        /// plus the message number (padded to 8), the data record and the file name when present.
        /// </summary>
        private void ConvertFileManagementRequest(ExecuteTransactionReq transaction, IsoMessage message)
        {
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DateTimeTransmission, DateTime.UtcNow.ToString("yyMMddHHmm"));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.SystemTraceAuditNumber, transaction.SystemTraceNr);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DateTimeLocalTransaction, DateTime.UtcNow.ToString("yyMMddHHmmss"));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DateCapture, transaction.DateCapture.PadLeft(4, '0'));

            if (!string.IsNullOrEmpty(transaction.FunctionCode))
                MessageFactory.Instance.SetMessageFieldValue(message, 24, transaction.FunctionCode);

            // The acquirer institution field is filled with the function code here, the same value
            // as field 24.
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.AcquirerInstitutionIdCode, transaction.FunctionCode);

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.TransactionReferenceData, transaction.SystemTraceNr + "000000");

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CardAcceptorTerminalID, transaction.CardAcceptorTerminalID.PadLeft(8, '0'));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CardAcceptorIDcode, transaction.CardAcceptorIDcode.PadRight(15, ' '));

            if (!string.IsNullOrEmpty(transaction.SecurityRelatedControlInfo))
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.SecurityRelatedControlInfo, transaction.SecurityRelatedControlInfo);

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.ReservedPrivate, transaction.versions);

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.Action, transaction.MsgNr.PadLeft(8, '0'));

            if (!string.IsNullOrEmpty(transaction.DataRecord))
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DataRecord, transaction.DataRecord);

            if (!string.IsNullOrEmpty(transaction.Filename))
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.FileName, transaction.Filename);
        }

        /// <summary>
        /// Fills a settlement message from SettlementData: credit and debit counts padded to 10,
        /// amounts padded to 16, the net amount padded to 17, and optional payment counts.
        /// </summary>
        private void ConvertSttlementRequest(ExecuteTransactionReq transaction, IsoMessage message)
        {
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.SystemTraceAuditNumber, transaction.SystemTraceNr.PadLeft(6, '0'));

            if (!string.IsNullOrEmpty(transaction.SettlementData.MessageAuthentication))
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.MessageAuthenticationCode, transaction.SettlementData.MessageAuthentication.PadLeft(8, '0'));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DateCapture, transaction.DateCapture.PadLeft(4, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CardAcceptorTerminalID, transaction.CardAcceptorTerminalID.PadLeft(8, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CardAcceptorIDcode, transaction.CardAcceptorIDcode.PadRight(15, ' '));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CountCredits, transaction.SettlementData.CreditNumber.ToString().PadLeft(10, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CreditAmount, transaction.SettlementData.CreditAmount.ToString().PadLeft(16, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CreditReversalAmount, transaction.SettlementData.CreditReversalAmount.ToString().PadLeft(16, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CountCreditsReversal, transaction.SettlementData.CreditReverseNo.ToString().PadLeft(10, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DebitAmount, transaction.SettlementData.DebtAmount.ToString().PadLeft(16, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DebitReversalAmount, transaction.SettlementData.DebtReversalAmount.ToString().PadLeft(16, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CountDebits, transaction.SettlementData.DebitNumber.ToString().PadLeft(10, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CountDebitsReversal, transaction.SettlementData.DebitReverseNo.ToString().PadLeft(10, '0'));

            MessageFactory.Instance.SetMessageFieldValue(message, 24, transaction.FunctionCode.PadLeft(3, '0'));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.NetSettlementAmount, transaction.SettlementData.NetAmount.ToString().PadLeft(17, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.AcquirerInstitutionIdCode, transaction.FunctionCode);

            if (!string.IsNullOrEmpty(transaction.ExtendedPAN))
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.ExtendedPAN, transaction.ExtendedPAN);

            if (transaction.SettlementData.PayNo != null)
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CountPayments, transaction.SettlementData.PayNo.ToString().PadLeft(10, '0'));

            if (transaction.SettlementData.PayReverseNo != null)
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CountPaymentsReversal, transaction.SettlementData.PayReverseNo.ToString().PadLeft(10, '0'));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CurrencyCodeSettlement, transaction.CurrencyCodeTrxn.PadLeft(3, '0'));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.ReservedPrivate2, transaction.SettlementData.RedemptionNumber.ToString());

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.TransactionReferenceData, transaction.SystemTraceNr + "000000");

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.SecurityRelatedControlInfo, transaction.SecurityRelatedControlInfo);

            // The transmission time drops the last two characters of the local time. For example,
            // a 12-character yyMMddHHmmss value loses its seconds.
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DateTimeTransmission, transaction.DateTimeLocalTrxn.Substring(0, transaction.DateTimeLocalTrxn.Length - 2));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DateTimeLocalTransaction, transaction.DateTimeLocalTrxn);
            MessageFactory.Instance.SetMessageFieldValue(message, 54, transaction.SettlementData.AdditionalAmounts);
        }

        /// <summary>
        /// Obtains a key from the host, 3DES-decrypts the request's PIN key with it, then
        /// 3DES-encrypts the chip's online PIN block under that decrypted key. The result becomes
        /// field 52 after upper-casing by the caller.
        /// </summary>
        private string EncryptPIN(ExecuteTransactionReq transaction, EMVInfoWrapper swipeEmvData)
        { 
            try
            {
                string keyEncryption = GetEncryptionKeysFromHost(transaction);

                String decryptedPINKey = DUKPTDecrypter.Dcrypt3DES(keyEncryption, transaction.PINKey);

                LogManager.LogMessage("set online PIN", Framework.LogEntryType.Debug);

                string serverPIN = DUKPTDecrypter.Encrypt3DES(swipeEmvData.OnlinePinBlock, decryptedPINKey);
                return serverPIN;
            }
            catch (Exception ex)
            {
                // Failures are logged against the communication log id and rethrown, so
                // ConvertToExternalRequest fails as a whole.
                LogManager.LogException(ex, CommunicationLogId);
                throw ex;
            }
        }

        /// <summary>
        /// Copies every reply field that is present onto the internal response, resolves the action
        /// code description, builds a full timestamp, and finally maps reversal and refund reply
        /// types back to the codes the caller sent.
        /// </summary>
        public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
        {
            // The cast throws if the reply is not an IsoMessage.
            IsoMessage isoResponse = (IsoMessage)externalResponse;

            internalResponse.MessageTypeID = isoResponse.TypeStr;


            if (isoResponse.GetObjectValue(ISOFields.CardAcceptorTerminalID) != null) 
                internalResponse.CardAcceptorTerminalID = isoResponse.GetObjectValue(ISOFields.CardAcceptorTerminalID).ToString();

            if (isoResponse.GetObjectValue(ISOFields.CardAcceptorIDcode) != null) 
                internalResponse.CardAcceptorIDcode = isoResponse.GetObjectValue(ISOFields.CardAcceptorIDcode).ToString();

            // The replacement amounts field is stored as field63 on the internal response, while
            // the actual field 63 is read into ICCardSystemRelatedData further down.
            if (isoResponse.GetObjectValue(ISOFields.ReplacementAmounts) != null) internalResponse.field63 = isoResponse.GetObjectValue(ISOFields.ReplacementAmounts).ToString();

            if (isoResponse.GetObjectValue(ISOFields.SecurityRelatedControlInfo) != null) 
                internalResponse.SecurityRelatedControlInfo = isoResponse.GetObjectValue(ISOFields.SecurityRelatedControlInfo).ToString();

            if (isoResponse.GetObjectValue(ISOFields.ReservedPrivate) != null) 
                internalResponse.versions = isoResponse.GetObjectValue(ISOFields.ReservedPrivate).ToString();

            if (isoResponse.GetObjectValue(ISOFields.DataRecord) != null) 
                internalResponse.DataRecord = isoResponse.GetObjectValue(ISOFields.DataRecord).ToString();

            if (isoResponse.GetObjectValue(ISOFields.DateAction) != null) 
            internalResponse.DateAction = isoResponse.GetObjectValue(ISOFields.DateAction).ToString();

            if (isoResponse.GetObjectValue(ISOFields.FileName) != null) 
                internalResponse.Filename = isoResponse.GetObjectValue(ISOFields.FileName).ToString();

            if (isoResponse.GetObjectValue(ISOFields.ProcessingCode) != null) internalResponse.ProcessingCode = isoResponse.GetObjectValue(ISOFields.ProcessingCode).ToString();
            if (isoResponse.GetObjectValue(24) != null) internalResponse.FunctionCode = isoResponse.GetObjectValue(24).ToString();


            if (isoResponse.GetObjectValue(ISOFields.ApprovalCode) != null)
            {
                internalResponse.ApprovalCode = isoResponse.GetObjectValue(ISOFields.ApprovalCode).ToString();

            }


            if (isoResponse.GetObjectValue(ISOFields.ActionCode) != null)
            {
                internalResponse.ActionCode = isoResponse.GetObjectValue(ISOFields.ActionCode).ToString();

                try
                {
                    // Non-numeric action codes make TryParse fail for every entry, so no match is
                    // found and Message becomes empty. Lookup errors are logged and do not stop
                    // the conversion.
                    var resCode = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => int.TryParse(internalResponse.ActionCode, out int code) && t.Code == code);

                    internalResponse.Message = resCode == null ? "" : resCode.Description;
                }
                catch (Exception ex)
                {
                    LogManager.LogException(ex, CommunicationLogId);
                }
            }

            if (isoResponse.GetObjectValue(ISOFields.SystemTraceAuditNumber) != null) 
                internalResponse.SystemTraceNr = isoResponse.GetObjectValue(ISOFields.SystemTraceAuditNumber).ToString();

            if (isoResponse.GetObjectValue(ISOFields.TransactionReferenceData) != null) 
                internalResponse.RetrievalRefNr = isoResponse.GetObjectValue(ISOFields.TransactionReferenceData).ToString();

            if (isoResponse.GetObjectValue(ISOFields.DateTimeLocalTransaction) != null)
            {
                if (isoResponse.MessageFormat == MessageFormat.ISO87)
                {
                    // ISO87 replies carry only HHmmss in this field, matching the request, so
                    // today's yyMMdd is prefixed to form yyMMddHHmmss.
                    internalResponse.DateTimeLocalTrxn = DateTime.Now.ToString("yyMMdd");
                    internalResponse.DateTimeLocalTrxn += isoResponse.GetObjectValue(ISOFields.DateTimeLocalTransaction).ToString();
                }
                else
                {
                    internalResponse.DateTimeLocalTrxn = isoResponse.GetObjectValue(ISOFields.DateTimeLocalTransaction).ToString();
                    // For other formats the retrieval reference number is rebuilt from the
                    // approval code zero-padded to 12, replacing the value taken from reference
                    // data above.
                    internalResponse.RetrievalRefNr = internalResponse.ApprovalCode.PadLeft(12, '0');
                }
            }

            try
            {
                // A missing or malformed timestamp is only logged, leaving DateTime at its
                // previous value.
                internalResponse.DateTime = DateTime.ParseExact(internalResponse.DateTimeLocalTrxn, "yyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);

            }
            catch (Exception ex)
            {
                LogManager.LogException(ex, CommunicationLogId);
                
            }


            if (isoResponse.GetObjectValue(63) != null)
            {
                internalResponse.ICCardSystemRelatedData = isoResponse.GetObjectValue(63).ToString();
            }

            // Reverses the outbound mapping so the caller sees a 0210: a 0430 reply goes back to
            // processing code 020000, and a 200000 reply gets type 0210.
            if (internalResponse.MessageTypeID == "0430")
            {
                internalResponse.MessageTypeID = "0210";
                internalResponse.ProcessingCode = "020000";
            }
            else if (internalResponse.ProcessingCode == "200000")
            {
                internalResponse.MessageTypeID = "0210";
                internalResponse.ProcessingCode = "200000";
            }
        }

        #region Batch



        /// <summary>
        /// Uploads a batch whose DATA is a '?'-terminated list of packets, sending one ISO93
        /// message per packet on one connection. It stops at the first reply whose field 39 is not
        /// "300". The STAN advances by one for each accepted packet.
        /// </summary>
        public override BatchResponseModel SendBatchData(BatchUploadModel batchData)
        {
            HostsCommunicator hc = Host;
            
            hc.Connect();
            int stan = int.Parse(batchData.STAN);
           
            // Trimming trailing '?' first avoids an empty last packet. For example, "A?B?C?" gives
            // packets A, B and C, and each is sent with "?" re-appended.
            string[] pkts = batchData.DATA.TrimEnd('?').Split('?');
            for (int i = 0; i < pkts.Length; i++)
            {
                string nii = "301";
                // Field 24 is "301" for every packet except the last, which gets "300". A
                // single-packet batch therefore sends only "300".
                if (i == (pkts.Length - 1))
                    nii = "300";

                IsoMessage batchMessage = MessageFactory.Instance.NewMessage(MessageFormat.ISO93, 0x1304);

                MessageFactory.Instance.SetMessageFieldValue(batchMessage, ISOFields.DateTimeTransmission, batchData.LocalTransTime.Substring(0, 10), false);
                MessageFactory.Instance.SetMessageFieldValue(batchMessage, ISOFields.SystemTraceAuditNumber, stan.ToString().PadLeft(6, '0'), false);
                MessageFactory.Instance.SetMessageFieldValue(batchMessage, ISOFields.DateTimeLocalTransaction, batchData.LocalTransTime, false);
                MessageFactory.Instance.SetMessageFieldValue(batchMessage, ISOFields.DateCapture, batchData.CaptureDate.PadLeft(4, '0'), false);
                MessageFactory.Instance.SetMessageFieldValue(batchMessage, 24, nii, false);
                // The same STAN appears three ways: 6 digits as the audit number, 6 digits plus
                // six zeros as reference data, and zero-padded to 8 as the action field.
                MessageFactory.Instance.SetMessageFieldValue(batchMessage, ISOFields.TransactionReferenceData, stan.ToString().PadLeft(6, '0') + "000000", false);
                MessageFactory.Instance.SetMessageFieldValue(batchMessage, ISOFields.CardAcceptorTerminalID, batchData.TerminalID.PadLeft(8, '0'), false);
                MessageFactory.Instance.SetMessageFieldValue(batchMessage, ISOFields.CardAcceptorIDcode, batchData.MerchantID.PadRight(15, ' '), false);
                MessageFactory.Instance.SetMessageFieldValue(batchMessage, ISOFields.ReservedPrivate, batchData.Versions, false);
                MessageFactory.Instance.SetMessageFieldValue(batchMessage, ISOFields.Action, stan.ToString().PadLeft(8, '0'), false);
                MessageFactory.Instance.SetMessageFieldValue(batchMessage, ISOFields.DataRecord, pkts[i] + "?", false);
                MessageFactory.Instance.SetMessageFieldValue(batchMessage, ISOFields.FileName, "TRANSACTION", false);

                IsoMessageReq isoMessageRequest = new IsoMessageReq();
                isoMessageRequest.ISO = batchMessage.ToString();
                isoMessageRequest.MessageBuffer = batchMessage.GetBytes();

                IsoMessage batchResMessage =(IsoMessage)hc.SendMessageOnConnected(isoMessageRequest);

                // Only a field 39 of "300" counts as success. Any other code returns immediately
                // with that code and the STAN of the rejected packet, skipping the remaining
                // packets and the Disconnect call.
                if((batchResMessage.GetField(39) != null)
                    && (batchResMessage.GetField(39).Value.ToString() == "300"))
                {
                    stan++;
                }
                else
                {
                    return new BatchResponseModel() { 
                        ResponseCode = int.Parse(batchResMessage.GetField(39).Value.ToString()),
                        LastStan = stan };
                }
            } 

            //Close Communication 
            hc.Disconnect();
            
            // A response code of 0 here means every packet was accepted; LastStan is then one past
            // the last STAN used.
            return new BatchResponseModel() { ResponseCode = 0, LastStan = stan };
        }

        #endregion Batch

        #region Dummy

        /// <summary>
        /// Returns an empty IsoMessage without using its arguments.
        /// </summary>
        public override IsoMessage SendBatch(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage res = new IsoMessage();
            return res;
        }
        #endregion Dummy

        #region Settlemnt
        /// <summary>
        /// Creates a message of the settlement model's type (parsed as hex) but sets no fields on
        /// it.
        /// </summary>
        public override IsoMessage ConvertSettlementModelToISO(SettlementModel settlement, MessageFormat format)
        {
            IsoMessage message = MessageFactory.Instance.NewMessage(MessageFormat.ISO87, Convert.ToInt32(settlement.MessageTypeID, 16));

            return message;
        }

        #endregion Settlemnt

        #region Calculate Length
        /// <summary>
        /// Prefixes the header with the message's text length as 4 hex digits and a backslash. For
        /// example, 300 characters gives "012C\" before the existing header.
        /// </summary>
        private IsoMessage calucalateLength(IsoMessage message)
        {
            //Calculate Length
            string stringLength = message.ToString().Length.ToString("X").PadLeft(4, '0');
            // The four-character length string is always even, so HexStringToString does not throw
            // here.
            message.IsoHeader = HexStringToString(stringLength) + @"\" + message.IsoHeader;
            return message;
        }

        /// <summary>
        /// Rejects null or odd-length input with an ArgumentException, then appends the input two
        /// characters at a time into the result.
        /// </summary>
        private string HexStringToString(string hexString)
        {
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

        #endregion
        #region EcutoverRefuncing
        /// <summary>
        /// Starts a background task that creates one TcpClient and a System.Timers.Timer. Each tick
        /// calls OnTimedEventForEco with that client. The interval is in milliseconds, and the task
        /// ends as soon as the timer is enabled.
        /// </summary>
        public void StartTCPClientECO(Double selreliaEcoTimerInterval, string serverHostIp, string serverHostPort)
        {
            var task = Task.Factory.StartNew(() =>
            {
                TcpClient tcpclnt = new TcpClient();
                try
                {
                    System.Timers.Timer t = new System.Timers.Timer();
                    LogManager.LogMessage("ECO Message Connecting.....", Framework.LogEntryType.Debug);
                    t.Elapsed += new System.Timers.ElapsedEventHandler((sender, e) => OnTimedEventForEco(sender, e, tcpclnt, serverHostIp, serverHostPort));

                    t.Interval = selreliaEcoTimerInterval;
                    t.Enabled = true;

                }
                catch (Exception e)
                {
                    LogManager.LogException(e, 0);
                }
            });

        }

        /// <summary>
        /// Connects if needed, sends a fixed ASCII frame containing a month-and-day sequence
        /// number, reads up to 100 bytes of reply, and closes the client if the host returns zero
        /// bytes. Exceptions are not caught here.
        /// </summary>
        private void OnTimedEventForEco(Object sender, System.Timers.ElapsedEventArgs e, TcpClient tcpclnt, string serverHostIp, string serverHostPort)
        {

            if (tcpclnt.Connected == false)
            {
                // The new client replaces only this method's parameter, not the client captured by
                // the timer handler.
                tcpclnt = new TcpClient();
                tcpclnt.Connect(serverHostIp, Convert.ToInt32(serverHostPort));
            }

            // Concatenates month and day without padding each part, then left-pads to 4. For
            // example, March 5 gives "35", then "0035", and December 25 gives "1225".
            string Sequenceno = DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString();
            Sequenceno = Sequenceno.PadLeft(4, '0');
            // The frame is a fixed prefix, the sequence number and a fixed suffix. It differs from
            // the cut-over frame only in one character of the suffix.
            String Str = "\00CISO006000060080082200000000000000400000000000000" + Sequenceno + "093912001421301";

            Stream stm = tcpclnt.GetStream();

            ASCIIEncoding ascii = new ASCIIEncoding();
            Byte[] ba = ascii.GetBytes(Str);
            LogManager.LogMessage("ECO Message Transmitting.....", Framework.LogEntryType.Debug);

            stm.Write(ba, 0, ba.Length);
            LogManager.LogMessage("Eco Message transmitted " + Str, Framework.LogEntryType.Debug);

            byte[] buffer = new byte[100];
            int retByt = stm.Read(buffer, 0, 100);

            LogManager.LogMessage(Convert.ToString(buffer), Framework.LogEntryType.Debug);

            if (retByt == 0)
                tcpclnt.Close();


        }
        #endregion

        #region cutOverRefunding

        /// <summary>
        /// Starts a background timer that calls OnTimedEventForCutOver every interval, in
        /// milliseconds. Unlike the echo routine, no connection is shared; each send opens its own.
        /// </summary>
        public void StartTCPClientCutOver(Double selreliaCutOverTimerInterval, string serverHostIp, string serverHostPort)
        {
            var task = Task.Factory.StartNew(() =>
            {

                try
                {
                    System.Timers.Timer t = new System.Timers.Timer();
                    t.Elapsed += new System.Timers.ElapsedEventHandler((sender, e) => OnTimedEventForCutOver(sender, e, serverHostIp, serverHostPort));

                    t.Interval = selreliaCutOverTimerInterval;
                    t.Enabled = true;

                }
                catch (Exception e)
                {
                    LogManager.LogException(e, 0);
                }


            });

        }

        private void OnTimedEventForCutOver(Object sender, System.Timers.ElapsedEventArgs e, string serverHostIp, string serverHostPort)
        {
            try
            {
                String time1 = DateTime.Now.ToString("HH:mm");
                var f = time1.Split(":".ToCharArray());
                // Sends only while the local clock reads 23:59. The interval must therefore land
                // at least one tick inside that minute; for example, a 30-second interval can send
                // twice in it.
                if (Convert.ToInt32(f[0]) >= 23 && Convert.ToInt32(f[1]) >= 59)
                {


                    // Each cut-over send uses a fresh connection that is closed after one read of
                    // up to 100 bytes. Any failure is logged and the timer keeps running.
                    TcpClient tcpclnt = new TcpClient();

                    LogManager.LogMessage("CutOver Message Connecting.....", Framework.LogEntryType.Debug);
                    tcpclnt.Connect(serverHostIp, Convert.ToInt32(serverHostPort));
                    LogManager.LogMessage("CutOver Message Connected", Framework.LogEntryType.Debug);

                    string Sequenceno = DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString();
                    Sequenceno = Sequenceno.PadLeft(4, '0');
                    string Str = "\00CISO006000060080082200000000000000400000000000000" + Sequenceno + "093912001421201";

                    Stream stm = tcpclnt.GetStream();

                    ASCIIEncoding ascii = new ASCIIEncoding();
                    Byte[] ba = ascii.GetBytes(Str);
                    LogManager.LogMessage("CutOver Message Transmitting.....", Framework.LogEntryType.Debug);
                    
                    stm.Write(ba, 0, ba.Length);
                    LogManager.LogMessage("CutOver Message transmitted " + Str, Framework.LogEntryType.Debug);

                    byte[] buffer = new byte[100];
                    int retByt = stm.Read(buffer, 0, 100);

                    LogManager.LogMessage(Convert.ToString(buffer), Framework.LogEntryType.Debug);
                    tcpclnt.Close();
                }
            }
            catch (Exception ey)
            {
                LogManager.LogException(ey, 0);
            }
        }
        #endregion
        #region BatchUpload

        /// <summary>
        /// Runs a blocking accept loop on the calling thread that never returns normally. Each
        /// client gets one read of up to 256 bytes, and the data is echoed back upper-cased before
        /// the connection is closed.
        /// </summary>
        public void StartTCPListnerServer(string localIp, string localPort)
        {
            TcpListener server = null;
            try
            {
                Int32 port = Convert.ToInt32(localPort);
                IPAddress localAddr = IPAddress.Parse(localIp);

                server = new TcpListener(localAddr, port);

                // Start listening for client requests.
                server.Start();

                // Buffer for reading data
                Byte[] bytes = new Byte[256];
                // data is reset for each client; the 256-byte buffer is reused across clients, but
                // only the i bytes just read are decoded.
                String data = null;
                // Enter the listening loop.
                while (true)
                {
                    // Perform a blocking call to accept requests.
                    Console.Write("Waiting for a connection with Server... ");
                    TcpClient client = server.AcceptTcpClient();
                    data = null;
                    LogManager.LogMessage("Server Connected!", Framework.LogEntryType.Debug);
                    
                    // Get a stream object for reading and writing
                    NetworkStream stream = client.GetStream();

                    int i;
                    // Only one read is done per connection, so a message longer than 256 bytes, or
                    // split across reads, is only partly echoed.
                    if ((i = stream.Read(bytes, 0, bytes.Length)) != 0)
                    {
                        // Translate data bytes to a ASCII string.
                        data = System.Text.Encoding.ASCII.GetString(bytes, 0, i);

                        LogManager.LogMessage(string.Format("Server Received Data: {0}", data),  Framework.LogEntryType.Debug);
                        
                        // Process the data sent by the client.
                        data = data.ToUpper();

                        byte[] msg = System.Text.Encoding.ASCII.GetBytes(data);

                        // Send back a response.
                        stream.Write(msg, 0, msg.Length);
                        LogManager.LogMessage(string.Format("Server Sent Data: {0}", data), Framework.LogEntryType.Debug);

                    }

                    // Close everything.
                    client.Close();
                }
            }
            catch (SocketException e)
            {
                // Only socket errors are caught and logged; the finally block stops the listener
                // in every exit path.
                LogManager.LogMessage(string.Format("SocketException: {0}", e), Framework.LogEntryType.Debug);
            }
            finally
            {
                server.Stop();
            }
        }
        #endregion BatchUpload



        /// <summary>
        /// Accepts every request without comparing terminal and merchant.
        /// </summary>
        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq request)
        {
            return true;
        }

        /// <summary>
        /// Never requests an SMS; the returned model has IsSendSMS false whatever the inputs.
        /// </summary>
        public override Common.Message.CubeMessages.SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
        {
            return new SMSModel() { IsSendSMS = false };
        }
    }
}
