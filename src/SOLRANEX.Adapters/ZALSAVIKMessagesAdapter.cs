/*
 * Translates internal transaction requests into ISO 8583 messages for one host, and maps the
 * host's replies back into internal responses. ConvertToExternalRequest first normalises the
 * request: it pads the type, splits track 2 and rewrites one sale code into a preauthorisation. It
 * then dispatches on message type and processing code to a private builder, and serialises the
 * result as both text and bytes. The builders write derived values back onto the request,
 * including PAN, expiry and chip details read through EMVInfoPlainWrapper, so callers see them
 * afterwards. SendBatch feeds rows packed in B60 through BatchUpload over one host connection, and
 * ConvertFromExternalResponse copies reply fields, combined date-time and cached action-code text
 * back.
 */
using Common.Constants;
using Common.Exceptions;
using Common.Message.CubeMessages;
using Common.Message.IntegrationMessages;
using Framework.Manager;
using SOLRANEX.ISOEngine;
using ISOFields = SOLRANEX.ISOEngine.ISOFields;
using SOLRANEX.TLVParser;
using SOLRANEX.Utilities;
using System;
using System.Linq;
using System.Text;

namespace SOLRANEX.Adapters
{
    /// <summary>
    /// Request builders mostly send TerminalAcquirerID zero-padded on the left to 8 as
    /// CardAcceptorIdCode, and MerchantAcquirerID space-padded on the right to 15 as
    /// CardAcctIdCode. Every request builder creates its message in the ISO87APPProd format
    /// whatever format argument is passed; only ConvertSettlementModelToISO uses ISO87BINProd.
    /// </summary>
    public class ZALSAVIKMessagesAdapter : ISOMessagesAdapter
    {
        /// <summary>
        /// Tags, 23 in all, that may pass into ICCardSystemRelatedData; every chip path compares
        /// each TLV's TagInt against this list with a linear Contains and drops any tag not listed.
        /// Output order follows the card's extracted TLV list, not this array. Two-byte tags are
        /// held as one int, so an added tag must be written in that same form.
        /// </summary>
        int[] ALlowedEMVTags = new int[] { 0x82, 0x84, 0x95, 0x9a, 0x9c, 0x5f2a, 0x9f02, 0x9f03
    ,0x9f10, 0x9f1a, 0x9f26, 0x9f27, 0x9f36, 0x9f37, 0x5f34, 0x9f09, 0x9f1e, 0x9f33, 0x9f35, 0x9f41, 0x9f53, 0x9f34, 0x9f6e};


        /// <summary>
        /// Entry point for outgoing requests, and it mutates the passed request. Dispatch is by
        /// MessageTypeID and then ProcessingCode. An unknown combination, or an MT0200 or MT0100
        /// request without AmountTrxn, throws SOLRANEXSystemException before any message is
        /// serialised.
        /// </summary>
        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq transaction, MessageFormat format)
        {
            // MessageTypeID is read as hexadecimal, so a type written "0200" becomes 0x200, that
            // is 512. A value with non-hex characters makes Convert.ToInt32 throw FormatException
            // before any other check runs.
            IsoMessage message = MessageFactory.Instance.NewMessage(MessageFormat.ISO87APPProd, Convert.ToInt32(transaction.MessageTypeID, 16));
            // Padding comes after the hex parse above but before every comparison below, so a
            // short type such as "904" becomes "0904" and matches the literal comparison further
            // down. The caller's request keeps the padded value.
            transaction.MessageTypeID = transaction.MessageTypeID.PadLeft(4, '0');
            // MT0500 requests keep Track2Data untouched. For every other type with track 2
            // present, PAN and DateExpiration are overwritten from it, whatever the caller had
            // set.
            if (!string.IsNullOrEmpty(transaction.Track2Data) && transaction.MessageTypeID != MessageTypeConstants.MT0500)
            {
                // Trailing '?' characters are stripped first so they never reach the expiry slice.
                transaction.Track2Data = transaction.Track2Data.TrimEnd('?');
                // For "1111222233334444=5566777" the PAN becomes "1111222233334444" and
                // DateExpiration "5566", the first four characters after '='. Track 2 without '='
                // gives Split a single element, so the [1] index throws IndexOutOfRangeException.
                // Fewer than four characters after '=' makes Substring throw.
                transaction.PAN = transaction.Track2Data.Split('=')[0];
                transaction.DateExpiration = transaction.Track2Data.Split('=')[1].Substring(0, 4);

            }
            // The rewrite runs before dispatch, so such a request never reaches the MT0200 branch.
            // It lands in the MT0100 branch, is built by PreauthorizationISo, and the caller's
            // request keeps the new type and code.
            if (transaction.MessageTypeID == MessageTypeConstants.MT0200 && transaction.ProcessingCode == ProcessingCodeConstants.PC200100)
            {
                transaction.MessageTypeID = MessageTypeConstants.MT0100;
                transaction.ProcessingCode = ProcessingCodeConstants.PC300000;
            }

            // Every MT0200 path pads AmountTrxn into TransactionAmount, so the amount is checked
            // before the processing code is examined. An invalid code with no amount therefore
            // reports the missing data first.
            if (transaction.MessageTypeID == MessageTypeConstants.MT0200)
            {
                if (string.IsNullOrEmpty(transaction.AmountTrxn)) throw new SOLRANEXSystemException("Transaction Data Not Set");
                if (transaction.ProcessingCode == ProcessingCodeConstants.PC200000)
                {
                    message = RefundISo(transaction, format);

                }
                else if (transaction.ProcessingCode == ProcessingCodeConstants.PC020000 || transaction.ProcessingCode == "220000")
                {
                    message = VoidISo(transaction, format);

                }
                else if (transaction.ProcessingCode == ProcessingCodeConstants.PC000000)
                {
                    message = SaleISo(transaction, format);
                }
                else if (transaction.ProcessingCode == ProcessingCodeConstants.PC002000)
                {
                    message = Installment(transaction, format);
                }
                else
                    throw new SOLRANEXSystemException("ProcessingCode Not valid");
            }
            else if (transaction.MessageTypeID == MessageTypeConstants.MT0400)
            {
                message = ReversalISo(transaction, format);

            }
            else if (transaction.MessageTypeID == MessageTypeConstants.MT0500)
            {
                message = SettlmentISo(transaction, format);

            }
            else if (transaction.MessageTypeID == MessageTypeConstants.MT0320)
            {
                message = BatchUpload(transaction, format);
            }
            else if (transaction.MessageTypeID == MessageTypeConstants.MT0800)
            {
                message = NetworkISo(transaction, format);
            }
            else if (transaction.MessageTypeID == MessageTypeConstants.MT0220)
            {
                // MT0220 splits only on processing code. PC020000 builds an offline void, and any
                // other code is built as an offline sale without a processing-code check.
                if (transaction.ProcessingCode == ProcessingCodeConstants.PC020000)
                    message = OfflineVoidISo(transaction, format);
                else
                    message = SaleOffline(transaction, format);
            }
            else if (transaction.MessageTypeID == "0904")
            {
                // The "0904" type accepts only processing code "970000"; any other code throws
                // SOLRANEXSystemException.
                if (transaction.ProcessingCode == "970000")
                {
                    message = DynamicCurrencyConversion(transaction, format);

                }
                else
                    throw new SOLRANEXSystemException("ProcessingCode Not valid");
            }
            else if (transaction.MessageTypeID == MessageTypeConstants.MT0100)
            {
                // The amount check is repeated here because requests can enter MT0100 directly as
                // well as through the rewrite above. PreauthorizationISo pads AmountTrxn exactly
                // as a sale does.
                if (string.IsNullOrEmpty(transaction.AmountTrxn)) throw new SOLRANEXSystemException("Transaction Data Not Set");
                if (transaction.ProcessingCode == ProcessingCodeConstants.PC300000)
                {
                    message = PreauthorizationISo(transaction, format);

                }
                else
                    throw new SOLRANEXSystemException("ProcessingCode Not valid");
            }
            else
                throw new SOLRANEXSystemException("Message Type ID Not valid");
            // Runs on whichever builder's message came back, just before serialisation; nothing
            // more is added to the message after this point.
            message.CleanUpFields();
            // ISO carries the message's text form and MessageBuffer its byte form, both taken from
            // the same cleaned message.
            IsoMessageReq isoMessageReq = new IsoMessageReq();
            isoMessageReq.ISO = message.ToString();
            isoMessageReq.MessageBuffer = message.GetBytes();
            return isoMessageReq;
        }

        /// <summary>
        /// A preauthorisation is built exactly as a sale by SaleISo. The only route here is MT0100
        /// with PC300000, so those are the type and code it sends.
        /// </summary>
        private IsoMessage PreauthorizationISo(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage message = SaleISo(transaction, format);
            return message;
        }
        /// <summary>
        /// Builds the currency-conversion request from a fixed IsoHeader, processing code and
        /// amount, plus the first six PAN characters and a retrieval reference made from the
        /// terminal ID and trace number. It also sends the merchant ID and a fixed ASCII cardholder
        /// message. Unlike the other builders it sets no trace, entry-mode or CardAcceptorIdCode
        /// field.
        /// </summary>
        private IsoMessage DynamicCurrencyConversion(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage message = MessageFactory.Instance.NewMessage(MessageFormat.ISO87APPProd, Convert.ToInt32(transaction.MessageTypeID, 16));
            message.IsoHeader = "6000050000";
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ProcessCode, transaction.ProcessingCode.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.TransactionAmount, transaction.AmountTrxn.PadLeft(12, '0'));


            // PAN is taken from everything before '=' in track 2 when track 2 is present;
            // otherwise the caller's PAN is used as is. A PAN shorter than six characters, or a
            // null PAN with no track 2, makes the Substring below throw.
            if (!string.IsNullOrWhiteSpace(transaction.Track2Data))
            {
                transaction.PAN = transaction.Track2Data.Split('=')[0];
            }
            string f = transaction.PAN.Substring(0, 6);
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.PAN, f);
            // The reference is TerminalAcquirerID followed by SystemTraceNr, zero-padded to fill
            // twelve characters: terminal "12345678" and trace "42" give "123456780042". PadLeft
            // never truncates, so a longer trace yields a reference over twelve characters. A
            // terminal ID longer than twelve makes the pad width negative, and PadLeft throws
            // ArgumentOutOfRangeException.
            string r = TerminalAcquirerID;
            r += transaction.SystemTraceNr.PadLeft(12 - r.Length, '0');

            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.RetrievalRefNr, r.PadLeft(12, '0'));
            // Here the merchant ID is zero-padded on the left to 15, so "98765" is sent as
            // "000000000098765".
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.CardAcctIdCode, MerchantAcquirerID.PadLeft(15, '0'));


            // The cardholder message is set as the ASCII bytes of a fixed literal rather than as a
            // string.
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.CardholderMsg, Encoding.ASCII.GetBytes("ALVAVEX"));

            return message;
        }
        /// <summary>
        /// An instalment is a full sale from SaleISo, including its entry-mode handling and
        /// exceptions, with ExtendedData set to a campaign block. The block is the local date as
        /// yyMMdd, then "1", then CampaignId space-padded on the right to six, then "0", so "AB"
        /// ends in "1AB    0" for 14 characters in all. A longer CampaignId is not cut, and a null
        /// one throws NullReferenceException at PadRight.
        /// </summary>
        private IsoMessage Installment(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage message = SaleISo(transaction, format);

            String field63 = DateTime.Now.ToString("yyMMdd");
            field63 += 1.ToString().PadLeft(1);
            field63 += transaction.CampaignId.PadRight(6, ' ');
            field63 += 0.ToString().PadLeft(1);
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ExtendedData, field63);

            return message;
        }

        /// <summary>
        /// Builds one batch-upload record from request fields. SendBatch loads each row into the
        /// request and calls this once per row; the MT0320 branch calls it directly. PAN is
        /// required and is checked before any other field is set. Most values pass through
        /// unpadded, so their format comes from the caller or the SendBatch row.
        /// </summary>
        private IsoMessage BatchUpload(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage message = MessageFactory.Instance.NewMessage(MessageFormat.ISO87APPProd, Convert.ToInt32(transaction.MessageTypeID, 16));
            if (transaction.PAN != null && transaction.PAN != string.Empty)
            {
                byte[] bcdPan = null;
                // Packed BCD holds two digits per byte, so the buffer is half the PAN length
                // rounded up: 16 digits need 8 bytes and 19 digits need 10.
                bcdPan = new byte[transaction.PAN.Length / 2 + transaction.PAN.Length % 2];
                IsoValue.ToBcd(transaction.PAN, bcdPan);
                MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.PAN, bcdPan);
            }
            else
                throw new SOLRANEXSystemException("PAN Not Set");
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ProcessCode, transaction.ProcessingCode.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.TransactionAmount, transaction.AmountTrxn.PadLeft(12, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.SystemsTraceAuditNr, transaction.SystemTraceNr.PadLeft(6, '0'));
            // DateTimeLocalTrxn is sliced as twelve characters laid out yyMMddHHmmss, the layout
            // ConvertFromExternalResponse writes back. Characters 6 to 11 give HHmmss and
            // characters 2 to 5 give MMdd. A shorter value makes Substring throw
            // ArgumentOutOfRangeException.
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.TimeLocalTrxn, transaction.DateTimeLocalTrxn.Substring(6, 6));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.DateLocalTrxn, transaction.DateTimeLocalTrxn.Substring(2, 4));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.DateExpiration, transaction.DateExpiration);
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.POSEntryMode, transaction.POSEntryMode.PadLeft(3, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.FunctionCode, transaction.FunctionCode.PadLeft(3, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.MessageReasonCode, transaction.MsgReasonCode.PadLeft(2, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.RetrievalRefNr, transaction.RetrievalRefNr);
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.AuthorizationCode, transaction.ApprovalCode);
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ActionCode, transaction.ActionCode.PadLeft(2, '0'));
            // Neither pad truncates, so a terminal ID over 8 characters or a merchant ID over 15
            // is sent at full length.
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.CardAcceptorIdCode, TerminalAcquirerID.PadLeft(8, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.CardAcctIdCode, MerchantAcquirerID.PadRight(15, ' '));
            // SendBatch has already space-padded B60 to 22, so this pad changes the value only for
            // requests arriving through the MT0320 branch of ConvertToExternalRequest.
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ReservedPrivate1withStandIn, transaction.B60.PadRight(22, ' '));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ReservedPrivate, transaction.B62);

            // ExtendedData is sent as ten bytes: a zero byte, a byte holding 8, then the first
            // eight ASCII bytes of B63 after space-padding. For "AB" that is 00 08 followed by
            // 'A', 'B' and six spaces. Only eight bytes are copied, so a longer B63 is cut; a
            // SendBatch value of "1610" plus a row value keeps just four characters of that row
            // value.
            if (transaction.B63 != null)
            {
                var arrayAscii = Encoding.ASCII.GetBytes(transaction.B63.PadRight(8, ' '));
                var withPrefex = new byte[10];
                withPrefex[1] = Convert.ToByte(8);
                Array.Copy(arrayAscii, 0, withPrefex, 2, 8);
                MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ExtendedData, withPrefex);
            }
            return message;
        }
        /// <summary>
        /// Builds an offline sale. PAN is required and BCD-packed, track 2 is optional and packed
        /// with ToBcd, and ApprovalCode is added only when not null. The middle digit of the
        /// zero-padded entry mode then chooses between chip data and the expiry date.
        /// </summary>
        private IsoMessage SaleOffline(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage message = MessageFactory.Instance.NewMessage(MessageFormat.ISO87APPProd, Convert.ToInt32(transaction.MessageTypeID, 16));
            if (transaction.PAN != null && transaction.PAN != string.Empty)
            {
                byte[] bcdPan = null;
                bcdPan = new byte[transaction.PAN.Length / 2 + transaction.PAN.Length % 2];
                IsoValue.ToBcd(transaction.PAN, bcdPan);
                MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.PAN, bcdPan);
            }
            else
                throw new SOLRANEXSystemException("PAN Not Set");
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ProcessCode, transaction.ProcessingCode.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.TransactionAmount, transaction.AmountTrxn.PadLeft(12, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.SystemsTraceAuditNr, transaction.SystemTraceNr.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.TimeLocalTrxn, transaction.DateTimeLocalTrxn.Substring(6, 6));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.DateLocalTrxn, transaction.DateTimeLocalTrxn.Substring(2, 4));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.POSEntryMode, transaction.POSEntryMode.PadLeft(3, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.FunctionCode, transaction.FunctionCode.PadLeft(3, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.MessageReasonCode, transaction.MsgReasonCode.PadLeft(2, '0'));

            // Track 2 length sets the buffer at half its length rounded up, so 37 characters need
            // 19 bytes.
            if (transaction.Track2Data != null && transaction.Track2Data != string.Empty)
            {
                byte[] bcdTrack2Data = null;
                bcdTrack2Data = new byte[transaction.Track2Data.Length / 2 + transaction.Track2Data.Length % 2];
                IsoValue.ToBcd(transaction.Track2Data, bcdTrack2Data);
                MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.TrackTwoData, bcdTrack2Data);
            }
            // Only null skips the approval code; an empty string is still set.
            if (transaction.ApprovalCode != null)
                MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.AuthorizationCode, transaction.ApprovalCode);
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.CardAcceptorIdCode, TerminalAcquirerID.PadLeft(8, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.CardAcctIdCode, MerchantAcquirerID.PadRight(15, ' '));
            // Entry mode is padded to three digits and its middle digit read. "51" becomes "051",
            // giving 5 for the chip path, while "012" gives 1 for the expiry path; any other digit
            // adds neither. A non-digit in that position makes int.Parse throw FormatException.
            int entryMode = int.Parse(transaction.POSEntryMode.PadLeft(3, '0').Substring(1, 1));
            if (entryMode == 5)
            {
                EMVInfoWrapper emvinfo = new EMVInfoPlainWrapper();
                // Chip entry requires ICC data in this builder; a null value throws
                // SOLRANEXSystemException instead of reaching LoadData.
                if (transaction.ICCardSystemRelatedData == null)
                    throw new SOLRANEXSystemException("ICCardSystemRelatedData Is empty");
                emvinfo.LoadData(transaction.ICCardSystemRelatedData);
                // Details read from the chip are copied onto the request so the caller has them
                // after the message is built.
                transaction.CardHolderName = emvinfo.CardHolderName;
                transaction.ApplicationID = emvinfo.ApplicationID;
                transaction.ApplicationName = emvinfo.ApplicationName;
                transaction.ApplicationLabel = emvinfo.ApplicationLabel;
                transaction.SignatureRequired = emvinfo.SignatureRequired;
                string Field55Content = "";
                // Each kept TLV is turned into its upper-case string form and appended in list
                // order. The joined string goes through HexConverter.StringToByteArray to become
                // the field's bytes.
                emvinfo.ExtractedTLVList.Where(e => ALlowedEMVTags.Contains(e.TagInt)).ToList().ForEach(v =>
                {
                    Field55Content += v.ToString().ToUpper();
                });
                MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ICCardSystemRelatedData,
                   HexConverter.StringToByteArray(Field55Content));
            }
            else if (entryMode == 1)
            {
                // Digit 1 sends the expiry date exactly as it stands on the request; this builder
                // never derives it from track 2.
                MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.DateExpiration, transaction.DateExpiration);
            }

            return message;
        }
        /// <summary>
        /// Builds a sale, and also serves as the base for preauthorisation and instalment. Common
        /// fields are set first. The first two digits of the zero-padded entry mode then decide how
        /// card data is attached, and an unmatched prefix throws SOLRANEXSystemException with the
        /// entry mode in its text.
        /// </summary>
        private IsoMessage SaleISo(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage message = MessageFactory.Instance.NewMessage(MessageFormat.ISO87APPProd, Convert.ToInt32(transaction.MessageTypeID, 16));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ProcessCode, transaction.ProcessingCode.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.TransactionAmount, transaction.AmountTrxn.PadLeft(12, '0'));

            // Foreign currency and foreign amount are independent, and each is added only when
            // set, so a request can carry one without the other.
            if (!string.IsNullOrWhiteSpace(transaction.ForeignCurrencyCode))
            {
                MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.CardBillingCurrencyCode, transaction.ForeignCurrencyCode.PadLeft(3, '0'));
            }

            // The amount uses its default ToString and is zero-padded to 12, so a ForeignAmount of
            // 1500 is sent as "000000001500".
            if (transaction.ForeignAmount > 0)
            {
                MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.AmountCardholderBilling, transaction.ForeignAmount.ToString().PadLeft(12, '0'));

            }

            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.SystemsTraceAuditNr, transaction.SystemTraceNr.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.POSEntryMode, transaction.POSEntryMode.PadLeft(3, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.FunctionCode, transaction.FunctionCode.PadLeft(3, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.MessageReasonCode, transaction.MsgReasonCode);
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.CardAcceptorIdCode, TerminalAcquirerID.PadLeft(8, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.CardAcctIdCode, MerchantAcquirerID.PadRight(15, ' '));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ReservedPrivate, transaction.SystemTraceNr);


            // A mode of "51" pads to "051" and switches on "05".
            switch (transaction.POSEntryMode.PadLeft(3, '0').Substring(0, 2))
            {
                // This case attaches no track 2, PIN or chip data; only the common fields above
                // are sent.
                case POSEntryModeConstants.POSEM01:
                    break;
                // Track 2 is packed with ToBcd, and PAN and DateExpiration are then re-derived
                // from it on the request. Track 2 without '=' throws at the [1] index after the
                // field is already set, so the half-built message is lost along with the
                // exception.
                case POSEntryModeConstants.POSEM02:
                case POSEntryModeConstants.POSEM80:
                    if (transaction.Track2Data != null && transaction.Track2Data != String.Empty)
                    {

                        byte[] bcdTrack2Data = null;

                        bcdTrack2Data = new byte[transaction.Track2Data.Length / 2 + transaction.Track2Data.Length % 2];

                        IsoValue.ToBcd(transaction.Track2Data, bcdTrack2Data);

                        MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.TrackTwoData, bcdTrack2Data);
                        transaction.PAN = transaction.Track2Data.Split('=')[0];
                        transaction.DateExpiration = transaction.Track2Data.Split('=')[1].Substring(0, 4);


                    }
                    // PIN data arrives as a string and is turned into the field's bytes by
                    // HexConverter.StringToByteArray.
                    if (!string.IsNullOrEmpty(transaction.PINData))
                    {
                        MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.PINData, HexConverter.StringToByteArray(transaction.PINData));
                    }

                    break;
                case POSEntryModeConstants.POSEM05:

                    EMVInfoWrapper emvinfo = new EMVInfoPlainWrapper();
                    emvinfo.LoadData(transaction.ICCardSystemRelatedData);
                    transaction.CardHolderName = emvinfo.CardHolderName;
                    transaction.ApplicationID = emvinfo.ApplicationID;
                    transaction.ApplicationName = emvinfo.ApplicationName;
                    transaction.ApplicationLabel = emvinfo.ApplicationLabel;
                    transaction.SignatureRequired = emvinfo.SignatureRequired;
                    string Field55Content = "";
                    emvinfo.ExtractedTLVList.Where(e => ALlowedEMVTags.Contains(e.TagInt)).ToList().ForEach(v =>
                    {
                        Field55Content += v.ToString().ToUpper();
                    });
                    MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ICCardSystemRelatedData,
                       HexConverter.StringToByteArray(Field55Content));
                    // Track 2 read from the chip replaces the request's track 2 when present;
                    // otherwise the caller's value is used. Here it is packed with ToBcdCustom,
                    // and PAN and expiry are not re-derived from it.
                    if (emvinfo.Track2Data != null)
                    {

                        transaction.Track2Data = emvinfo.Track2Data;

                    }

                    if (transaction.Track2Data != null && transaction.Track2Data != String.Empty)
                    {
                        byte[] bcdTrack2Data = null;

                        bcdTrack2Data = new byte[transaction.Track2Data.Length / 2 + transaction.Track2Data.Length % 2];

                        IsoValue.ToBcdCustom(transaction.Track2Data, bcdTrack2Data);

                        MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.TrackTwoData, bcdTrack2Data);
                    }

                    if (!string.IsNullOrEmpty(transaction.PINData))
                    {
                        MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.PINData, HexConverter.StringToByteArray(transaction.PINData));
                    }
                    // The order of the two PIN steps matters. Request PINData is set first, and a
                    // chip online PIN block, when present, overwrites the same field. With PINKey
                    // set, the block goes through EncryptPIN and is upper-cased; without PINKey
                    // the block string is sent unchanged.
                    if (!string.IsNullOrEmpty(emvinfo.OnlinePinBlock))
                    {
                        if (!string.IsNullOrEmpty(transaction.PINKey))
                        {
                            var pinBlock = EncryptPIN(transaction, emvinfo).ToUpper();
                            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.PINData, pinBlock);
                        }
                        else
                        {
                            //for backward compatibility
                            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.PINData, emvinfo.OnlinePinBlock);
                        }
                    }
                    break;
                default:
                    throw new SOLRANEXSystemException("Unkown POS Entry Mode " + transaction.POSEntryMode);
            }

            return message;
        }

        /// <summary>
        /// Builds an online void. The amount goes both into TransactionAmount and, padded to 12,
        /// into ReservedPrivate1withStandIn. Retrieval reference, approval code and expiry are
        /// passed as they stand on the request. With no PAN the builder throws after the common
        /// fields have been set.
        /// </summary>
        private IsoMessage VoidISo(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage message = MessageFactory.Instance.NewMessage(MessageFormat.ISO87APPProd, Convert.ToInt32(transaction.MessageTypeID, 16));

            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ProcessCode, transaction.ProcessingCode.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.TransactionAmount, transaction.AmountTrxn.PadLeft(12, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.SystemsTraceAuditNr, transaction.SystemTraceNr.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.POSEntryMode, transaction.POSEntryMode.PadLeft(3, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.FunctionCode, transaction.FunctionCode.PadLeft(3, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.MessageReasonCode, transaction.MsgReasonCode);
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.CardAcceptorIdCode, TerminalAcquirerID.PadLeft(8, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.CardAcctIdCode, MerchantAcquirerID.PadRight(15, ' '));


            // ReservedPrivate carries the trace number padded to six, the same value as
            // SystemsTraceAuditNr.
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ReservedPrivate, transaction.SystemTraceNr.PadLeft(6, '0'));
            if (transaction.PAN != null && transaction.PAN != string.Empty)
            {
                byte[] bcdPan = null;
                bcdPan = new byte[transaction.PAN.Length / 2 + transaction.PAN.Length % 2];
                IsoValue.ToBcd(transaction.PAN, bcdPan);
                MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.PAN, bcdPan);
                MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.TimeLocalTrxn, transaction.DateTimeLocalTrxn.Substring(6, 6));

            }
            else
                throw new SOLRANEXSystemException("PAN not set");
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.TimeLocalTrxn, transaction.DateTimeLocalTrxn.Substring(6, 6));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.DateLocalTrxn, transaction.DateTimeLocalTrxn.Substring(2, 4));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.DateExpiration, transaction.DateExpiration);
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.RetrievalRefNr, transaction.RetrievalRefNr);
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.AuthorizationCode, transaction.ApprovalCode);

            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ReservedPrivate1withStandIn, transaction.AmountTrxn.PadLeft(12, '0'));

            return message;

        }

        /// <summary>
        /// Builds an offline void. TransactionAmount is fixed at twelve zeros and the request
        /// amount goes into ReservedPrivate1withStandIn instead, so AmountTrxn "2500" is sent there
        /// as "000000002500". PAN is required, while ActionCode and MsgReasonCode are sent without
        /// padding.
        /// </summary>
        private IsoMessage OfflineVoidISo(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage message = MessageFactory.Instance.NewMessage(MessageFormat.ISO87APPProd, Convert.ToInt32(transaction.MessageTypeID, 16));
            if (transaction.PAN != null && transaction.PAN != string.Empty)
            {
                byte[] bcdPan = null;
                bcdPan = new byte[transaction.PAN.Length / 2 + transaction.PAN.Length % 2];
                IsoValue.ToBcd(transaction.PAN, bcdPan);
                MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.PAN, bcdPan);
            }
            else
                throw new SOLRANEXSystemException("PAN not set");
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ProcessCode, transaction.ProcessingCode.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.TransactionAmount, "000000000000");
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.SystemsTraceAuditNr, transaction.SystemTraceNr.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.TimeLocalTrxn, transaction.DateTimeLocalTrxn.Substring(6, 6));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.DateLocalTrxn, transaction.DateTimeLocalTrxn.Substring(2, 4));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.DateExpiration, transaction.DateExpiration);
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.POSEntryMode, transaction.POSEntryMode.PadLeft(3, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.FunctionCode, transaction.FunctionCode.PadLeft(3, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.MessageReasonCode, transaction.MsgReasonCode);

            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.RetrievalRefNr, transaction.RetrievalRefNr);
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.AuthorizationCode, transaction.ApprovalCode);
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ActionCode, transaction.ActionCode);
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.CardAcceptorIdCode, TerminalAcquirerID.PadLeft(8, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.CardAcctIdCode, MerchantAcquirerID.PadRight(15, ' '));

            // Uses the same middle-digit test as SaleOffline: "051" gives 5, and a non-digit
            // throws FormatException. Other digits add no chip data, and expiry is already set
            // above whatever the digit.
            int entryMode = int.Parse(transaction.POSEntryMode.PadLeft(3, '0').Substring(1, 1));
            if (entryMode == 5)
            {
                EMVInfoWrapper emvinfo = new EMVInfoPlainWrapper();
                emvinfo.LoadData(transaction.ICCardSystemRelatedData);
                transaction.CardHolderName = emvinfo.CardHolderName;
                transaction.ApplicationID = emvinfo.ApplicationID;
                transaction.ApplicationName = emvinfo.ApplicationName;
                transaction.ApplicationLabel = emvinfo.ApplicationLabel;
                transaction.SignatureRequired = emvinfo.SignatureRequired;
                string Field55Content = "";
                emvinfo.ExtractedTLVList.Where(e => ALlowedEMVTags.Contains(e.TagInt)).ToList().ForEach(v =>
                {
                    Field55Content += v.ToString().ToUpper();
                });
                MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ICCardSystemRelatedData,
                   HexConverter.StringToByteArray(Field55Content));
            }

            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ReservedPrivate1withStandIn, transaction.AmountTrxn.PadLeft(12, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ReservedPrivate, transaction.SystemTraceNr.PadLeft(6, '0'));
            return message;
        }
        /// <summary>
        /// Builds a refund in which retrieval reference, track 2, PIN and chip data are each
        /// optional. The reference is sent only when not blank, and track 2 is packed with
        /// ToBcdCustom. Unlike SaleISo, no entry mode is rejected here.
        /// </summary>
        private IsoMessage RefundISo(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage message = MessageFactory.Instance.NewMessage(MessageFormat.ISO87APPProd, Convert.ToInt32(transaction.MessageTypeID, 16));

            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ProcessCode, transaction.ProcessingCode.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.TransactionAmount, transaction.AmountTrxn.PadLeft(12, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.SystemsTraceAuditNr, transaction.SystemTraceNr.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.POSEntryMode, transaction.POSEntryMode.PadLeft(3, '0'));

            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.FunctionCode, transaction.FunctionCode.PadLeft(3, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.MessageReasonCode, transaction.MsgReasonCode);
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.CardAcceptorIdCode, TerminalAcquirerID.PadLeft(8, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.CardAcctIdCode, MerchantAcquirerID.PadRight(15, ' '));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ReservedPrivate, transaction.SystemTraceNr.PadLeft(6, '0'));
            if (!string.IsNullOrWhiteSpace(transaction.RetrievalRefNr))
            {
                MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.RetrievalRefNr, transaction.RetrievalRefNr);
            }

            if (transaction.Track2Data != null && transaction.Track2Data != String.Empty)
            {
                byte[] bcdTrack2Data = null;

                bcdTrack2Data = new byte[transaction.Track2Data.Length / 2 + transaction.Track2Data.Length % 2];

                IsoValue.ToBcdCustom(transaction.Track2Data, bcdTrack2Data);

                MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.TrackTwoData, bcdTrack2Data);
            }

            if (!string.IsNullOrEmpty(transaction.PINData))
            {
                MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.PINData, HexConverter.StringToByteArray(transaction.PINData));
            }

            // Both values must be present before LoadData is reached. Any padded entry mode not
            // starting with "05" matches no case and adds nothing.
            if (!string.IsNullOrWhiteSpace(transaction.POSEntryMode) && !string.IsNullOrWhiteSpace(transaction.ICCardSystemRelatedData))
            {
                switch (transaction.POSEntryMode.PadLeft(3, '0').Substring(0, 2))
                {
                    case "05":

                        EMVInfoWrapper emvinfo = new EMVInfoPlainWrapper();
                        emvinfo.LoadData(transaction.ICCardSystemRelatedData);
                        transaction.CardHolderName = emvinfo.CardHolderName;
                        transaction.ApplicationID = emvinfo.ApplicationID;
                        transaction.ApplicationName = emvinfo.ApplicationName;
                        transaction.ApplicationLabel = emvinfo.ApplicationLabel;
                        transaction.SignatureRequired = emvinfo.SignatureRequired;
                        string Field55Content = "";
                        emvinfo.ExtractedTLVList.Where(e => ALlowedEMVTags.Contains(e.TagInt)).ToList().ForEach(v =>
                        {
                            Field55Content += v.ToString().ToUpper();
                        });
                        MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ICCardSystemRelatedData,
                           HexConverter.StringToByteArray(Field55Content));
                        break; ;
                }
            }

            return message;

        }

        /// <summary>
        /// Builds a settlement request from the trace, terminal, merchant and BatchID fields, with
        /// the batch data carried in ExtendedData. No amount, PAN or entry mode is sent.
        /// </summary>
        private IsoMessage SettlmentISo(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage message = MessageFactory.Instance.NewMessage(MessageFormat.ISO87APPProd, Convert.ToInt32(transaction.MessageTypeID, 16));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ProcessCode, transaction.ProcessingCode.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.SystemsTraceAuditNr, transaction.SystemTraceNr.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.FunctionCode, transaction.FunctionCode.PadLeft(3, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.CardAcceptorIdCode, TerminalAcquirerID.PadLeft(8, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.CardAcctIdCode, MerchantAcquirerID.PadRight(15, ' '));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ReservedPrivate1withStandIn, transaction.BatchID);
            // B63 is right-padded with '0' characters to 90, so a 60-character value gains 30
            // zeros. A longer value is kept whole, and a null B63 throws NullReferenceException.
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ExtendedData, transaction.B63.PadRight(90, '0'));
            return message;
        }

        /// <summary>
        /// Builds a reversal without entry mode, track 2 or chip data. PAN is optional here: when
        /// present it is BCD-packed and the expiry is added with it, and when absent neither field
        /// is sent and nothing throws.
        /// </summary>
        private IsoMessage ReversalISo(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage message = MessageFactory.Instance.NewMessage(MessageFormat.ISO87APPProd, Convert.ToInt32(transaction.MessageTypeID, 16));

            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ProcessCode, transaction.ProcessingCode.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.TransactionAmount, transaction.AmountTrxn.PadLeft(12, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.SystemsTraceAuditNr, transaction.SystemTraceNr.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.FunctionCode, transaction.FunctionCode.PadLeft(3, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.MessageReasonCode, transaction.MsgReasonCode);
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.CardAcceptorIdCode, TerminalAcquirerID.PadLeft(8, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.CardAcctIdCode, MerchantAcquirerID.PadRight(15, ' '));

            if (transaction.PAN != null && transaction.PAN != string.Empty)
            {
                byte[] bcdPan = null;
                bcdPan = new byte[transaction.PAN.Length / 2 + transaction.PAN.Length % 2];
                IsoValue.ToBcd(transaction.PAN, bcdPan);
                MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.PAN, bcdPan);
                MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.DateExpiration, transaction.DateExpiration);
            }

            return message;
        }

        /// <summary>
        /// Builds a network request carrying only processing code, trace number, function code,
        /// terminal ID and merchant ID.
        /// </summary>
        private IsoMessage NetworkISo(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage message = MessageFactory.Instance.NewMessage(MessageFormat.ISO87APPProd, Convert.ToInt32(transaction.MessageTypeID, 16));

            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ProcessCode, transaction.ProcessingCode.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.SystemsTraceAuditNr, transaction.SystemTraceNr.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.FunctionCode, transaction.FunctionCode.PadLeft(3, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.CardAcceptorIdCode, TerminalAcquirerID.PadLeft(8, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.CardAcctIdCode, MerchantAcquirerID.PadRight(15, ' '));

            return message;
        }

        /// <summary>
        /// Uploads batch records one at a time over a single host connection. B60 holds rows
        /// separated by '|', each a ','-separated list of at least 13 values. The first reply whose
        /// ActionCode is present and not "00" is returned at once; otherwise the last reply is
        /// returned.
        /// </summary>
        public override IsoMessage SendBatch(ExecuteTransactionReq transaction, MessageFormat format)
        {


            IsoMessage result = new IsoMessage();
            // Connect runs before the try, so a failed connect throws without reaching Disconnect.
            // After a successful connect, the finally closes the connection on every return and
            // every exception.
            HostsCommunicatorEngine.HostsCommunicator hostsCOmmunicator = Host;
            hostsCOmmunicator.Connect();
            try
            {
            // Rows are split before the loop overwrites B60, so those later writes don't change
            // which rows are sent. TrimEnd drops trailing '|' so "r1|r2|" gives two rows, not a
            // third empty one; an empty B60 still yields one empty row, which throws at the [1]
            // index.
            var TransactionsArr = transaction.B60.TrimEnd('|').Split('|');
            // B63 is saved before any row overwrites it, so a row without a fourteenth value gets
            // the incoming B63 rather than the previous row's value.
            var originalB63 = transaction.B63;
            for (var i = 0; i < TransactionsArr.Length; i++)
            {
                // This is the same object as the request, not a copy. Each row's values replace
                // the caller's PAN, amount, dates, codes, B60, B62 and B63, and after the loop the
                // request holds the last row sent.
                var _ExecuteTransactionReq = transaction;
                // Row positions are: 1 PAN, 2 processing code, 3 amount padded to 12, 5 local
                // date-time, 6 expiry, 7 entry mode padded to 3, 8 reason code, 9 retrieval
                // reference, 10 approval code, 11 action code, 12 B62 padded to 6, and an optional
                // 13. Positions 0 and 4 form B60. A row with fewer than 13 values throws
                // IndexOutOfRangeException.
                var transactionArr = TransactionsArr[i].TrimEnd(',').Split(',');
                _ExecuteTransactionReq.PAN = transactionArr[1];
                _ExecuteTransactionReq.ProcessingCode = transactionArr[2];
                _ExecuteTransactionReq.AmountTrxn = transactionArr[3].PadLeft(12, '0');
                _ExecuteTransactionReq.DateTimeLocalTrxn = transactionArr[5];
                _ExecuteTransactionReq.DateExpiration = transactionArr[6];
                _ExecuteTransactionReq.POSEntryMode = transactionArr[7].PadLeft(3, '0');
                _ExecuteTransactionReq.MsgReasonCode = transactionArr[8];
                _ExecuteTransactionReq.RetrievalRefNr = transactionArr[9];
                _ExecuteTransactionReq.ApprovalCode = transactionArr[10];
                _ExecuteTransactionReq.ActionCode = transactionArr[11];
                // B60 is value 0 followed by value 4 zero-padded to six, then space-padded to 22.
                // Values "12" and "345" give "12000345" followed by fourteen spaces.
                _ExecuteTransactionReq.B60 = transactionArr[0] + transactionArr[4].PadLeft(6, '0');
                _ExecuteTransactionReq.B60 = _ExecuteTransactionReq.B60.PadRight(22, ' ');
                _ExecuteTransactionReq.B62 = transactionArr[12].PadLeft(6, '0');
                // Only a row of exactly fourteen values attaches value 13 behind the fixed "1610"
                // prefix. Any other count, including more than fourteen, falls back to the saved
                // B63.
                if (transactionArr.Length == 14)
                    _ExecuteTransactionReq.B63 = "1610" + transactionArr[13];
                else
                    _ExecuteTransactionReq.B63 = originalB63;
                // Every record takes its message type from the request's MessageTypeID, which the
                // rows never change.
                var message = BatchUpload(_ExecuteTransactionReq, format);
                var isoMessageReq = new IsoMessageReq();
                isoMessageReq.ISO = message.ToString();
                isoMessageReq.MessageBuffer = message.GetBytes();
                var batchResult = (IsoMessage)hostsCOmmunicator.SendMessageOnConnected(isoMessageReq);
                // A reply without an action code counts as success and the loop continues.
                if (batchResult.GetField((int)ISOFields.ActionCode) != null && batchResult.GetField((int)ISOFields.ActionCode).Value.ToString() != "00")
                    return batchResult;
                result = batchResult;
            }
            }
            finally
            {
                hostsCOmmunicator.Disconnect();
            }
            return result;
        }
        /// <summary>
        /// Takes a key from GetEncryptionKeysFromHost and decrypts the request's PINKey with it
        /// through Dcrypt3DES. It then encrypts the chip's online PIN block under the decrypted
        /// key. Any failure is logged through LogException and rethrown, so SaleISo fails and no
        /// message is returned.
        /// </summary>
        private string EncryptPIN(ExecuteTransactionReq transaction, EMVInfoWrapper swipeEmvData)
        {
            try
            {
                string encrypKey = GetEncryptionKeysFromHost(transaction);
                string pinkey = DUKPKey.DUKPTDecrypter.Dcrypt3DES(encrypKey, transaction.PINKey);
                LogManager.LogMessage("set online PIN", Common.Constants.Severity.EventLog, 0);
                var pinBlock = DUKPKey.DUKPTDecrypter.Encrypt3DES(swipeEmvData.OnlinePinBlock, pinkey);
                return pinBlock;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Builds a settlement message from a SettlementModel in the ISO87BINProd format.
        /// BatchTotals is sent unpadded in ExtendedData, and FunctionCode is filled from
        /// settlement.Acquirer. Merchant ID is zero-padded on the left to 15.
        /// </summary>
        public override IsoMessage ConvertSettlementModelToISO(SettlementModel settlement, MessageFormat format)
        {
            // The check runs before anything is built, so a null or short BatchTotals, say 104
            // characters, throws SOLRANEXSystemException with no message created.
            if (settlement.BatchTotals == null || settlement.BatchTotals.Length < 105)
            {
                throw new SOLRANEXSystemException("Invalid Settlement Totals Length");
            }
            IsoMessage message = MessageFactory.Instance.NewMessage(MessageFormat.ISO87BINProd, Convert.ToInt32(settlement.MessageTypeID, 16));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ProcessCode, settlement.ProcessingCode.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.SystemsTraceAuditNr, settlement.STAN.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.FunctionCode, settlement.Acquirer.PadLeft(3, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.CardAcceptorIdCode, settlement.TerminalID.PadLeft(8, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.CardAcctIdCode, settlement.MerchantID.PadLeft(15, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ReservedPrivate1withStandIn, settlement.BatchID.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, (ISO8583ApplicationLayer.ISOFields)ISOFields.ExtendedData, settlement.BatchTotals);
            return message;
        }

        /// <summary>
        /// Copies a host reply onto the internal response. ProcessCode is read without a null test,
        /// so a reply lacking it throws NullReferenceException; every other field is copied only
        /// when present.
        /// </summary>
        public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
        {
            IsoMessage isoResponse = (IsoMessage)externalResponse;
            internalResponse.MessageTypeID = isoResponse.TypeStr;
            internalResponse.ProcessingCode = isoResponse.GetObjectValue((int)ISOFields.ProcessCode).ToString().PadLeft(6, '0');
            if (isoResponse.GetObjectValue((int)ISOFields.TransactionAmount) != null)
                internalResponse.AmountTrxn = isoResponse.GetObjectValue((int)ISOFields.TransactionAmount).ToString();
            if (isoResponse.GetObjectValue((int)ISOFields.SystemsTraceAuditNr) != null)
                internalResponse.SystemTraceNr = isoResponse.GetObjectValue((int)ISOFields.SystemsTraceAuditNr).ToString();
            if (isoResponse.GetObjectValue((int)ISOFields.TimeLocalTrxn) != null)
                internalResponse.DateTimeLocalTrxn = isoResponse.GetObjectValue((int)ISOFields.TimeLocalTrxn).ToString();
            // The date is zero-padded to four as MMdd, while the time is used as returned and must
            // already be six characters for the parse below.
            if (isoResponse.GetObjectValue((int)ISOFields.DateLocalTrxn) != null)
                internalResponse.DateEffective = isoResponse.GetObjectValue((int)ISOFields.DateLocalTrxn).ToString().PadLeft(4, '0');
            try
            {
                // MMdd plus HHmmss give the ten characters that "MMddHHmmss" expects. The format
                // has no year, so ParseExact supplies the current year, and the result is written
                // back as twelve-character yyMMddHHmmss. A parse failure is logged and swallowed:
                // DateTime keeps its prior value and DateTimeLocalTrxn keeps the raw time.
                if (internalResponse.DateEffective != null && internalResponse.DateTimeLocalTrxn != null)
                    internalResponse.DateTime =
                        DateTime.ParseExact(
                            internalResponse.DateEffective + internalResponse.DateTimeLocalTrxn, "MMddHHmmss",
                            System.Globalization.CultureInfo.InvariantCulture);

                if (internalResponse.DateTime.HasValue)
                    internalResponse.DateTimeLocalTrxn = internalResponse.DateTime.Value.ToString("yyMMddHHmmss");
            }
            catch (Exception ex)
            {

                LogException(ex);
            }

            if (isoResponse.GetObjectValue((int)ISOFields.FunctionCode) != null)
                internalResponse.FunctionCode = isoResponse.GetObjectValue((int)ISOFields.FunctionCode).ToString();
            if (isoResponse.GetObjectValue((int)ISOFields.RetrievalRefNr) != null)
                internalResponse.RetrievalRefNr = isoResponse.GetObjectValue((int)ISOFields.RetrievalRefNr).ToString();
            if (isoResponse.GetObjectValue((int)ISOFields.AuthorizationCode) != null)
                internalResponse.ApprovalCode = isoResponse.GetObjectValue((int)ISOFields.AuthorizationCode).ToString();
            if (isoResponse.GetObjectValue((int)ISOFields.ActionCode) != null)
            {
                internalResponse.ActionCode = isoResponse.GetObjectValue((int)ISOFields.ActionCode).ToString();

                try
                {
                    // ActionCode is parsed to an int and matched against each cached entry's Code,
                    // so "05" finds the entry with Code 5. A non-numeric code matches nothing and
                    // Message becomes "". If reading the cache throws, the error is logged and
                    // Message is left unchanged.
                    var res = Framework.Manager.CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => int.TryParse(internalResponse.ActionCode, out int code) && t.Code == code);
                    internalResponse.Message = res == null ? "" : res.Description;
                }
                catch (Exception exx)
                {
                    LogException(exx);
                }
            }
            if (isoResponse.GetObjectValue((int)ISOFields.CardAcceptorIdCode) != null)
            {
                internalResponse.CardAcceptorTerminalID = isoResponse.GetObjectValue((int)ISOFields.CardAcceptorIdCode).ToString();
            }
            // Currency-conversion replies carry ASCII text in ICCardSystemRelatedData for
            // ExchangeRate and in AdditionalAmounts for MarginRatePercentage. The cardholder
            // billing amount then replaces the AmountTrxn copied earlier. The casts need byte[]
            // values; any other type throws InvalidCastException.
            if (internalResponse.MessageTypeID == MessageTypeConstants.MT0914 && internalResponse.ProcessingCode == ProcessingCodeConstants.PC970000)
            {

                if (isoResponse.GetObjectValue((int)ISOFields.ICCardSystemRelatedData) != null)
                {
                    internalResponse.ExchangeRate = Encoding.ASCII.GetString(((byte[])isoResponse.GetObjectValue((int)ISOFields.ICCardSystemRelatedData)));
                }
                if (isoResponse.GetObjectValue((int)ISOFields.AdditionalAmounts) != null)
                {
                    internalResponse.MarginRatePercentage = Encoding.ASCII.GetString(((byte[])isoResponse.GetObjectValue((int)ISOFields.AdditionalAmounts)));
                }
                if (isoResponse.GetObjectValue((int)ISOFields.CardBillingCurrencyCode) != null)
                {
                    internalResponse.ForeignCurrencyCode = isoResponse.GetObjectValue((int)ISOFields.CardBillingCurrencyCode).ToString();
                }
                if (isoResponse.GetObjectValue((int)ISOFields.AmountCardholderBilling) != null)
                {
                    internalResponse.AmountTrxn = isoResponse.GetObjectValue((int)ISOFields.AmountCardholderBilling).ToString();
                }


            }
            else
            {
                // Other replies have chip data, ExtendedData and ReservedPrivate turned into
                // strings by HexConverter.ByteArrayToString, filling ICCardSystemRelatedData,
                // field63 and B62.
                if (isoResponse.GetObjectValue((int)ISOFields.ICCardSystemRelatedData) != null)
                {
                    internalResponse.ICCardSystemRelatedData = HexConverter.ByteArrayToString((byte[])isoResponse.GetObjectValue((int)ISOFields.ICCardSystemRelatedData));
                }
                if (isoResponse.GetObjectValue((int)ISOFields.ExtendedData) != null)
                    internalResponse.field63 = HexConverter.ByteArrayToString((byte[])isoResponse.GetObjectValue((int)ISOFields.ExtendedData));
                if (isoResponse.GetObjectValue((int)ISOFields.ReservedPrivate) != null)
                    internalResponse.B62 = HexConverter.ByteArrayToString((byte[])isoResponse.GetObjectValue((int)ISOFields.ReservedPrivate));

            }
        }

        /// <summary>
        /// Returns true for every request, so no terminal-to-merchant check happens for this host.
        /// </summary>
        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq request)
        {
            return true;
        }
        /// <summary>
        /// Whatever the inputs, returns a model with IsSendSMS false.
        /// </summary>
        public override SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
        {
            return new SMSModel
            {
                IsSendSMS = false

            };
        }
    }
}
