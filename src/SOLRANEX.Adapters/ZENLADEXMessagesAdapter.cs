/*
 * Turns internal transaction requests into ISO 8583 request messages for a card host, and maps the
 * host's reply messages back onto internal response objects. ConvertToExternalRequest normalizes
 * the message type and track 2 data, picks one private builder by message type and processing
 * code, and wraps the built message as both text and bytes. The builders share the terminal and
 * merchant IDs taken from the base adapter, plus the field 24 value and the EMV tag filter held on
 * this instance. Several builders write card details decoded from track 2 or chip data back onto
 * the request object. SendBatch holds one host connection open while it sends a packed list of
 * records as batch-upload messages, and stops at the first reply that is not "00".
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.CubeMessages;
using Common.Message.IntegrationMessages;
using Framework.Manager;
using SOLRANEX.DUKPKey;
using SOLRANEX.HostsCommunicatorEngine;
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
    /// Fills in the request and response hooks of ISOMessagesAdapter. TerminalAcquirerID,
    /// MerchantAcquirerID, Host, GetEncryptionKeysFromHost and LogException come from that base
    /// class and are used by every builder below.
    /// </summary>
    public class ZENLADEXMessagesAdapter : ISOMessagesAdapter
    {
        /// <summary>
        /// Entry point for outgoing requests. The message type and processing code pick the
        /// builder, and each builder creates its own IsoMessage and fills it. Every type or code
        /// not matched here ends in a SOLRANEXSystemException, so only the listed combinations ever
        /// reach the host. The request object is changed in place: its MessageTypeID is padded, its
        /// PAN and expiry are set from track 2, and builders may copy chip data onto it.
        /// </summary>
        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq transaction, MessageFormat format)
        {
            // The message type string is parsed as hexadecimal, so "0200" becomes 0x200 = 512, the
            // numeric form MessageFactory expects. This runs before padding, so "200" parses to
            // the same value.
            SOLRANEX.ISOEngine.IsoMessage isoMessage = MessageFactory.Instance.NewMessage(MessageFormat.ISO8583V87, Convert.ToInt32(transaction.MessageTypeID, 16));

            // Padding to four digits lets the string comparisons below match a type sent without
            // its leading zero, for example "200" becomes "0200".
            transaction.MessageTypeID = transaction.MessageTypeID.PadLeft(4, '0');

            // Settlement (0500) skips this step. For every other type, a non-empty track 2
            // supplies the PAN and expiry that later builders put into fields 2 and 14.
            if (!string.IsNullOrEmpty(transaction.Track2Data) && transaction.MessageTypeID != "0500")
            {
                // Trailing '?' characters are stripped so they do not end up in the parsed parts.
                // The text before '=' is the PAN and the first four characters after it are the
                // expiry: "1234567890123456=2512101" gives PAN "1234567890123456" and expiry
                // "2512". A track 2 without '=' throws IndexOutOfRangeException at index 1.
                transaction.Track2Data = transaction.Track2Data.TrimEnd('?');
                transaction.PAN = transaction.Track2Data.Split('=')[0];
                transaction.DateExpiration = transaction.Track2Data.Split('=')[1].Substring(0, 4);
            }

            // This rewrite runs before the dispatch chain. A 0200 request with code 200100
            // therefore fails the 0200 test below and is built by the 0100 branch as 0100/300000,
            // which uses the sale layout.
            if (transaction.MessageTypeID == "0200" && transaction.ProcessingCode == "200100")
            {
                transaction.MessageTypeID = "0100";
                transaction.ProcessingCode = "300000";
            }
            if (transaction.MessageTypeID == "0200")
            {
                // Every 0200 builder pads AmountTrxn into field 4 or 60, so a missing amount is
                // rejected here and does not fail later inside a builder.
                if (string.IsNullOrEmpty(transaction.AmountTrxn))
                    throw new SOLRANEXSystemException("Transaction Data Not Set");

                // Only four processing codes are accepted for 0200. 200000 gives a refund layout,
                // 020000 and 220000 a void layout, 000000 a sale, and 002000 a sale with
                // installment data in field 63.
                if (transaction.ProcessingCode == "200000")
                {
                    isoMessage = RefundISo(transaction, format);
                }
                else if (transaction.ProcessingCode == "020000" || transaction.ProcessingCode == "220000")
                {
                    isoMessage = VoidISo(transaction, format);
                }
                else if (transaction.ProcessingCode == "000000")
                {
                    isoMessage = SaleISo(transaction, format);
                }
                else if (transaction.ProcessingCode == "002000")
                {
                    isoMessage = Installment(transaction, format);
                }
                else
                    throw new SOLRANEXSystemException("ProcessingCode Not valid");
            }
            else if (transaction.MessageTypeID == "0400")
            {
                // Reversals (0400) are built without checking the processing code; the code is
                // only padded into field 3.
                isoMessage = ReversalISo(transaction, format);
            }
            else if (transaction.MessageTypeID == "0500")
            {
                // Settlement (0500) needs B63 and BatchID to be set on the request, because
                // SettlmentISo pads B63 and writes BatchID with no null checks.
                isoMessage = SettlmentISo(transaction, format);
            }
            else if (transaction.MessageTypeID == "0320")
            {
                isoMessage = BatchUpload(transaction, format);
            }
            else if (transaction.MessageTypeID == "0800")
            {
                isoMessage = NetworkISo(transaction, format);
            }
            else if (transaction.MessageTypeID == "0220")
            {
                // Within 0220, only processing code 020000 selects the offline void layout. Any
                // other code, including unknown ones, is built as an offline sale.
                if (transaction.ProcessingCode == "020000")
                    isoMessage = OfflineVoidISo(transaction, format);
                else
                    isoMessage = SaleOffline(transaction, format);
            }
            else if (transaction.MessageTypeID == "0904")
            {
                // For 0904 only code 970000 is accepted. It builds the currency conversion query
                // whose reply ConvertFromExternalResponse reads in its dedicated branch.
                if (transaction.ProcessingCode == "970000")
                {
                    isoMessage = DynamicCurrencyConversion(transaction, format);
                }
                else
                    throw new SOLRANEXSystemException("ProcessingCode Not valid");
            }
            else if (transaction.MessageTypeID == "0100")
            {
                // The 0100 path, which includes the rewritten 0200/200100 case, needs an amount
                // for the same reason as 0200. Only 300000 is accepted, and it is built by the
                // sale builder.
                if (string.IsNullOrEmpty(transaction.AmountTrxn))
                    throw new SOLRANEXSystemException("Transaction Data Not Set");

                if (transaction.ProcessingCode == "300000")
                {
                    isoMessage = PreauthorizationISo(transaction, format);
                }
                else
                    throw new SOLRANEXSystemException("ProcessingCode Not valid");
            }
            else throw new SOLRANEXSystemException("Message Type ID Not valid");

            // Every branch that gets here has replaced the message created at the top, so the
            // cleanup and serialization act on the builder's output.
            isoMessage.CleanUpFields();

            // The request carries the message twice, as readable text in ISO and as the wire bytes
            // in MessageBuffer, both taken from the same cleaned-up message.
            IsoMessageReq isoRequest = new IsoMessageReq();
            isoRequest.ISO = isoMessage.ToString();
            isoRequest.MessageBuffer = isoMessage.GetBytes();

            return isoRequest;
        }

        /// <summary>
        /// Value written into field 24 by every transaction, upload, settlement and network builder
        /// here. DynamicCurrencyConversion does not set field 24, and the settlement-model path
        /// fills field 24 from the acquirer instead.
        /// </summary>
        string functionCode = "025";
        /// <summary>
        /// EMV tag numbers, as integers, that may be copied from the chip data into field 55. Each
        /// chip branch keeps only the TLVs whose TagInt is in this list, in the order the parser
        /// returns them, and drops the rest.
        /// </summary>
        int[] ALlowedEMVTags = new int[] { 130, 132, 149, 154, 156, 24362, 40706, 40707, 40720, 40730, 40742, 40743, 40758, 40759, 24372, 40713, 40734, 40755, 40757, 40769, 40787, 40756, 40814 };

        /// <summary>
        /// Uses the sale layout unchanged. The message type comes from the request, so after the
        /// 0200/200100 rewrite the message is created as 0x100 rather than 0x200.
        /// </summary>
        private IsoMessage PreauthorizationISo(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage isoMessage = SaleISo(transaction, format);
            return isoMessage;
        }

        /// <summary>
        /// Builds the conversion query with only fields 2, 3, 4, 37, 42 and 48 plus a fixed header.
        /// No trace number, POS entry mode or field 24 is set.
        /// </summary>
        private IsoMessage DynamicCurrencyConversion(ExecuteTransactionReq transaction, MessageFormat format)
        {
            SOLRANEX.ISOEngine.IsoMessage isoMessage = MessageFactory.Instance.NewMessage(MessageFormat.ISO8583V87, Convert.ToInt32(transaction.MessageTypeID, 16));
            // A fixed header string is set only on this message type; the other builders leave
            // IsoHeader as created by the factory.
            isoMessage.IsoHeader = "6000050000";

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.ProcessingCode_3, transaction.ProcessingCode.PadLeft(6, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.TransactionAmount_4, transaction.AmountTrxn.PadLeft(12, '0'));

            // Track 2 is split again here without the check for '='. ConvertToExternalRequest has
            // already trimmed the track and set the PAN for 0904, so this gives the same PAN.
            if (!string.IsNullOrWhiteSpace(transaction.Track2Data))
            {
                transaction.PAN = transaction.Track2Data.Split('=')[0];
            }

            // Only the first six PAN digits are sent in field 2. A PAN shorter than six
            // characters, or a null PAN when there is no track 2, throws here.
            var cardType = transaction.PAN.Substring(0, 6);

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.PAN_2, cardType);

            // Field 37 is built as the terminal ID followed by the trace number, zero-padded to
            // fill 12 characters. With an 8-character terminal ID "12345678" and trace "42", the
            // result is "12345678" + "0042" = "123456780042". A terminal ID longer than 12
            // characters makes the pad width negative, and PadLeft then throws
            // ArgumentOutOfRangeException.
            string field11Data = TerminalAcquirerID;
            field11Data += transaction.SystemTraceNr.PadLeft(12 - (field11Data.Length), '0');
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.RetrievalRefNr_37, field11Data.PadLeft(12, '0'));

            // Unlike the other builders, which pad the merchant ID on the right with spaces, this
            // message pads it on the left with zeros.
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorId_42, MerchantAcquirerID.PadLeft(15, '0'));

            // Field 48 is sent as the ASCII bytes of a fixed literal.
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.PrivateUse_48, Encoding.ASCII.GetBytes("ALVAVEX"));

            return isoMessage;

        }
        /// <summary>
        /// Builds a normal sale and then adds a field 63 made of today's date in yyMMdd, a
        /// one-digit installment count, the campaign ID space-padded to six characters, and a
        /// one-digit calculation method.
        /// </summary>
        private IsoMessage Installment(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage isoMessage = SaleISo(transaction, format);
            // DateTime.Now makes the date the local date of the machine running the adapter, not
            // the terminal's date.
            string date_yyMMdd = DateTime.Now.ToString("yyMMdd");
            int numInstallements = 1;
            // Count and method are fixed at 1 and 0. Both are single digits, so PadLeft(1) leaves
            // them as they are. With campaign "AB" the field is the six date digits + "1" + "AB
            // " + "0", fourteen characters in all.
            date_yyMMdd += numInstallements.ToString().PadLeft(1);
            // A null CampaignId throws here. A campaign ID longer than six characters is not cut,
            // so the field grows beyond fourteen characters.
            date_yyMMdd += (transaction.CampaignId).PadRight(6, ' ');
            int methodOFCal = 0;
            date_yyMMdd += methodOFCal.ToString().PadLeft(1);


            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.PrivateUse_63, date_yyMMdd);
            return isoMessage;

        }
        /// <summary>
        /// Builds one batch-upload message per record for SendBatch. It expects the request fields
        /// to be set already by SendBatch's record parsing, and requires a PAN.
        /// </summary>
        private IsoMessage BatchUpload(ExecuteTransactionReq transaction, MessageFormat format)
        {
            SOLRANEX.ISOEngine.IsoMessage isoMessage = MessageFactory.Instance.NewMessage(MessageFormat.ISO8583V87, Convert.ToInt32(transaction.MessageTypeID, 16));
            if (transaction.PAN != null && transaction.PAN != "")
            {
                byte[] bcd;
                // Digits are packed two per byte, with an odd count rounded up: a 16-digit PAN
                // needs 8 bytes and a 19-digit PAN needs 10.
                bcd = new byte[transaction.PAN.Length / 2 + transaction.PAN.Length % 2];
                SOLRANEX.ISOEngine.IsoValue.ToBcd(transaction.PAN, bcd);
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.PAN_2, bcd);
            }
            else throw new SOLRANEXSystemException("PAN Not Set");

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.ProcessingCode_3, transaction.ProcessingCode.PadLeft(6, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.TransactionAmount_4, transaction.AmountTrxn.PadLeft(12, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.SystemsTraceAuditNr_11, transaction.SystemTraceNr.PadLeft(6, '0'));

            // DateTimeLocalTrxn is read as yyMMddHHmmss. Characters 6 to 11 are HHmmss for field
            // 12 and characters 2 to 5 are MMdd for field 13. A string shorter than 12 characters
            // throws ArgumentOutOfRangeException.
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.TimeLocalTrxn_12, transaction.DateTimeLocalTrxn.Substring(6, 6));
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.DateLocalTrxn_13, transaction.DateTimeLocalTrxn.Substring(2, 4));

            // The expiry is sent as given. SendBatch fills it from the record's seventh item.
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.DateExpired_14, transaction.DateExpiration);

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.POSEntryMode_22, transaction.POSEntryMode.PadLeft(3, '0'));

            // Field 24 is set through its raw number because no ISOFields name is used for it in
            // these builders.
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, 24, functionCode);

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.MessageReason_25, transaction.MsgReasonCode.PadLeft(2, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.RetrievalRefNr_37, transaction.RetrievalRefNr);

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.AuthorizationIDResponse_38, transaction.ApprovalCode);

            // The original action code from the record is sent back in field 39, padded to two
            // digits.
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.ResponseCode_39, transaction.ActionCode.PadLeft(2, '0')); // actioncode

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorTerminalId_41, TerminalAcquirerID.PadLeft(8, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorId_42, MerchantAcquirerID.PadRight(15, ' '));

            // B60 is right-padded to 22 characters. SendBatch has already built it from the
            // record's first item and zero-padded fifth item.
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.Reserved_private_60, transaction.B60.PadRight(22, ' '));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.Reserved_private_62, transaction.B62);

            // Field 63 is a 10-byte block: byte 0 stays zero, byte 1 holds 8, and bytes 2 to 9
            // hold B63 as ASCII, space-padded to eight characters. Only the first eight bytes are
            // copied, so a longer B63 such as the 1610-prefixed value from SendBatch is cut to its
            // first eight characters.
            if (transaction.B63 != null)
            {
                byte[] bytes = Encoding.ASCII.GetBytes(transaction.B63.PadRight(8, ' '));
                byte[] table = new byte[10];
                table[1] = Convert.ToByte(8);
                Array.Copy(bytes, 0, table, 2, 8);
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.PrivateUse_63, table);
            }
            return isoMessage;
        }
        /// <summary>
        /// Builds an offline sale. PAN, processing code, amount, trace, date/time and entry mode
        /// are required, while track 2 and approval code are added only when present. The second
        /// digit of the entry mode then selects chip data in field 55 or an expiry in field 14.
        /// </summary>
        private IsoMessage SaleOffline(ExecuteTransactionReq transaction, MessageFormat format)
        {
            SOLRANEX.ISOEngine.IsoMessage isoMessage = MessageFactory.Instance.NewMessage(MessageFormat.ISO8583V87, Convert.ToInt32(transaction.MessageTypeID, 16));
            // The PAN must already be on the request, either from the caller or from the track 2
            // split in ConvertToExternalRequest. Without it the build stops with an exception.
            if (transaction.PAN != null && transaction.PAN != "")
            {
                byte[] bcd;
                bcd = new byte[transaction.PAN.Length / 2 + transaction.PAN.Length % 2];
                SOLRANEX.ISOEngine.IsoValue.ToBcd(transaction.PAN, bcd);
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.PAN_2, bcd);
            }
            else throw new SOLRANEXSystemException("PAN Not Set");

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.ProcessingCode_3, transaction.ProcessingCode.PadLeft(6, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.TransactionAmount_4, transaction.AmountTrxn.PadLeft(12, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.SystemsTraceAuditNr_11, transaction.SystemTraceNr.PadLeft(6, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.TimeLocalTrxn_12, transaction.DateTimeLocalTrxn.Substring(6, 6));
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.DateLocalTrxn_13, transaction.DateTimeLocalTrxn.Substring(2, 4));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.POSEntryMode_22, transaction.POSEntryMode.PadLeft(3, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, 24, functionCode);

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.MessageReason_25, transaction.MsgReasonCode.PadLeft(2, '0'));

            // Track 2 is packed with ToBcd here. The sale and refund builders use ToBcdCustom for
            // the same field.
            if (transaction.Track2Data != null && transaction.Track2Data != "")
            {
                byte[] bcd;
                bcd = new byte[transaction.Track2Data.Length / 2 + transaction.Track2Data.Length % 2];
                SOLRANEX.ISOEngine.IsoValue.ToBcd(transaction.Track2Data, bcd);
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.TrackII_35, bcd);
            }

            // Field 38 is sent only when an approval code exists; an empty string still counts as
            // present.
            if (transaction.ApprovalCode != null)
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.AuthorizationIDResponse_38, transaction.ApprovalCode);

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorTerminalId_41, TerminalAcquirerID.PadLeft(8, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorId_42, MerchantAcquirerID.PadRight(15, ' '));

            // The entry mode is zero-padded to three digits and its middle digit is used: "051"
            // gives 5, "012" gives 1, and "21" becomes "021" and gives 2, which matches neither
            // branch, so neither field 55 nor field 14 is added. A non-digit middle character
            // makes int.Parse throw FormatException.
            int POSEntryMode = int.Parse(transaction.POSEntryMode.PadLeft(3, '0').Substring(1, 1));

            if (POSEntryMode == 5)
            {
                var emvInfo = new EMVInfoPlainWrapper();
                // Unlike the online sale, this path rejects missing chip data with an explicit
                // exception before parsing it.
                if (transaction.ICCardSystemRelatedData == null)
                    throw new SOLRANEXSystemException("ICCardSystemRelatedData Is empty");

                emvInfo.LoadData(transaction.ICCardSystemRelatedData);

                // Card holder name, application ID, name, label and signature flag from the chip
                // data are copied onto the request for the caller's later use; none of them is put
                // into this message.
                transaction.CardHolderName = emvInfo.CardHolderName;
                transaction.ApplicationID = emvInfo.ApplicationID;
                transaction.ApplicationName = emvInfo.ApplicationName;
                transaction.ApplicationLabel = emvInfo.ApplicationLabel;
                transaction.SignatureRequired = emvInfo.SignatureRequired;

                var Field55Content = "";
                // Each kept TLV is turned into its text form, upper-cased and appended in list
                // order. The joined hex string is then converted to the bytes sent in field 55.
                var TLvList = emvInfo.ExtractedTLVList.Where(e => ALlowedEMVTags.Contains(e.TagInt)).ToList();
                TLvList.ForEach(v => Field55Content += v.ToString().ToUpper());

                MessageFactory.Instance.SetMessageFieldValue(isoMessage, 55, HexConverter.StringToByteArray(Field55Content));
            }
            else if (POSEntryMode == 1)
            {
                // The expiry is added only for entry mode digit 1. The chip branch sends field 55
                // instead, and other digits send neither.
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.DateExpired_14, transaction.DateExpiration);
            }
            return isoMessage;
        }
        /// <summary>
        /// Builds the online sale, which is also used for pre-authorization and installments.
        /// Common fields are set first. The first two digits of the padded entry mode then decide
        /// which card data is added: none for "01", track 2 and PIN for "02" or "80", and chip
        /// data, track 2 and PIN for "05". Any other prefix throws.
        /// </summary>
        private IsoMessage SaleISo(ExecuteTransactionReq transaction, MessageFormat format)
        {
            SOLRANEX.ISOEngine.IsoMessage isoMessage = MessageFactory.Instance.NewMessage(MessageFormat.ISO8583V87, Convert.ToInt32(transaction.MessageTypeID, 16));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.ProcessingCode_3, transaction.ProcessingCode.PadLeft(6, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.TransactionAmount_4, transaction.AmountTrxn.PadLeft(12, '0'));

            // Reconciliation currency and amount (fields 50 and 5) are sent only when the request
            // carries a foreign currency code or a positive foreign amount; the two checks are
            // independent.
            if (!string.IsNullOrWhiteSpace(transaction.ForeignCurrencyCode))
            {
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CurrencyCodeReconciliation_50, transaction.ForeignCurrencyCode.PadLeft(3, '0'));
            }
            if (transaction.ForeignAmount > 0)
            {
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.AmountReconciliation_5, transaction.ForeignAmount.ToString().PadLeft(12, '0'));
            }

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.SystemsTraceAuditNr_11, transaction.SystemTraceNr.PadLeft(6, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.POSEntryMode_22, transaction.POSEntryMode.PadLeft(3, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, 24, functionCode);

            // Here the reason code is sent as given, without the two-digit padding that
            // BatchUpload and SaleOffline apply.
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.MessageReason_25, transaction.MsgReasonCode);

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorTerminalId_41, TerminalAcquirerID.PadLeft(8, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorId_42, MerchantAcquirerID.PadRight(15, ' '));

            // Field 62 receives the raw trace number. Void and refund builders zero-pad it to six
            // digits instead.
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.Reserved_private_62, transaction.SystemTraceNr);

            // Only the first two of the three padded digits are compared: "051" gives "05" and
            // "21" becomes "021", giving "02".
            string POSEntryMode = transaction.POSEntryMode.PadLeft(3, '0').Substring(0, 2);

            switch (POSEntryMode)
            {
                case "01":
                    break;
                case "02":
                case "80":

                    // For magnetic-stripe modes, track 2 is packed into field 35 first. The PAN
                    // and expiry split from it are written back to the request only; this builder
                    // puts neither field 2 nor field 14 into the message.
                    if (transaction.Track2Data != null && transaction.Track2Data != "")
                    {
                        byte[] bcd;
                        bcd = new byte[transaction.Track2Data.Length / 2 + transaction.Track2Data.Length % 2];
                        SOLRANEX.ISOEngine.IsoValue.ToBcd(transaction.Track2Data, bcd);
                        MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.TrackII_35, bcd);

                        transaction.PAN = transaction.Track2Data.Split('=')[0];
                        transaction.DateExpiration = transaction.Track2Data.Split('=')[1].Substring(0, 4);
                    }

                    // PINData is a hex string, and its bytes go into field 52.
                    if (!string.IsNullOrEmpty(transaction.PINData))
                    {
                        MessageFactory.Instance.SetMessageFieldValue(isoMessage, 52, HexConverter.StringToByteArray(transaction.PINData));
                    }
                    break;
                case "05":
                    // The chip data is parsed without a null check on ICCardSystemRelatedData,
                    // unlike SaleOffline.
                    var emvInfo = new EMVInfoPlainWrapper();

                    emvInfo.LoadData(transaction.ICCardSystemRelatedData);

                    transaction.CardHolderName = emvInfo.CardHolderName;
                    transaction.ApplicationID = emvInfo.ApplicationID;
                    transaction.ApplicationName = emvInfo.ApplicationName;
                    transaction.ApplicationLabel = emvInfo.ApplicationLabel;
                    transaction.SignatureRequired = emvInfo.SignatureRequired;

                    var Field55Content = "";
                    var TLvList = emvInfo.ExtractedTLVList.Where(e => ALlowedEMVTags.Contains(e.TagInt)).ToList();
                    TLvList.ForEach(v => Field55Content += v.ToString().ToUpper());

                    MessageFactory.Instance.SetMessageFieldValue(isoMessage, 55, HexConverter.StringToByteArray(Field55Content));

                    // A track 2 found inside the chip data replaces any track 2 on the request
                    // before field 35 is built.
                    if (emvInfo.Track2Data != null)
                    {
                        transaction.Track2Data = emvInfo.Track2Data;
                    }

                    if (transaction.Track2Data != null && transaction.Track2Data != "")
                    {
                        byte[] bcd;
                        bcd = new byte[transaction.Track2Data.Length / 2 + transaction.Track2Data.Length % 2];
                        SOLRANEX.ISOEngine.IsoValue.ToBcdCustom(transaction.Track2Data, bcd);
                        MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.TrackII_35, bcd);
                    }

                    // Field 52 may be set up to twice in this case. The online PIN block handling
                    // below runs after the PINData step, so it makes the last call for field 52.
                    if (!string.IsNullOrEmpty(transaction.PINData))
                    {
                        MessageFactory.Instance.SetMessageFieldValue(isoMessage, 52, HexConverter.StringToByteArray(transaction.PINData));
                    }

                    // When the chip data carries an online PIN block, it is re-encrypted under the
                    // request's PIN key if one is given. Otherwise it is sent as it stands, as a
                    // string rather than bytes.
                    if (emvInfo.OnlinePinBlock != null && emvInfo.OnlinePinBlock != "")
                    {
                        if (transaction.PINKey != null && transaction.PINKey != "")
                        {
                            // EncryptPIN contacts the host for a key, so a chip sale with both an
                            // online PIN block and a PINKey makes an extra host call while the
                            // message is being built.
                            var pin = EncryptPIN(transaction, emvInfo).ToUpper();
                            MessageFactory.Instance.SetMessageFieldValue(isoMessage, 52, pin);
                        }
                        else
                        {
                            MessageFactory.Instance.SetMessageFieldValue(isoMessage, 52, emvInfo.OnlinePinBlock);
                        }
                    }

                    break;
                default:
                    // Reached for any entry mode prefix other than 01, 02, 80 and 05. The whole
                    // request then fails in ConvertToExternalRequest.
                    throw new SOLRANEXSystemException("Unkown POS Entry Mode " + transaction.POSEntryMode);
            }

            return isoMessage;
        }
        /// <summary>
        /// Builds the online void. The original amount appears both in field 4 and, padded to 12,
        /// in field 60, and the PAN is required.
        /// </summary>
        private IsoMessage VoidISo(ExecuteTransactionReq transaction, MessageFormat format)
        {
            SOLRANEX.ISOEngine.IsoMessage isoMessage = MessageFactory.Instance.NewMessage(MessageFormat.ISO8583V87, Convert.ToInt32(transaction.MessageTypeID, 16));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.ProcessingCode_3, transaction.ProcessingCode.PadLeft(6, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.TransactionAmount_4, transaction.AmountTrxn.PadLeft(12, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.SystemsTraceAuditNr_11, transaction.SystemTraceNr.PadLeft(6, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.POSEntryMode_22, transaction.POSEntryMode.PadLeft(3, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, 24, functionCode);

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.MessageReason_25, transaction.MsgReasonCode);

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorTerminalId_41, TerminalAcquirerID.PadLeft(8, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorId_42, MerchantAcquirerID.PadRight(15, ' '));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.Reserved_private_62, transaction.SystemTraceNr.PadLeft(6, '0'));

            // Without a PAN the void is rejected. With one, field 12 is set here and then set
            // again to the same value just below.
            if (transaction.PAN != null && transaction.PAN != "")
            {
                byte[] bcd;
                bcd = new byte[transaction.PAN.Length / 2 + transaction.PAN.Length % 2];
                SOLRANEX.ISOEngine.IsoValue.ToBcd(transaction.PAN, bcd);
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.PAN_2, bcd);
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.TimeLocalTrxn_12, transaction.DateTimeLocalTrxn.Substring(6, 6));
            }
            else throw new SOLRANEXSystemException("PAN not set");

            // Same yyMMddHHmmss slicing as BatchUpload: characters 6 to 11 give field 12 and
            // characters 2 to 5 give field 13.
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.TimeLocalTrxn_12, transaction.DateTimeLocalTrxn.Substring(6, 6));
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.DateLocalTrxn_13, transaction.DateTimeLocalTrxn.Substring(2, 4));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.DateExpired_14, transaction.DateExpiration);

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.RetrievalRefNr_37, transaction.RetrievalRefNr);

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.AuthorizationIDResponse_38, transaction.ApprovalCode);

            // Field 60 carries the amount text, zero-padded to 12 digits, the same value as field
            // 4.
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.OriginalDataElements_60, transaction.AmountTrxn.PadLeft(12, '0'));

            return isoMessage;
        }
        /// <summary>
        /// Builds the offline void. Field 4 is fixed at zero, the original amount moves to field
        /// 60, and chip data is added when the entry mode's middle digit is 5.
        /// </summary>
        private IsoMessage OfflineVoidISo(ExecuteTransactionReq transaction, MessageFormat format)
        {
            SOLRANEX.ISOEngine.IsoMessage isoMessage = MessageFactory.Instance.NewMessage(MessageFormat.ISO8583V87, Convert.ToInt32(transaction.MessageTypeID, 16));

            if (transaction.PAN != null && transaction.PAN != "")
            {
                byte[] bcd;
                bcd = new byte[transaction.PAN.Length / 2 + transaction.PAN.Length % 2];
                SOLRANEX.ISOEngine.IsoValue.ToBcd(transaction.PAN, bcd);
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.PAN_2, bcd);
            }
            else throw new SOLRANEXSystemException("PAN not set");

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.ProcessingCode_3, transaction.ProcessingCode.PadLeft(6, '0'));

            // The transaction amount is always sent as twelve zeros, whatever AmountTrxn holds.
            // AmountTrxn is still required for field 60 below.
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.TransactionAmount_4, "000000000000");

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.SystemsTraceAuditNr_11, transaction.SystemTraceNr.PadLeft(6, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.TimeLocalTrxn_12, transaction.DateTimeLocalTrxn.Substring(6, 6));
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.DateLocalTrxn_13, transaction.DateTimeLocalTrxn.Substring(2, 4));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.DateExpired_14, transaction.DateExpiration);


            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.POSEntryMode_22, transaction.POSEntryMode.PadLeft(3, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, 24, functionCode);

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.MessageReason_25, transaction.MsgReasonCode);


            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.RetrievalRefNr_37, transaction.RetrievalRefNr);

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.AuthorizationIDResponse_38, transaction.ApprovalCode);

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.ResponseCode_39, transaction.ActionCode);

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorTerminalId_41, TerminalAcquirerID.PadLeft(8, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorId_42, MerchantAcquirerID.PadRight(15, ' '));


            // Same middle-digit test as SaleOffline: "051" gives 5 and adds field 55. Unlike
            // SaleOffline, this path has no branch for digit 1 and no null check on the chip data.
            int POSEntryMode = int.Parse(transaction.POSEntryMode.PadLeft(3, '0').Substring(1, 1));

            if (POSEntryMode == 5)
            {
                var emvInfo = new EMVInfoPlainWrapper();

                emvInfo.LoadData(transaction.ICCardSystemRelatedData);

                transaction.CardHolderName = emvInfo.CardHolderName;
                transaction.ApplicationID = emvInfo.ApplicationID;
                transaction.ApplicationName = emvInfo.ApplicationName;
                transaction.ApplicationLabel = emvInfo.ApplicationLabel;
                transaction.SignatureRequired = emvInfo.SignatureRequired;

                var Field55Content = "";
                var TLvList = emvInfo.ExtractedTLVList.Where(e => ALlowedEMVTags.Contains(e.TagInt)).ToList();
                TLvList.ForEach(v => Field55Content += v.ToString().ToUpper());

                MessageFactory.Instance.SetMessageFieldValue(isoMessage, 55, HexConverter.StringToByteArray(Field55Content));
            }

            // The amount from the request goes to field 60, zero-padded to 12 digits.
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.OriginalDataElements_60, transaction.AmountTrxn.PadLeft(12, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.Reserved_private_62, transaction.SystemTraceNr.PadLeft(6, '0'));

            return isoMessage;
        }

        /// <summary>
        /// Builds the refund. Retrieval reference, track 2, PIN and chip data are each added only
        /// when present, so a keyed refund may carry only the common fields.
        /// </summary>
        private IsoMessage RefundISo(ExecuteTransactionReq transaction, MessageFormat format)
        {
            SOLRANEX.ISOEngine.IsoMessage isoMessage = MessageFactory.Instance.NewMessage(MessageFormat.ISO8583V87, Convert.ToInt32(transaction.MessageTypeID, 16));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.ProcessingCode_3, transaction.ProcessingCode.PadLeft(6, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.TransactionAmount_4, transaction.AmountTrxn.PadLeft(12, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.SystemsTraceAuditNr_11, transaction.SystemTraceNr.PadLeft(6, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.POSEntryMode_22, transaction.POSEntryMode.PadLeft(3, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, 24, functionCode);

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.MessageReason_25, transaction.MsgReasonCode);

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorTerminalId_41, TerminalAcquirerID.PadLeft(8, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorId_42, MerchantAcquirerID.PadRight(15, ' '));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.Reserved_private_62, transaction.SystemTraceNr.PadLeft(6, '0'));

            // The retrieval reference in field 37 is optional here, while void and batch upload
            // always set it.
            if (!string.IsNullOrWhiteSpace(transaction.RetrievalRefNr))
            {
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.RetrievalRefNr_37, transaction.RetrievalRefNr);
            }

            if (transaction.Track2Data != null && transaction.Track2Data != "")
            {
                byte[] bcd;
                bcd = new byte[transaction.Track2Data.Length / 2 + transaction.Track2Data.Length % 2];
                SOLRANEX.ISOEngine.IsoValue.ToBcdCustom(transaction.Track2Data, bcd);
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.TrackII_35, bcd);
            }

            if (!string.IsNullOrEmpty(transaction.PINData))
            {
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, 52, HexConverter.StringToByteArray(transaction.PINData));
            }

            // Chip data is added only when both the entry mode and the chip data are non-blank and
            // the mode starts with "05". Other modes fall through the switch, which has no
            // default, without error.
            if (!string.IsNullOrWhiteSpace(transaction.POSEntryMode) && !string.IsNullOrWhiteSpace(transaction.ICCardSystemRelatedData))
            {
                string POSEntryMode = transaction.POSEntryMode.PadLeft(3, '0').Substring(0, 2);
                switch (POSEntryMode)
                {
                    case "05":
                        var emvInfo = new EMVInfoPlainWrapper();

                        emvInfo.LoadData(transaction.ICCardSystemRelatedData);

                        transaction.CardHolderName = emvInfo.CardHolderName;
                        transaction.ApplicationID = emvInfo.ApplicationID;
                        transaction.ApplicationName = emvInfo.ApplicationName;
                        transaction.ApplicationLabel = emvInfo.ApplicationLabel;
                        transaction.SignatureRequired = emvInfo.SignatureRequired;

                        var Field55Content = "";
                        var TLvList = emvInfo.ExtractedTLVList.Where(e => ALlowedEMVTags.Contains(e.TagInt)).ToList();
                        TLvList.ForEach(v => Field55Content += v.ToString().ToUpper());

                        MessageFactory.Instance.SetMessageFieldValue(isoMessage, 55, HexConverter.StringToByteArray(Field55Content));
                        break;
                }
            }
            return isoMessage;
        }
        /// <summary>
        /// Builds the settlement request from the trace number, batch ID and B63 totals. It sends
        /// no amount field.
        /// </summary>
        private IsoMessage SettlmentISo(ExecuteTransactionReq transaction, MessageFormat format)
        {
            SOLRANEX.ISOEngine.IsoMessage isoMessage = MessageFactory.Instance.NewMessage(MessageFormat.ISO8583V87, Convert.ToInt32(transaction.MessageTypeID, 16));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.ProcessingCode_3, transaction.ProcessingCode.PadLeft(6, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.SystemsTraceAuditNr_11, transaction.SystemTraceNr.PadLeft(6, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, 24, functionCode);

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorTerminalId_41, TerminalAcquirerID.PadLeft(8, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorId_42, MerchantAcquirerID.PadRight(15, ' '));

            // BatchID is sent unpadded in field 60.
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.OriginalDataElements_60, transaction.BatchID);

            // B63 is right-filled with '0' to 90 characters. Longer values are not cut, and a null
            // B63 throws NullReferenceException.
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.PrivateUse_63, transaction.B63.PadRight(90, '0'));

            return isoMessage;
        }
        /// <summary>
        /// Builds the reversal with the common fields. PAN and expiry are added only when a PAN is
        /// known, and no chip or track data is sent.
        /// </summary>
        private IsoMessage ReversalISo(ExecuteTransactionReq transaction, MessageFormat format)
        {
            SOLRANEX.ISOEngine.IsoMessage isoMessage = MessageFactory.Instance.NewMessage(MessageFormat.ISO8583V87, Convert.ToInt32(transaction.MessageTypeID, 16));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.ProcessingCode_3, transaction.ProcessingCode.PadLeft(6, '0'));


            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.TransactionAmount_4, transaction.AmountTrxn.PadLeft(12, '0'));


            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.SystemsTraceAuditNr_11, transaction.SystemTraceNr.PadLeft(6, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, 24, functionCode);

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.MessageReason_25, transaction.MsgReasonCode);


            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorTerminalId_41, TerminalAcquirerID.PadLeft(8, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorId_42, MerchantAcquirerID.PadRight(15, ' '));


            // Expiry goes with the PAN because both come from the same track 2 split in
            // ConvertToExternalRequest.
            if (transaction.PAN != null && transaction.PAN != "")
            {
                byte[] bcd;
                bcd = new byte[transaction.PAN.Length / 2 + transaction.PAN.Length % 2];
                SOLRANEX.ISOEngine.IsoValue.ToBcd(transaction.PAN, bcd);
                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.PAN_2, bcd);

                MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.DateExpired_14, transaction.DateExpiration);
            }

            return isoMessage;
        }
        /// <summary>
        /// Network messages (0800) carry only processing code, trace, field 24, terminal ID and
        /// merchant ID.
        /// </summary>
        private IsoMessage NetworkISo(ExecuteTransactionReq transaction, MessageFormat format)
        {
            SOLRANEX.ISOEngine.IsoMessage isoMessage = MessageFactory.Instance.NewMessage(MessageFormat.ISO8583V87, Convert.ToInt32(transaction.MessageTypeID, 16));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.ProcessingCode_3, transaction.ProcessingCode.PadLeft(6, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.SystemsTraceAuditNr_11, transaction.SystemTraceNr.PadLeft(6, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, 24, functionCode);

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorTerminalId_41, TerminalAcquirerID.PadLeft(8, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorId_42, MerchantAcquirerID.PadRight(15, ' '));

            return isoMessage;
        }
        /// <summary>
        /// Sends every record packed in B60 as its own batch-upload message over one connection.
        /// The connection is opened before the loop and closed in the finally block on return,
        /// failure or exception. It returns the first reply that lacks field 39 or holds a code
        /// other than "00", or, if all succeed, the last reply.
        /// </summary>
        public override IsoMessage SendBatch(ExecuteTransactionReq transaction, MessageFormat format)
        {
            SOLRANEX.ISOEngine.IsoMessage isoMessage = new SOLRANEX.ISOEngine.IsoMessage();
            // Connect is called before the try block, so Disconnect in the finally block runs only
            // when Connect itself has succeeded.
            HostsCommunicator communicator = Host;
            communicator.Connect();
            // B63 is overwritten for each record below, so its incoming value is kept to use for
            // records that have only 13 items.
            string originalB63 = transaction.B63;
            try
            {
            // Records are separated by '|' and items within a record by ','. Trailing separators
            // are trimmed first, so "a,b,|c,d,|" gives two records. An empty B60 still yields one
            // empty record, and reading its second item then throws IndexOutOfRangeException.
            string[] transList = transaction.B60.TrimEnd('|').Split('|');

            for (int i = 0; i < transList.Length; i++)
            {
                // BatchTransaction is the same object as transaction, not a copy. Every record
                // overwrites the caller's request fields, so after the loop the request holds the
                // last record's values. The record list was split from B60 before the loop, so
                // overwriting B60 here does not change later iterations.
                ExecuteTransactionReq BatchTransaction = transaction;
                string[] batchItemArray = transList[i].TrimEnd(',').Split(',');

                // Item positions are fixed: 1 PAN, 2 processing code, 3 amount, 5 local date-time,
                // 6 expiry, 7 entry mode, 8 reason code, 9 retrieval reference, 10 approval code,
                // 11 action code and 12 field 62 value. A record needs at least 13 items.
                BatchTransaction.PAN = batchItemArray[1];
                BatchTransaction.ProcessingCode = batchItemArray[2];
                BatchTransaction.AmountTrxn = batchItemArray[3].PadLeft(12, '0');
                BatchTransaction.DateTimeLocalTrxn = batchItemArray[5];
                BatchTransaction.DateExpiration = batchItemArray[6];
                BatchTransaction.POSEntryMode = batchItemArray[7].PadLeft(3, '0');
                BatchTransaction.MsgReasonCode = batchItemArray[8];
                BatchTransaction.RetrievalRefNr = batchItemArray[9];
                BatchTransaction.ApprovalCode = batchItemArray[10];
                BatchTransaction.ActionCode = batchItemArray[11];

                // The new B60 joins item 0 with item 4 zero-padded to six digits, then right-pads
                // the result to 22 characters. For example, "01" and "123" give "01000123"
                // followed by 14 spaces.
                BatchTransaction.B60 = batchItemArray[0] + batchItemArray[4].PadLeft(6, '0');
                BatchTransaction.B60 = BatchTransaction.B60.PadRight(22, ' ');
                BatchTransaction.B62 = batchItemArray[12].PadLeft(6, '0');

                // A 14th item, when present, replaces B63 with the fixed text "1610" followed by
                // that item. Records with 13 items reuse the incoming B63 saved before the loop.
                BatchTransaction.B63 = batchItemArray.Length == 14 ? "1610" + batchItemArray[13] : originalB63;
                IsoMessage part = BatchUpload(BatchTransaction, format);

                IsoMessageReq request = new IsoMessageReq();
                request.ISO = part.ToString();
                request.MessageBuffer = part.GetBytes();


                // Each upload is sent on the already-open connection, and the reply is cast to
                // IsoMessage.
                IsoMessage batchUploadresponse = (IsoMessage)communicator.SendMessageOnConnected(request);
                // Field 39 is checked for null before its value is read. A missing field or any
                // value other than "00" ends the batch and returns that reply at once, leaving any
                // later records unsent.
                if (batchUploadresponse.GetField(39) == null || batchUploadresponse.GetField(39).Value.ToString() != "00") return batchUploadresponse;
                else isoMessage = batchUploadresponse;
            }
            }
            finally
            {
            // Runs on every exit, including the early return of a failed reply.
            communicator.Disconnect();
            }

            return isoMessage;
        }

        /// <summary>
        /// Re-encrypts the chip's online PIN block. A key fetched from the host decrypts the
        /// request's PINKey with 3DES, and the PIN block is then 3DES-encrypted under that
        /// decrypted key. Any failure is logged and thrown again to the caller, which is SaleISo.
        /// </summary>
        private string EncryptPIN(ExecuteTransactionReq transaction, EMVInfoWrapper swipeEmvData)
        {
            try
            {
                // The host key is fetched on every call; nothing is cached here.
                string keyOfKey = GetEncryptionKeysFromHost(transaction);
                string pinKey = DUKPTDecrypter.Dcrypt3DES(keyOfKey, transaction.PINKey);
                LogManager.LogMessage("set online PIN");

                string encPin = DUKPTDecrypter.Encrypt3DES(swipeEmvData.OnlinePinBlock, pinKey);
                return encPin;
            }
            catch (Exception ex)
            {
                // The exception is logged before it is thrown again, so a failed PIN step is
                // recorded even if the caller handles it.
                LogException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Builds a settlement message from a SettlementModel rather than from a transaction
        /// request. It uses the V93 message format, where every other builder here uses V87.
        /// </summary>
        public override IsoMessage ConvertSettlementModelToISO(SettlementModel settlement, MessageFormat format)
        {
            // BatchTotals must have at least 105 characters. Shorter or missing totals are
            // rejected before any message is created.
            if (settlement.BatchTotals == null || settlement.BatchTotals.Length < 105)
            {
                throw new SOLRANEXSystemException("Invalid Settlement Totals Length");
            }

            // The message type is parsed as hex, as in ConvertToExternalRequest, so "0500" becomes
            // 0x500.
            var isoMessage = MessageFactory.Instance.NewMessage(MessageFormat.ISO8583V93, Convert.ToInt32(settlement.MessageTypeID, 16));
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.ProcessingCode_3, settlement.ProcessingCode.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.SystemsTraceAuditNr_11, settlement.STAN.PadLeft(6, '0'));
            // Field 24 here comes from the acquirer value padded to three digits, not from the
            // class's functionCode.
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.NMI_24, settlement.Acquirer.PadLeft(3, '0'));

            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorTerminalId_41, settlement.TerminalID.PadLeft(8, '0'));
            // The merchant ID is zero-padded on the left, unlike the space padding on the right
            // used by the transaction builders.
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.CardAcceptorId_42, settlement.MerchantID.PadLeft(15, '0'));
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.OriginalDataElements_60, settlement.BatchID.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(isoMessage, ISOFields.PrivateUse_63, settlement.BatchTotals);

            return isoMessage;
        }


        /// <summary>
        /// Copies a host reply onto the internal response. Optional fields are read only when
        /// present. The time stamp is rebuilt as a full date-time, and the response text is looked
        /// up from the numeric action code. Conversion replies (0914 with 970000) read fields 55,
        /// 58, 50 and 5 as conversion data; other replies hex-encode fields 55, 63 and 62.
        /// </summary>
        public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
        {
            // The reply must be a SOLRANEX IsoMessage, or the cast throws InvalidCastException.
            SOLRANEX.ISOEngine.IsoMessage isoResponse = (SOLRANEX.ISOEngine.IsoMessage)externalResponse;

            internalResponse.MessageTypeID = isoResponse.TypeStr;
            // Field 3 is treated as required, since ToString on its missing value would throw.
            internalResponse.ProcessingCode = isoResponse.GetObjectValue(ISOFields.ProcessingCode_3).ToString().PadLeft(6, '0');

            if (isoResponse.GetObjectValue(ISOFields.TransactionAmount_4) != null)
                internalResponse.AmountTrxn = isoResponse.GetObjectValue(ISOFields.TransactionAmount_4).ToString();
            if (isoResponse.GetObjectValue(ISOFields.SystemsTraceAuditNr_11) != null)
                internalResponse.SystemTraceNr = isoResponse.GetObjectValue(ISOFields.SystemsTraceAuditNr_11).ToString();
            // DateTimeLocalTrxn first receives field 12 (HHmmss) and DateEffective receives field
            // 13 (MMdd). The block below joins them.
            if (isoResponse.GetObjectValue(ISOFields.TimeLocalTrxn_12) != null)
                internalResponse.DateTimeLocalTrxn = isoResponse.GetObjectValue(ISOFields.TimeLocalTrxn_12).ToString();

            if (isoResponse.GetObjectValue(ISOFields.DateLocalTrxn_13) != null)
                internalResponse.DateEffective = isoResponse.GetObjectValue(ISOFields.DateLocalTrxn_13).ToString().PadLeft(4, '0');

            try
            {
                // The joined text is MMdd + HHmmss, parsed as MMddHHmmss with the invariant
                // culture. The year is not in the text, so it comes from the parser's default. If
                // parsing fails, DateTime is not set here.
                if (internalResponse.DateEffective != null && internalResponse.DateTimeLocalTrxn != null)
                {
                    DateTime parsedDateTime;
                    if (DateTime.TryParseExact(internalResponse.DateEffective + internalResponse.DateTimeLocalTrxn, "MMddHHmmss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out parsedDateTime))
                    {
                        internalResponse.DateTime = parsedDateTime;
                    }
                }

                // When a date-time is known, DateTimeLocalTrxn is rewritten as yyMMddHHmmss.
                // Characters 2 to 5 are then MMdd and characters 6 to 11 HHmmss, the same slices
                // the request builders read.
                if (internalResponse.DateTime.HasValue)
                    internalResponse.DateTimeLocalTrxn = internalResponse.DateTime.Value.ToString("yyMMddHHmmss");

            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            // Field 24 from the reply is kept as the function code.
            if (isoResponse.GetObjectValue(ISOFields.NMI_24) != null)
                internalResponse.FunctionCode = isoResponse.GetObjectValue(ISOFields.NMI_24).ToString();

            if (isoResponse.GetObjectValue(ISOFields.RetrievalRefNr_37) != null)
                internalResponse.RetrievalRefNr = isoResponse.GetObjectValue(ISOFields.RetrievalRefNr_37).ToString();

            if (isoResponse.GetObjectValue(ISOFields.AuthorizationIDResponse_38) != null)
                internalResponse.ApprovalCode = isoResponse.GetObjectValue(ISOFields.AuthorizationIDResponse_38).ToString();

            if (isoResponse.GetObjectValue(ISOFields.ResponseCode_39) != null)
            {
                internalResponse.ActionCode = isoResponse.GetObjectValue(ISOFields.ResponseCode_39).ToString();
                try
                {
                    int actionCode = 0;
                    // The action code is matched numerically, so "05" and "5" both find code 5. A
                    // code missing from the cached list gives an empty message, and a non-numeric
                    // code leaves Message unchanged.
                    if (int.TryParse(internalResponse.ActionCode, out actionCode))
                    {
                        TransactionResponseCode _actionCodeInfo = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => t.Code == actionCode);
                        internalResponse.Message = (_actionCodeInfo == null ? "" : _actionCodeInfo.Description);
                    }
                }
                catch (Exception ex)
                {
                    LogException(ex);
                }
            }


            if (isoResponse.GetObjectValue(ISOFields.CardAcceptorTerminalId_41) != null)
            {
                internalResponse.CardAcceptorTerminalID = isoResponse.GetObjectValue(ISOFields.CardAcceptorTerminalId_41).ToString();
            }
            // Conversion replies are recognised by both message type and processing code. Their
            // field 55 and 58 bytes are read as ASCII text for exchange rate and margin, and field
            // 5 replaces AmountTrxn.
            if (internalResponse.MessageTypeID == MessageTypeConstants.MT0914 && internalResponse.ProcessingCode == ProcessingCodeConstants.PC970000)
            {
                if (isoResponse.GetObjectValue(55) != null)
                {
                    internalResponse.ExchangeRate = Encoding.ASCII.GetString((byte[])isoResponse.GetObjectValue(55));
                }
                if (isoResponse.GetObjectValue(58) != null)
                {
                    internalResponse.MarginRatePercentage = Encoding.ASCII.GetString((byte[])isoResponse.GetObjectValue(58));
                }
                if (isoResponse.GetObjectValue(ISOFields.CurrencyCodeReconciliation_50) != null)
                {
                    internalResponse.ForeignCurrencyCode = isoResponse.GetObjectValue(ISOFields.CurrencyCodeReconciliation_50).ToString();
                }
                if (isoResponse.GetObjectValue(ISOFields.AmountReconciliation_5) != null)
                {
                    internalResponse.AmountTrxn = isoResponse.GetObjectValue(ISOFields.AmountReconciliation_5).ToString();
                }
            }
            else
            {
                // For all other replies, fields 55, 63 and 62 are cast to byte arrays and stored
                // as hex strings. A reply that holds any of them in another type fails the cast.
                if (isoResponse.GetObjectValue(55) != null)
                {
                    internalResponse.ICCardSystemRelatedData = HexConverter.ByteArrayToString((byte[])isoResponse.GetObjectValue(55));
                }


                if (isoResponse.GetObjectValue(ISOFields.PrivateUse_63) != null)
                    internalResponse.field63 = HexConverter.ByteArrayToString((byte[])isoResponse.GetObjectValue(ISOFields.PrivateUse_63));

                if (isoResponse.GetObjectValue(ISOFields.Reserved_private_62) != null)
                    internalResponse.B62 = HexConverter.ByteArrayToString((byte[])isoResponse.GetObjectValue(ISOFields.Reserved_private_62));
            }
        }

        /// <summary>
        /// Accepts every terminal and merchant pairing without checking it.
        /// </summary>
        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq request)
        {
            return true;
        }

        /// <summary>
        /// Returns a model with IsSendSMS false and no other values set, so no SMS is produced for
        /// this host.
        /// </summary>
        public override SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
        {
            var model = new SMSModel() { IsSendSMS = false };
            return model;
        }
    }
}
