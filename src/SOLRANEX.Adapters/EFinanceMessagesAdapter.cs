/*
 * Converts internal transaction requests into outgoing card-host messages, and converts the host's
 * replies back into internal response objects. ConvertToExternalRequest normalises the message
 * type, takes PAN and expiry from track 2, and then chooses one private builder from the message
 * type and processing code. Each builder creates a message, fills its fields from the request and
 * from the terminal and merchant identifiers, and may write card details parsed from the chip data
 * back onto the request. SendBatch reuses BatchUpload to send one upload message per packed record
 * over a single connection. ConvertFromExternalResponse maps the reply fields back, including the
 * exchange-rate fields of a currency-conversion reply.
 */
using System;
using System.Linq;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.CubeMessages;
using Common.Message.IntegrationMessages;
using SOLRANEX.ISOEngine;
using ISOFields = SOLRANEX.ISOEngine.ISOFields;
using Framework.Manager;
using System.Text;
using Common.Exceptions;
using System.Globalization;
using SOLRANEX.TLVParser;
using SOLRANEX.Utilities;
using SOLRANEX.Security;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.DUKPKey;
using Common.Message.IntegrationMessages.UPG;

namespace SOLRANEX.Adapters
{
    /// <summary>
    /// Overrides the conversion hooks of ISOMessagesAdapter. TerminalAcquirerID,
    /// MerchantAcquirerID, Host, LogException and GetEncryptionKeysFromHost are used here without
    /// being declared here, so they come from the base type.
    /// </summary>
    public class EFinanceMessagesAdapter : ISOMessagesAdapter
    {
        /// <summary>
        /// Every builder in this class sends this value as the function code.
        /// ConvertSettlementModelToISO sends the settlement's Acquirer value instead. Nothing in
        /// this class reassigns the field.
        /// </summary>
        private string functionCode = "001";

        /// <summary>
        /// Chip tags that may be forwarded, stored as integers and compared with each parsed TLV's
        /// TagInt. Only matching TLVs are copied into the chip data field, in the order the parser
        /// returns them, and all other tags are dropped.
        /// </summary>
        int[] ALlowedEMVTags = { 0x82, 0x84, 0x95, 0x9A, 0x9C, 0x5F2A, 0x9F02, 0x9F03, 0x9F10, 0x9F1A, 0x9F26, 0x9F27, 0x9F36, 0x9F37, 0x5F34, 0x9F09, 0x9F1E, 0x9F33, 0x9F35, 0x9F41, 0x9F53, 0x9F34, 0x9F6E };
        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq transaction, MessageFormat format)
        {
            // The message type string is parsed as hexadecimal, so "0200" becomes the number
            // 0x200, which is the form NewMessage takes here and in every builder.
            IsoMessage Message = MessageFactory.Instance.NewMessage(MessageFormat.CreditCard, Convert.ToInt32(transaction.MessageTypeID, 16), false);
            // Left-padding to four characters lets the string comparisons below match a type given
            // without its leading zero, so "200" becomes "0200".
            transaction.MessageTypeID = transaction.MessageTypeID.PadLeft(4, '0');
            // Settlement requests skip this step. For every other type, a non-empty track 2 sets
            // PAN and expiry. The track must contain '=' and at least four characters after it,
            // otherwise Split or Substring throws.
            if (!String.IsNullOrEmpty(transaction.Track2Data) && transaction.MessageTypeID != "0500")
            {
                // Worked example: "1234567890123456=2512101?" loses the trailing '?', then gives
                // PAN "1234567890123456" and expiry "2512".
                transaction.Track2Data = transaction.Track2Data.TrimEnd('?');
                transaction.PAN = transaction.Track2Data.Split('=')[0];
                transaction.DateExpiration = transaction.Track2Data.Split('=')[1].Substring(0, 4);
            }
            // A 0200 request with processing code 200100 is rewritten to 0100/300000 before
            // dispatch, so it reaches the 0100 branch and is built by PreauthorizationISo. The
            // builders read the type from the request, so the outgoing message is also 0100, and
            // the caller's request keeps the rewritten values.
            if (transaction.MessageTypeID == "0200" && transaction.ProcessingCode == "200100")
            {
                transaction.MessageTypeID = "0100";
                transaction.ProcessingCode = "300000";
            }
            if (transaction.MessageTypeID == "0200")
            {
                // Only the 0200 and 0100 branches check the amount first. An empty amount here
                // throws before any builder runs.
                if (String.IsNullOrEmpty(transaction.AmountTrxn))
                    throw new SOLRANEXSystemException("Transaction Data Not Set");

                // The processing code picks the layout. Any code not listed in this chain makes
                // the 0200 request fail with an exception.
                if (transaction.ProcessingCode == "200000")
                {
                    // Refund ISO
                    Message = RefundISo(transaction, format);
                }
                else if (transaction.ProcessingCode == "020000" || transaction.ProcessingCode == "220000")
                {
                    // Void ISO
                    Message = VoidISo(transaction, format);
                }
                else if (transaction.ProcessingCode == "000000")
                {
                    // Sale ISO
                    Message = SaleISo(transaction, format);
                }
                else if (transaction.ProcessingCode == "002000")
                {
                    // Installment ISO
                    Message = Installment(transaction, format);
                }
                else
                    throw new SOLRANEXSystemException("ProcessingCode Not valid");
            }
            else if (transaction.MessageTypeID == "0400")
            {
                // Reversal ISO
                Message = ReversalISo(transaction, format);
            }
            else if (transaction.MessageTypeID == "0500")
            {
                // Settlment ISO
                Message = SettlmentISo(transaction, format);
            }
            else if (transaction.MessageTypeID == "0320")
            {
                // Batch Upload ISO
                Message = BatchUpload(transaction, format);
            }
            else if (transaction.MessageTypeID == "0800")
            {
                // A network message carries only the processing code, trace number, function code
                // and terminal and merchant identifiers.
                Message = NetworkISo(transaction, format);
            }
            else if (transaction.MessageTypeID == "0220")
            {
                // For 0220, processing code 020000 selects the offline void. Every other code
                // builds an offline sale without further checks.
                if (transaction.ProcessingCode == "020000")
                    Message = OfflineVoidISo(transaction, format);
                else
                    Message = SaleOffline(transaction, format);

            }
            else if (transaction.MessageTypeID == "0904")
            {
                // 970000 is the only processing code accepted for 0904.
                if (transaction.ProcessingCode == "970000")
                {
                    // DCC ISO
                    Message = DynamicCurrencyConversion(transaction, format);
                }
                else
                    throw new SOLRANEXSystemException("ProcessingCode Not valid");
            }
            else if (transaction.MessageTypeID == "0100")
            {
                // Same amount requirement as the 0200 branch, because this path also ends in
                // SaleISo.
                if (String.IsNullOrEmpty(transaction.AmountTrxn))
                    throw new SOLRANEXSystemException("Transaction Data Not Set");

                // 300000 is the only code accepted for 0100, including requests rewritten from
                // 0200/200100 above.
                if (transaction.ProcessingCode == "300000")
                {
                    // Preauthorization ISO
                    Message = PreauthorizationISo(transaction, format);
                }
                else
                    throw new SOLRANEXSystemException("ProcessingCode Not valid");
            }
            else
                throw new SOLRANEXSystemException("Message Type ID Not valid");
            // CleanUpFields runs once on the built message. The message is then serialised twice:
            // as text for ISO and as the wire bytes for MessageBuffer.
            Message.CleanUpFields();
            return new IsoMessageReq
            {
                ISO = Message.ToString(),
                MessageBuffer = Message.GetBytes()
            };
        }

        /// <summary>
        /// A preauthorization uses the sale layout unchanged. It differs only by the message type
        /// and processing code that SaleISo copies from the request.
        /// </summary>
        private IsoMessage PreauthorizationISo(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage m = SaleISo(transaction, format);
            return m;
        }

        /// <summary>
        /// Builds the currency-conversion request. It carries a shortened card number, the amount
        /// and reference identifiers rather than full card data.
        /// </summary>
        private IsoMessage DynamicCurrencyConversion(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage m = MessageFactory.Instance.NewMessage(MessageFormat.CreditCard, Convert.ToInt32(transaction.MessageTypeID, 16), false);
            // This fixed header is set only on this message type. The other builders leave the
            // header as NewMessage creates it.
            m.IsoHeader = "6000050000";
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.ProcessingCode, transaction.ProcessingCode.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.AmountTransaction, transaction.AmountTrxn.PadLeft(12, '0'));
            // When track 2 is present, PAN is taken from it. When it is absent, PAN must already
            // be set and hold at least six characters, or the Substring below throws.
            if (!string.IsNullOrWhiteSpace(transaction.Track2Data))
                transaction.PAN = transaction.Track2Data.Split('=')[0];

            string bin = transaction.PAN.Substring(0, 6);
            // Field 2 receives only the first six digits of the card number, not the full PAN.
            MessageFactory.Instance.SetMessageFieldValue(m, 2, bin); 
            string acquirerID = TerminalAcquirerID;
            // Worked example: an eight-character terminal ID and trace "123" give "0123" appended,
            // making 12 characters. A trace longer than the remaining width is not cut, so the
            // value can exceed 12. A terminal ID longer than 12 gives a negative width, and
            // PadLeft throws.
            acquirerID += transaction.SystemTraceNr.PadLeft(12 - acquirerID.Length, '0');//append  4 digits to Acq ID
            MessageFactory.Instance.SetMessageFieldValue(m, 37, acquirerID.PadLeft(12, '0'));
            // Field 42 is zero-padded on the left here. The other builders right-pad the merchant
            // ID with spaces.
            MessageFactory.Instance.SetMessageFieldValue(m, 42, MerchantAcquirerID.PadLeft(15, '0'));

            // Field 48 is a fixed ASCII constant sent as bytes and is not derived from the
            // request.
            MessageFactory.Instance.SetMessageFieldValue(m, 48, Encoding.ASCII.GetBytes("ALVAVEX"));

            return m;
        }

        /// <summary>
        /// An installment is a sale with field 63 replaced by an installment block.
        /// </summary>
        private IsoMessage Installment(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage m = SaleISo(transaction, format);
            // The block uses the server's local clock, not the transaction date. For example, on
            // 14 March 2025 with campaign "C12" it is "250314" + "1" + "C12   " + "0", which is 14
            // characters. A campaign longer than six characters is not cut. A null CampaignId
            // throws.
            string data = DateTime.Now.ToString("yyMMdd"); // Local Date
            data += (1).ToString().PadLeft(1);
            data += transaction.CampaignId.PadRight(6, ' ');
            data += 0.ToString().PadLeft(1);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.Reserved63, data);
            return m;
        }

        /// <summary>
        /// Builds one 0320 upload message for a single stored transaction. ConvertToExternalRequest
        /// calls it directly, and SendBatch calls it once per record after copying that record into
        /// the request.
        /// </summary>
        private IsoMessage BatchUpload(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage m = MessageFactory.Instance.NewMessage(MessageFormat.CreditCard, Convert.ToInt32(transaction.MessageTypeID, 16), false);
            if (transaction.PAN != null && transaction.PAN != "")
            {
                byte[] result = null;
                // BCD holds two digits per byte, so the buffer is half the length rounded up. A
                // 16-digit PAN needs 8 bytes and a 19-digit PAN needs 9 + 1 = 10 bytes.
                result = new byte[transaction.PAN.Length / 2 + transaction.PAN.Length % 2];
                IsoValue.ToBcd(transaction.PAN, result);
                MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.PrimaryAccountNumber, result);
            }
            else
            {
                // An upload without a PAN is rejected before any other field is set.
                throw new SOLRANEXSystemException("PAN Not Set");
            }

            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.ProcessingCode, transaction.ProcessingCode.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.AmountTransaction, transaction.AmountTrxn.PadLeft(12, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.SystemTraceAuditNumber, transaction.SystemTraceNr.PadLeft(6, '0'));
            // DateTimeLocalTrxn is read as yyMMddHHmmss. For "250314103015", time is "103015" and
            // date is "0314". A value shorter than 12 characters makes Substring throw.
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.TimeLocal, transaction.DateTimeLocalTrxn.Substring(6, 6));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.DateLocalTransaction, transaction.DateTimeLocalTrxn.Substring(2, 4));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.DateCardExpiration, transaction.DateExpiration);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.PointOfServiceEntryMode, transaction.POSEntryMode.PadLeft(3, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.FunctionCode, functionCode);
            // The reason code is padded to two digits here and in SaleOffline. The sale, void,
            // refund and reversal builders send it as given.
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.PointOfServiceConditionCode, transaction.MsgReasonCode.PadLeft(2, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.RetrievalReferenceNumber, transaction.RetrievalRefNr);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.ApprovalCode, transaction.ApprovalCode);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.ActionCode, transaction.ActionCode.PadLeft(2, '0'));

            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.CardAcceptorTerminalIdentification, TerminalAcquirerID.PadLeft(8, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.CardAcceptorIdentificationCode, MerchantAcquirerID.PadRight(15, ' '));

            // B60 is right-padded with spaces to at least 22 characters. SendBatch has already
            // padded it, so the call changes nothing on that path. A null B60 throws.
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.Reserved60, transaction.B60.PadRight(22, ' '));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.Reserved62, transaction.B62);
            // Field 63 is added only when B63 is set. It is sent as a fixed 10-byte buffer, not as
            // text.
            if (transaction.B63 != null)
            {
                // Bytes 0 and 1 hold 0x00 and 0x08, followed by the first eight ASCII bytes of B63
                // padded with spaces. For example, "AB" gives 00 08 41 42 20 20 20 20 20 20.
                // Characters after the eighth are not copied.
                byte[] retRef = Encoding.ASCII.GetBytes(transaction.B63.PadRight(8, ' '));
                byte[] hexArr = new byte[10];
                hexArr[1] = Convert.ToByte(8);
                Array.Copy(retRef, 0, hexArr, 2, 8);

                MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.Reserved63, hexArr);
            }
            // Chip data is optional in an upload. When present, card details parsed from it are
            // copied back onto the request so the caller can read them after conversion.
            if (transaction.ICCardSystemRelatedData != null)
            {
                EMVInfoWrapper emvData = new EMVInfoPlainWrapper();
                emvData.LoadData(transaction.ICCardSystemRelatedData);
                transaction.CardHolderName = emvData.CardHolderName;
                transaction.ApplicationID = emvData.ApplicationID;
                transaction.ApplicationName = emvData.ApplicationName;
                transaction.ApplicationLabel = emvData.ApplicationLabel;
                transaction.SignatureRequired = emvData.SignatureRequired;

                string Field55Content = "";

                // The hex text of each allowed TLV is appended in upper case, then the whole
                // string is turned into bytes for field 55. If no tag is on the list, the string
                // stays empty.
                emvData.ExtractedTLVList.Where(e => ALlowedEMVTags.Contains(e.TagInt)).ToList().ForEach(v => Field55Content += v.ToString().ToUpper());

                MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.IntegratedCircuitCardSystemRelatedData, HexConverter.StringToByteArray(Field55Content));
            }
            return m;
        }

        /// <summary>
        /// Builds the 0220 offline sale. PAN is required, track 2 and approval code are optional,
        /// and the second digit of the entry mode decides whether chip data or the expiry date is
        /// added.
        /// </summary>
        private IsoMessage SaleOffline(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage m = MessageFactory.Instance.NewMessage(MessageFormat.CreditCard, Convert.ToInt32(transaction.MessageTypeID, 16), false);
            if (transaction.PAN != null && transaction.PAN != "")
            {
                byte[] result = null;
                result = new byte[transaction.PAN.Length / 2 + transaction.PAN.Length % 2];
                IsoValue.ToBcd(transaction.PAN, result);
                MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.PrimaryAccountNumber, result);
            }
            else
            {
                throw new SOLRANEXSystemException("PAN Not Set");
            }

            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.ProcessingCode, transaction.ProcessingCode.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.AmountTransaction, transaction.AmountTrxn.PadLeft(12, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.SystemTraceAuditNumber, transaction.SystemTraceNr.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.TimeLocal, transaction.DateTimeLocalTrxn.Substring(6, 6));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.DateLocalTransaction, transaction.DateTimeLocalTrxn.Substring(2, 4));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.PointOfServiceEntryMode, transaction.POSEntryMode.PadLeft(3, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.FunctionCode, functionCode);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.PointOfServiceConditionCode, transaction.MsgReasonCode.PadLeft(2, '0'));
            // The whole track 2 string, including its separator, is packed with ToBcd using the
            // same half-length sizing as the PAN.
            if (transaction.Track2Data != null && transaction.Track2Data != "")
            {
                byte[] result = null;
                result = new byte[transaction.Track2Data.Length / 2 + transaction.Track2Data.Length % 2];
                IsoValue.ToBcd(transaction.Track2Data, result);
                MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.Track2Data, result);
            }
            // An approval code is sent only when one is set. A null value leaves field 38 absent.
            if (transaction.ApprovalCode != null)
                MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.ApprovalCode, transaction.ApprovalCode);

            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.CardAcceptorTerminalIdentification, TerminalAcquirerID.PadLeft(8, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.CardAcceptorIdentificationCode, MerchantAcquirerID.PadRight(15, ' '));

            // The second digit of the three-digit entry mode is taken. For example, "051" gives 5,
            // and "12" becomes "012", which gives 1. A non-digit in that position makes int.Parse
            // throw.
            int entryMode = int.Parse(transaction.POSEntryMode.PadLeft(3, '0').Substring(1, 1));

            // For entry digit 5, chip data is mandatory, and a missing value throws before any
            // parsing.
            if (entryMode == 5)
            {
                EMVInfoWrapper emvData = new EMVInfoPlainWrapper();
                if (transaction.ICCardSystemRelatedData == null)
                    throw new SOLRANEXSystemException("ICCardSystemRelatedData Is empty");
                emvData.LoadData(transaction.ICCardSystemRelatedData);
                transaction.CardHolderName = emvData.CardHolderName;
                transaction.ApplicationID = emvData.ApplicationID;
                transaction.ApplicationName = emvData.ApplicationName;
                transaction.ApplicationLabel = emvData.ApplicationLabel;
                transaction.SignatureRequired = emvData.SignatureRequired;

                string Field55Content = "";

                emvData.ExtractedTLVList.Where(e => ALlowedEMVTags.Contains(e.TagInt)).ToList().ForEach(v => Field55Content += v.ToString().ToUpper());

                MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.IntegratedCircuitCardSystemRelatedData, HexConverter.StringToByteArray(Field55Content));
            }
            else if (entryMode == 1)
            {
                // For entry digit 1, only the expiry date is added. Any other digit adds neither
                // the expiry date nor chip data.
                MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.DateCardExpiration, transaction.DateExpiration);
            }

            return m;
        }
        /// <summary>
        /// Builds the online sale, which is also reused by preauthorization and installment. The
        /// first two digits of the entry mode choose which card data is attached. Magnetic-stripe
        /// and chip paths can rewrite the request's PAN, expiry, track 2 and card details.
        /// </summary>
        private IsoMessage SaleISo(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage m = MessageFactory.Instance.NewMessage(MessageFormat.CreditCard, Convert.ToInt32(transaction.MessageTypeID, 16), false);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.ProcessingCode, transaction.ProcessingCode.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.AmountTransaction, transaction.AmountTrxn.PadLeft(12, '0'));
            // The foreign currency code (field 50) and foreign amount (field 5) are added only
            // when set. The amount is formatted with ToString and left-padded to 12 characters.
            if (!string.IsNullOrWhiteSpace(transaction.ForeignCurrencyCode))
            {
                MessageFactory.Instance.SetMessageFieldValue(m, 50, transaction.ForeignCurrencyCode.PadLeft(3, '0'));
            }
            if (transaction.ForeignAmount > 0 )
            {
                MessageFactory.Instance.SetMessageFieldValue(m, 5, transaction.ForeignAmount.ToString().PadLeft(12, '0'));
            }
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.SystemTraceAuditNumber, transaction.SystemTraceNr.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.PointOfServiceEntryMode, transaction.POSEntryMode.PadLeft(3, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.FunctionCode, functionCode);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.PointOfServiceConditionCode, transaction.MsgReasonCode);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.CardAcceptorTerminalIdentification, TerminalAcquirerID.PadLeft(8, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.CardAcceptorIdentificationCode, MerchantAcquirerID.PadRight(15, ' '));
            // Field 62 receives the trace number unpadded here, while the void, refund and offline
            // void builders pad it to six digits.
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.Reserved62, transaction.SystemTraceNr);
            // Examples: "051" gives "05", and "21" is padded to "021" and gives "02". Any pair not
            // listed below throws in the default case.
            string entryMode = transaction.POSEntryMode.PadLeft(3, '0').Substring(0, 2);
            switch (entryMode)
            {
                // For "01", no card data is added beyond the common fields.
                case "01":
                    break;
                // For "02" and "80", track 2 is packed into field 35, and PAN and expiry are then
                // re-read from it. This requires '=' in the track, as in ConvertToExternalRequest.
                case "02":
                case "80":
                    if (transaction.Track2Data != null && transaction.Track2Data != "")
                    {
                        byte[] result = null;
                        result = new byte[transaction.Track2Data.Length / 2 + transaction.Track2Data.Length % 2];
                        IsoValue.ToBcd(transaction.Track2Data, result);
                        MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.Track2Data, result);
                        transaction.PAN = transaction.Track2Data.Split('=')[0];
                        transaction.DateExpiration = transaction.Track2Data.Split('=')[1].Substring(0, 4);
                    }
                    // PINData is a hex string and is converted to bytes for field 52.
                    if (!String.IsNullOrEmpty(transaction.PINData))
                    {
                        MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.PINData, HexConverter.StringToByteArray(transaction.PINData));
                    }
                    break;
                case "05":
                case "07":
                    EMVInfoWrapper emvData = new EMVInfoPlainWrapper();
                    // The chip data is not checked for null on this path before it is loaded.
                    emvData.LoadData(transaction.ICCardSystemRelatedData);
                    transaction.CardHolderName = emvData.CardHolderName;
                    transaction.ApplicationID = emvData.ApplicationID;
                    transaction.ApplicationName = emvData.ApplicationName;
                    transaction.ApplicationLabel = emvData.ApplicationLabel;
                    transaction.SignatureRequired = emvData.SignatureRequired;

                    string Field55Content = "";

                    emvData.ExtractedTLVList.Where(e => ALlowedEMVTags.Contains(e.TagInt)).ToList().ForEach(v => Field55Content += v.ToString().ToUpper());

                    MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.IntegratedCircuitCardSystemRelatedData, HexConverter.StringToByteArray(Field55Content));
                    // A track 2 found in the chip data replaces the request's track 2. Otherwise
                    // the request's own track 2 is used.
                    if (emvData.Track2Data != null) transaction.Track2Data = emvData.Track2Data;
                    //Contact and Contactless are one transaction we don't need to handle contactless using different code
                    if (transaction.Track2Data != null && transaction.Track2Data != "")
                    {
                        byte[] result = null;
                        result = new byte[transaction.Track2Data.Length / 2 + transaction.Track2Data.Length % 2];
                        // The chip-path track 2 is packed with ToBcdCustom, the routine RefundISo
                        // also uses, while the "02"/"80" branch uses ToBcd.
                        IsoValue.ToBcdCustom(transaction.Track2Data, result);
                        MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.Track2Data, result);
                    }
                    if (!String.IsNullOrEmpty(transaction.PINData))
                    {
                        MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.PINData, HexConverter.StringToByteArray(transaction.PINData));
                    }
                    // The online PIN block from the chip data is handled after PINData, so field
                    // 52 is set again when both exist. With a PINKey set, the block goes through
                    // EncryptPIN and is upper-cased. Without one, the block string is set as text,
                    // whereas the PINData path sets bytes.
                    if (emvData.OnlinePinBlock != null && emvData.OnlinePinBlock != "")
                    {
                        if (transaction.PINKey != null && transaction.PINKey != "")
                        {
                            string es = EncryptPIN(transaction, emvData).ToUpper();
                            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.PINData, es);
                        }
                        else
                        {
                            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.PINData, emvData.OnlinePinBlock);
                        }
                    }
                    break;
                default:
                    // The exception is raised after the common fields are set, and the partly
                    // built message is discarded.
                    throw new SOLRANEXSystemException("Unkown POS Entry Mode " + transaction.POSEntryMode);
            }
            return m;
        }

        /// <summary>
        /// Builds the void. Its amount is sent both in field 4 and, padded to 12 digits, in field
        /// 60. It includes the reference fields of the original transaction.
        /// </summary>
        private IsoMessage VoidISo(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage m = MessageFactory.Instance.NewMessage(MessageFormat.CreditCard, Convert.ToInt32(transaction.MessageTypeID, 16), false);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.ProcessingCode, transaction.ProcessingCode.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.AmountTransaction, transaction.AmountTrxn.PadLeft(12, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.SystemTraceAuditNumber, transaction.SystemTraceNr.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.PointOfServiceEntryMode, transaction.POSEntryMode.PadLeft(3, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.FunctionCode, functionCode);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.PointOfServiceConditionCode, transaction.MsgReasonCode);

            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.CardAcceptorTerminalIdentification, TerminalAcquirerID.PadLeft(8, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.CardAcceptorIdentificationCode, MerchantAcquirerID.PadRight(15, ' '));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.Reserved62, transaction.SystemTraceNr.PadLeft(6, '0'));
            // PAN is required. Without it the method throws after the common fields have been set.
            if (transaction.PAN != null && transaction.PAN != "")
            {
                byte[] result = null;
                result = new byte[transaction.PAN.Length / 2 + transaction.PAN.Length % 2];
                IsoValue.ToBcd(transaction.PAN, result);
                MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.PrimaryAccountNumber, result);

                MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.TimeLocal, transaction.DateTimeLocalTrxn.Substring(6, 6));
            }
            else
                throw new SOLRANEXSystemException("PAN not set");
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.TimeLocal, transaction.DateTimeLocalTrxn.Substring(6, 6));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.DateLocalTransaction, transaction.DateTimeLocalTrxn.Substring(2, 4));

            // Expiry, retrieval reference and approval code are copied without padding or null
            // checks.
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.DateCardExpiration, transaction.DateExpiration);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.RetrievalReferenceNumber, transaction.RetrievalRefNr);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.ApprovalCode, transaction.ApprovalCode);


            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.Reserved60, transaction.AmountTrxn.PadLeft(12, '0'));
            return m;
        }

        /// <summary>
        /// Builds the offline void. The amount field is sent as zeros and the original amount goes
        /// in field 60.
        /// </summary>
        private IsoMessage OfflineVoidISo(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage m = MessageFactory.Instance.NewMessage(MessageFormat.CreditCard, Convert.ToInt32(transaction.MessageTypeID, 16), false);
            if (transaction.PAN != null && transaction.PAN != "")
            {
                byte[] result = null;
                result = new byte[transaction.PAN.Length / 2 + transaction.PAN.Length % 2];
                IsoValue.ToBcd(transaction.PAN, result);
                MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.PrimaryAccountNumber, result);
            }
            else
                throw new SOLRANEXSystemException("PAN not set");
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.ProcessingCode, transaction.ProcessingCode.PadLeft(6, '0'));
            // Field 4 is twelve zeros regardless of the request. AmountTrxn still has to be set,
            // because field 60 pads it below.
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.AmountTransaction, "000000000000");
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.SystemTraceAuditNumber, transaction.SystemTraceNr.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.PointOfServiceEntryMode, transaction.POSEntryMode.PadLeft(3, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.FunctionCode, functionCode);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.PointOfServiceConditionCode, transaction.MsgReasonCode);

            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.CardAcceptorTerminalIdentification, TerminalAcquirerID.PadLeft(8, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.CardAcceptorIdentificationCode, MerchantAcquirerID.PadRight(15, ' '));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.TimeLocal, transaction.DateTimeLocalTrxn.Substring(6, 6));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.DateLocalTransaction, transaction.DateTimeLocalTrxn.Substring(2, 4));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.DateCardExpiration, transaction.DateExpiration);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.RetrievalReferenceNumber, transaction.RetrievalRefNr);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.ApprovalCode, transaction.ApprovalCode);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.ActionCode, transaction.ActionCode);

            // The second digit of the entry mode applies the same rule as in SaleOffline. Here
            // only digit 5 adds anything, and the chip data is loaded without a null check.
            int entryMode = int.Parse(transaction.POSEntryMode.PadLeft(3, '0').Substring(1, 1));

            if (entryMode == 5)
            {
                EMVInfoWrapper emvData = new EMVInfoPlainWrapper();
                emvData.LoadData(transaction.ICCardSystemRelatedData);
                transaction.CardHolderName = emvData.CardHolderName;
                transaction.ApplicationID = emvData.ApplicationID;
                transaction.ApplicationName = emvData.ApplicationName;
                transaction.ApplicationLabel = emvData.ApplicationLabel;
                transaction.SignatureRequired = emvData.SignatureRequired;
                string Field55Content = "";

                emvData.ExtractedTLVList.Where(e => ALlowedEMVTags.Contains(e.TagInt)).ToList().ForEach(v => Field55Content += v.ToString().ToUpper());

                MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.IntegratedCircuitCardSystemRelatedData, HexConverter.StringToByteArray(Field55Content));
            }
            // Field 60 carries the original amount padded to 12 digits, and field 62 the trace
            // number padded to 6.
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.Reserved60, transaction.AmountTrxn.PadLeft(12, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.Reserved62, transaction.SystemTraceNr.PadLeft(6, '0'));
            return m;
        }
        /// <summary>
        /// Builds the refund. Retrieval reference, track 2, PIN and chip data are each added only
        /// when present.
        /// </summary>
        private IsoMessage RefundISo(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage m = MessageFactory.Instance.NewMessage(MessageFormat.CreditCard, Convert.ToInt32(transaction.MessageTypeID, 16), false);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.ProcessingCode, transaction.ProcessingCode.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.AmountTransaction, transaction.AmountTrxn.PadLeft(12, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.SystemTraceAuditNumber, transaction.SystemTraceNr.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.PointOfServiceEntryMode, transaction.POSEntryMode.PadLeft(3, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.FunctionCode, functionCode);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.PointOfServiceConditionCode, transaction.MsgReasonCode);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.CardAcceptorTerminalIdentification, TerminalAcquirerID.PadLeft(8, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.CardAcceptorIdentificationCode, MerchantAcquirerID.PadRight(15, ' '));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.Reserved62, transaction.SystemTraceNr.PadLeft(6, '0'));
            // The retrieval reference is included only when it is not blank.
            if (!String.IsNullOrWhiteSpace(transaction.RetrievalRefNr))
            {
                MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.RetrievalReferenceNumber, transaction.RetrievalRefNr);
            }
            if (transaction.Track2Data != null && transaction.Track2Data != "")
            {
                byte[] result = null;
                result = new byte[transaction.Track2Data.Length / 2 + transaction.Track2Data.Length % 2];
                // Track 2 is packed with ToBcdCustom, as on the chip path of SaleISo, using the
                // same half-length sizing.
                IsoValue.ToBcdCustom(transaction.Track2Data, result);
                MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.Track2Data, result);
            }
            if (!String.IsNullOrEmpty(transaction.PINData))
            {
                MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.PINData, HexConverter.StringToByteArray(transaction.PINData));
            }


            // Chip data is attached only when both entry mode and chip data are non-blank, and
            // only for entry mode "05". Mode "07" and all others send no field 55.
            if (!string.IsNullOrWhiteSpace(transaction.POSEntryMode) && !string.IsNullOrWhiteSpace(transaction.ICCardSystemRelatedData))
            {
                string entryMode = transaction.POSEntryMode.PadLeft(3, '0').Substring(0, 2);
                switch (entryMode)
                {
                    case "05":
                        EMVInfoWrapper emvData = new EMVInfoPlainWrapper();
                        emvData.LoadData(transaction.ICCardSystemRelatedData);
                        transaction.CardHolderName = emvData.CardHolderName;
                        transaction.ApplicationID = emvData.ApplicationID;
                        transaction.ApplicationName = emvData.ApplicationName;
                        transaction.ApplicationLabel = emvData.ApplicationLabel;
                        transaction.SignatureRequired = emvData.SignatureRequired;

                        string Field55Content = "";

                        emvData.ExtractedTLVList.Where(e => ALlowedEMVTags.Contains(e.TagInt)).ToList().ForEach(v => Field55Content += v.ToString().ToUpper());

                        MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.IntegratedCircuitCardSystemRelatedData, HexConverter.StringToByteArray(Field55Content));
                        break;
                }
            }
            return m;
        }
        /// <summary>
        /// Builds the settlement request from the batch number in field 60 and the totals in field
        /// 63. No amount or card data is sent.
        /// </summary>
        private IsoMessage SettlmentISo(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage m = MessageFactory.Instance.NewMessage(MessageFormat.CreditCard, Convert.ToInt32(transaction.MessageTypeID, 16), false);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.ProcessingCode, transaction.ProcessingCode.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.SystemTraceAuditNumber, transaction.SystemTraceNr.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.FunctionCode, functionCode);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.CardAcceptorTerminalIdentification, TerminalAcquirerID.PadLeft(8, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.CardAcceptorIdentificationCode, MerchantAcquirerID.PadRight(15, ' '));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.Reserved60, transaction.BatchID);
            // B63 is right-padded with '0' to at least 90 characters. A longer value is kept
            // whole, and a null value throws.
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.Reserved63, transaction.B63.PadRight(90, '0'));
            return m;
        }

        /// <summary>
        /// Builds the reversal. PAN and expiry are optional, so a reversal can go out with only the
        /// common fields.
        /// </summary>
        private IsoMessage ReversalISo(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage m = MessageFactory.Instance.NewMessage(MessageFormat.CreditCard, Convert.ToInt32(transaction.MessageTypeID, 16), false);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.ProcessingCode, transaction.ProcessingCode.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.AmountTransaction, transaction.AmountTrxn.PadLeft(12, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.SystemTraceAuditNumber, transaction.SystemTraceNr.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.FunctionCode, functionCode);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.PointOfServiceConditionCode, transaction.MsgReasonCode);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.CardAcceptorTerminalIdentification, TerminalAcquirerID.PadLeft(8, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.CardAcceptorIdentificationCode, MerchantAcquirerID.PadRight(15, ' '));
            // The expiry date is sent only together with a PAN. Without a PAN, neither field is
            // set.
            if (transaction.PAN != null && transaction.PAN != "")
            {
                byte[] result = null;
                result = new byte[transaction.PAN.Length / 2 + transaction.PAN.Length % 2];
                IsoValue.ToBcd(transaction.PAN, result);
                MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.PrimaryAccountNumber, result);
                MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.DateCardExpiration, transaction.DateExpiration);
            }
            return m;
        }

        /// <summary>
        /// The network message uses the smallest field set of all the builders.
        /// </summary>
        private IsoMessage NetworkISo(ExecuteTransactionReq transaction, MessageFormat format)
        {
            IsoMessage m = MessageFactory.Instance.NewMessage(MessageFormat.CreditCard, Convert.ToInt32(transaction.MessageTypeID, 16), false);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.ProcessingCode, transaction.ProcessingCode.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.SystemTraceAuditNumber, transaction.SystemTraceNr.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.FunctionCode, functionCode);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.CardAcceptorTerminalIdentification, TerminalAcquirerID.PadLeft(8, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.CardAcceptorIdentificationCode, MerchantAcquirerID.PadRight(15, ' '));
            return m;
        }

        /// <summary>
        /// Uploads every record packed in B60 over one host connection. It returns either the first
        /// rejecting response or, when none rejects, the last response.
        /// </summary>
        public override IsoMessage SendBatch(ExecuteTransactionReq transaction, MessageFormat format)
        {

            // The split below always yields at least one element, so this placeholder is replaced
            // by a real response unless an exception stops the loop first.
            IsoMessage mult = new IsoMessage();
            HostsCommunicator comm = Host;
            // The connection is opened before the try block and shared by every record. The
            // finally block closes it whether the loop ends normally, returns early or throws.
            comm.Connect();
            // The original B63 is saved because each record overwrites B63 on the shared request.
            // A record without a fourteenth value then gets the original value, not the previous
            // record's.
            string origB63 = transaction.B63;
            try
            {
            // Records are separated by '|', and a trailing '|' is removed first. An empty B60
            // yields one empty record, which then fails on the index reads below.
            string[] BatchTransactions = transaction.B60.TrimEnd('|').Split('|');
            for (int i = 0; i < BatchTransactions.Length; i++)
            {
                // tran refers to the same object as transaction, so every assignment below changes
                // the caller's request. After the loop, the request holds the last record's
                // values.
                ExecuteTransactionReq tran = transaction;


                // Fields are separated by ','. Values 1–3 and 5–11 set PAN, processing code,
                // amount, date-time, expiry, entry mode, reason code, reference, approval and
                // action code. Values 0 and 4 form field 60, value 12 forms field 62, and an
                // optional value 13 forms field 63. Fewer than 13 values throws.
                string[] transaData = BatchTransactions[i].TrimEnd(',').Split(',');
                tran.PAN = transaData[1];
                tran.ProcessingCode = transaData[2];
                tran.AmountTrxn = transaData[3].PadLeft(12, '0');
                tran.DateTimeLocalTrxn = transaData[5];
                tran.DateExpiration = transaData[6];
                tran.POSEntryMode = transaData[7].PadLeft(3, '0');
                tran.MsgReasonCode = transaData[8];
                tran.RetrievalRefNr = transaData[9];
                tran.ApprovalCode = transaData[10];
                tran.ActionCode = transaData[11];
                // Worked example: values "001" and "45" give "001" + "000045" = "001000045", which
                // is then right-padded with spaces to 22 characters.
                tran.B60 = transaData[0] + transaData[4].PadLeft(6, '0');
                tran.B60 = tran.B60.PadRight(22, ' ');
                tran.B62 = transaData[12].PadLeft(6, '0');
                // Because BatchUpload copies only eight characters into field 63, only the first
                // four characters of the fourteenth value follow "1610".
                tran.B63 = transaData.Length == 14 ? "1610" + transaData[13] : origB63;

                IsoMessage Message = BatchUpload(tran, format);
                var r = new IsoMessageReq
                {
                    ISO = Message.ToString(),
                    MessageBuffer = Message.GetBytes()
                };

                // Each upload is sent on the already open connection, and the reply is cast to
                // IsoMessage.
                IsoMessage im = (IsoMessage)comm.SendMessageOnConnected(r);
                // The loop stops at the first reply whose action code is present and not "00",
                // returns that reply, and does not send the remaining records. A reply with no
                // action code counts as accepted.
                if (im.GetField((int)ISOFields.ActionCode) != null && im.GetField((int)ISOFields.ActionCode).Value.ToString() != "00") return im;

                mult = im;
            }
            }
            finally
            {
            comm.Disconnect();
            }
            return mult;
        }

        /// <summary>
        /// Re-encrypts the chip's online PIN block under a key derived from the request's PINKey
        /// and a working key fetched from the host.
        /// </summary>
        private string EncryptPIN(ExecuteTransactionReq transaction, EMVInfoWrapper swipeEmvData)
        {
            try
            {
                // The working key is requested from the host on every call and is not cached in
                // this class.
                string workingKey = GetEncryptionKeysFromHost(transaction);
                // PINKey is decrypted with the working key, and the result is used as the key
                // input for the final encryption.
                string oPinBlock = DUKPTDecrypter.Dcrypt3DES(workingKey, transaction.PINKey);
                LogManager.LogMessage("set online PIN");
                // The chip's online PIN block and the decrypted key are passed to Encrypt3DES. The
                // caller upper-cases the returned string before setting field 52.
                string es = DUKPTDecrypter.Encrypt3DES(swipeEmvData.OnlinePinBlock, oPinBlock);
                return es;

            }
            catch (Exception ex)
            {
                // Failures are logged and then rethrown, so SaleISo stops and no message is
                // produced.
                LogException(ex);
                throw ex;
            }
        }


        /// <summary>
        /// Builds a settlement message from a separate settlement model rather than from a
        /// transaction request.
        /// </summary>
        public override IsoMessage ConvertSettlementModelToISO(SettlementModel settlement, MessageFormat format)
        {
            // Totals must be at least 105 characters. A missing or shorter value is rejected
            // before any field is set.
            if (settlement.BatchTotals == null || settlement.BatchTotals.Length < 105)
            {
                throw new SOLRANEXSystemException("Invalid Settlement Totals Length");
            }
            // This message uses the ISO8583 format, whereas every other builder here uses the
            // CreditCard format.
            IsoMessage m = MessageFactory.Instance.NewMessage(MessageFormat.ISO8583, Convert.ToInt32(settlement.MessageTypeID, 16), false);
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.ProcessingCode, settlement.ProcessingCode.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.SystemTraceAuditNumber, settlement.STAN.PadLeft(6, '0'));
            // The function code field carries the acquirer value padded to three digits, not the
            // class's fixed function code.
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.FunctionCode, settlement.Acquirer.PadLeft(3, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.CardAcceptorTerminalIdentification, settlement.TerminalID.PadLeft(8, '0'));
            // The merchant ID is zero-padded on the left here, while the transaction builders
            // right-pad it with spaces.
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.CardAcceptorIdentificationCode, settlement.MerchantID.PadLeft(15, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.Reserved60, settlement.BatchID.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(m, ISOFields.Reserved63, settlement.BatchTotals);
            return m;
        }

        /// <summary>
        /// Maps a host reply onto the internal response. Every field except the processing code is
        /// optional, and a currency-conversion reply fills a different set of fields.
        /// </summary>
        public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
        {
            // The reply must be an IsoMessage, or the cast throws.
            IsoMessage response = (IsoMessage)externalResponse;
            internalResponse.MessageTypeID = response.TypeStr;
            // The processing code is read without a null check, so a reply without it throws here.
            internalResponse.ProcessingCode = response.GetObjectValue(ISOFields.ProcessingCode).ToString().PadLeft(6, '0');
            if (response.GetObjectValue(ISOFields.AmountTransaction) != null) internalResponse.AmountTrxn = response.GetObjectValue(ISOFields.AmountTransaction).ToString();
            if (response.GetObjectValue(ISOFields.SystemTraceAuditNumber) != null) internalResponse.SystemTraceNr = response.GetObjectValue(ISOFields.SystemTraceAuditNumber).ToString();

            // The time field is stored in DateTimeLocalTrxn for now, and is replaced below once it
            // is combined with the date.
            if (response.GetObjectValue(ISOFields.TimeLocal) != null) internalResponse.DateTimeLocalTrxn = response.GetObjectValue(ISOFields.TimeLocal).ToString();
            if (response.GetObjectValue(ISOFields.DateLocalTransaction) != null) internalResponse.DateEffective = response.GetObjectValue(ISOFields.DateLocalTransaction).ToString().PadLeft(4, '0');
            try
            {
                // Worked example: date "0314" and time "103015" give "0314103015", parsed as
                // MMddHHmmss. ParseExact fills in the current year because the format has none.
                if (internalResponse.DateEffective != null && internalResponse.DateTimeLocalTrxn != null)
                    internalResponse.DateTime = DateTime.ParseExact(internalResponse.DateEffective + internalResponse.DateTimeLocalTrxn, "MMddHHmmss", CultureInfo.InvariantCulture);
                // Reformatting to yyMMddHHmmss matches the layout that the request builders cut
                // with Substring(2,4) and Substring(6,6).
                if (internalResponse.DateTime != null) internalResponse.DateTimeLocalTrxn = internalResponse.DateTime.Value.ToString("yyMMddHHmmss");
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            if (response.GetObjectValue(ISOFields.FunctionCode) != null) internalResponse.FunctionCode = response.GetObjectValue(ISOFields.FunctionCode).ToString();
            if (response.GetObjectValue(ISOFields.RetrievalReferenceNumber) != null) internalResponse.RetrievalRefNr = response.GetObjectValue(ISOFields.RetrievalReferenceNumber).ToString();
            if (response.GetObjectValue(ISOFields.ApprovalCode) != null) internalResponse.ApprovalCode = response.GetObjectValue(ISOFields.ApprovalCode).ToString();
            if (response.GetObjectValue(ISOFields.ActionCode) != null)
            {
                internalResponse.ActionCode = response.GetObjectValue(ISOFields.ActionCode).ToString();
                try
                {
                    // The action code is parsed as an integer before the lookup, so "05" matches
                    // code 5. A non-numeric code matches no entry. A failure in the lookup is
                    // logged and leaves Message unset.
                    TransactionResponseCode transactionResponseCode = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => int.TryParse(internalResponse.ActionCode, out int code) && t.Code == code);
                    // An unknown code gives an empty message rather than null.
                    internalResponse.Message = (transactionResponseCode == null) ? "" : transactionResponseCode.Description;
                }
                catch(Exception ex)
                {
                    LogException(ex);
                }
            }
                
            if (response.GetObjectValue(ISOFields.CardAcceptorTerminalIdentification) != null)
            {
                internalResponse.CardAcceptorTerminalID = response.GetObjectValue(ISOFields.CardAcceptorTerminalIdentification).ToString();
            }
            // A currency-conversion reply is recognised by the pair of message type and processing
            // code. Any other reply takes the else branch.
            if (internalResponse.MessageTypeID == MessageTypeConstants.MT0914 && internalResponse.ProcessingCode == ProcessingCodeConstants.PC970000)
            {
                if (response.GetObjectValue(55) != null)
                {
                    // Fields 55 and 58 are decoded as ASCII text. The casts assume the fields hold
                    // byte arrays.
                    internalResponse.ExchangeRate = Encoding.ASCII.GetString((byte[])response.GetObjectValue(55));
                }
                if (response.GetObjectValue(58) != null)
                {
                    internalResponse.MarginRatePercentage = Encoding.ASCII.GetString((byte[])response.GetObjectValue(58));
                }
                if (response.GetObjectValue(50) != null)
                {
                    internalResponse.ForeignCurrencyCode = response.GetObjectValue(50).ToString();
                }
                if (response.GetObjectValue(5) != null)
                {
                    // Field 5 replaces the amount read from field 4 above.
                    internalResponse.AmountTrxn = response.GetObjectValue(5).ToString();
                }
            }
            else
            {
                // Outside currency conversion, fields 55, 63 and 62 are returned as hex strings of
                // their bytes.
                if (response.GetObjectValue(55) != null)
                {
                    internalResponse.ICCardSystemRelatedData = HexConverter.ByteArrayToString((byte[])response.GetObjectValue(55));
                }
                if (response.GetObjectValue(ISOFields.Reserved63) != null) internalResponse.field63 = HexConverter.ByteArrayToString((byte[])response.GetObjectValue(ISOFields.Reserved63));
                if (response.GetObjectValue(ISOFields.Reserved62) != null) internalResponse.B62 = HexConverter.ByteArrayToString((byte[])response.GetObjectValue(ISOFields.Reserved62));
            }
        }

        /// <summary>
        /// Accepts every request, whatever its terminal and merchant values.
        /// </summary>
        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq request)
        {
            return true;
        }

        /// <summary>
        /// SMS sending is switched off for every transaction handled by this adapter.
        /// </summary>
        public override SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
        {
            return new SMSModel() { IsSendSMS = false };
        }
    }
}
