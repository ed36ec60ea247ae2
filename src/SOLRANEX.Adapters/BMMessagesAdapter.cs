/*
 * Turns internal transaction requests into byte-encoded ISO messages for the host in the
 * BestMoneyISO format, and copies host replies back into internal response objects.
 * ConvertToExternalRequest reads the message type, creates an empty message with it, and hands
 * that message to one of four private builders, each of which fills the fields for its kind of
 * request. The transaction builder also writes derived values back onto the request: PAN, expiry
 * date and, for chip reads, card and application details. ConvertFromExternalResponse reads fields
 * in the other direction and looks up a text for the action code. SendBatchData keeps one host
 * connection open while it sends a batch as a series of file-management messages, advancing the
 * trace number after each acknowledged record.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.CubeMessages;
using Common.Message.IntegrationMessages;
using Common.Message.IntegrationMessages.UPG;
using Framework.Manager;
using SOLRANEX.ISOEngine;
using SOLRANEX.TLVParser;
using SOLRANEX.Utilities;
using SOLRANEX.HostsCommunicatorEngine;
using System;
using System.Globalization;
using System.Linq;
using ISOFields = SOLRANEX.ISOEngine.ISOFields;

namespace SOLRANEX.Adapters
{
    /// <summary>
    /// Both directions go through MessageFactory.Instance for creating messages and setting fields,
    /// so field formats come from the BestMoneyISO definition rather than from this class.
    /// </summary>
    public class BMMessagesAdapter : ISOMessagesAdapter
    {
        /// <summary>
        /// EMV tag numbers allowed into IntAdditionalData for chip reads. A TLV from the card is
        /// copied only if its TagInt is in this set. Output order follows ExtractedTLVList, not
        /// this array, so reordering these values does not change the message.
        /// </summary>
        int[] ALlowedEMVTags = new[] { 0x82, 0x84, 0x95, 0x9A, 0x9C, 0x5F2A, 0x9F02, 0x9F03, 0x9F10, 0x9F1A, 0x9F26, 0x9F27, 0x9F36, 0x9F37 };

        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq transaction, Common.Constants.MessageFormat format)
        {
            // MessageTypeID is parsed as base 16, so the type string "1304" becomes 4868 and is
            // routed to the file-management builder below. A string that is not valid hex throws
            // here, before any field is set.
            IsoMessage message = MessageFactory.Instance.NewMessage(Common.Constants.MessageFormat.BestMoneyISO, Convert.ToInt32((string)transaction.MessageTypeID, 16), false);
            // Padding happens after the parse and only changes the stored request. Hex parsing
            // ignores leading zeros, so "304" and "0304" give the same type number.
            transaction.MessageTypeID = ((string)transaction.MessageTypeID).PadLeft(4, '0');
            // Cases are the decimal forms of hex type strings: 0x1304 = 4868, 0x1804 = 6148,
            // 0x1520 = 5408, and 0x1100, 0x1200, 0x1220, 0x1420 for the transaction group. Any
            // other type falls through with no fields set, but it is still serialized and
            // returned.
            switch (message.Type)
            {
                case 4868:
                    ConvertFileManagementRequest(transaction, message);
                    break;
                case 6148:
                    ConvertNetworkRequest(transaction, message);
                    break;
                case 5408:
                    ConvertSttlementRequest(transaction, message);
                    break;
                case 4352:
                case 4608:
                case 4640:
                case 5152:
                    ConvertTransactionRequest(transaction, message);
                    break;
            }

            message.CleanUpFields();

            // The request carries both the text form and the byte buffer of the same message,
            // taken after every field has been set.
            IsoMessageReq request = new IsoMessageReq();
            
            request.ISO = message.ToString();
            request.MessageBuffer = message.GetBytes();

            return request;
        }

        private void ConvertTransactionRequest(ExecuteTransactionReq transaction, IsoMessage message)
        {
            // An empty amount stops the build before anything is written, so a half-filled
            // transaction message is never produced.
            if (String.IsNullOrEmpty(transaction.AmountTrxn))
                throw new SOLRANEXSystemException("Transaction Data Not Set");

            
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.ProcessingCode, transaction.ProcessingCode);
            // Amount is zero-filled to 12 characters, e.g. "1500" becomes "000000001500".
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.AmountTrxn, transaction.AmountTrxn.PadLeft(12, '0'));
            // Transmission time is the local time with its last two characters (seconds) dropped,
            // so a 12-digit yyMMddHHmmss value becomes 10 digits. A value shorter than two
            // characters throws.
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.TransmissionDateTime, transaction.DateTimeLocalTrxn.Substring(0, transaction.DateTimeLocalTrxn.Length - 2));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.SystemTraceNr, transaction.SystemTraceNr.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DateTimeLocalTrxn, transaction.DateTimeLocalTrxn);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.POSEntryMode, transaction.POSEntryMode);
            MessageFactory.Instance.SetMessageFieldValue(message, Common.Constants.ISOFields.DateCapture, transaction.DateCapture);
            if (!String.IsNullOrEmpty(transaction.CardSequenceNr))
                MessageFactory.Instance.SetMessageFieldValue(message, Common.Constants.ISOFields.CardSequenceNr, transaction.CardSequenceNr);
            MessageFactory.Instance.SetMessageFieldValue(message, Common.Constants.ISOFields.FunctionCode, transaction.FunctionCode);
            if (!String.IsNullOrEmpty(transaction.MsgReasonCode))
                MessageFactory.Instance.SetMessageFieldValue(message, Common.Constants.ISOFields.MsgReasonCode, transaction.MsgReasonCode);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CardAcceptorBusinessCode, transaction.CardAcceptorBusinessCode);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.AcquirerNetworkIDCode, transaction.AcquiringInstID);
            if (!String.IsNullOrEmpty(transaction.ExtendedPAN))
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.ExtendedPAN, transaction.ExtendedPAN);
            MessageFactory.Instance.SetMessageFieldValue(message, Common.Constants.ISOFields.RetrievalReferenceNr, transaction.SystemTraceNr + transaction.ReversalNo);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CardAcceptorTerminalID, transaction.CardAcceptorTerminalID);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CardAcceptorIDcode, transaction.CardAcceptorIDcode.PadRight(15, ' '));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CardAcceptorNameLocation, transaction.CardAcceptorNameLocation);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CurrencyCodeTrxn, transaction.CurrencyCodeTrxn);
            MessageFactory.Instance.SetMessageFieldValue(message, Common.Constants.ISOFields.SecurityRelatedControlInfo, transaction.SecurityRelatedControlInfo);
            if (!String.IsNullOrEmpty(transaction.OriginalDataElements))
                MessageFactory.Instance.SetMessageFieldValue(message, Common.Constants.ISOFields.OriginalDataElements, transaction.OriginalDataElements);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.Versions, transaction.versions);

            // The seventh character (index 6) of POSEntryMode selects how card data is read.
            // POSEntryMode must have at least seven characters and a digit at that place, or this
            // line throws before the switch.
            switch (int.Parse(transaction.POSEntryMode.Substring(6, 1)))
            {
                
                case 1:
                case 6:
                    break;
                case 2:
                case 8:
                    transaction.PAN = transaction.Track2Data.Split('=')[0];
                    MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.Track2Data, transaction.Track2Data);
                    transaction.DateExpiration = transaction.Track2Data.Split('=')[1].Substring(0, 4);
                    MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DateExpiration, transaction.DateExpiration);
                    if (!String.IsNullOrEmpty(transaction.PINData))
                    {
                        // PIN data is optional. When present, it is converted with
                        // StringToByteArray before being set.
                        MessageFactory.Instance.SetMessageFieldValue(message, Common.Constants.ISOFields.PINData, transaction.PINData.StringToByteArray());
                    }
                    break;
                case 5:
                    {
                        EMVInfoWrapper swipeEmvData = new EMVInfoPlainWrapper();
                        // The chip path parses ICCardSystemRelatedData. The card's name,
                        // application and signature details are then copied onto the request, so
                        // the caller sees them after conversion.
                        swipeEmvData.LoadData(transaction.ICCardSystemRelatedData);

                        transaction.CardHolderName = swipeEmvData.CardHolderName;
                        transaction.ApplicationID = swipeEmvData.ApplicationID;
                        transaction.ApplicationName = swipeEmvData.ApplicationName;
                        transaction.ApplicationLabel = swipeEmvData.ApplicationLabel;
                        transaction.SignatureRequired = swipeEmvData.SignatureRequired;
                        var Field55Content = "";
                        var allTags = swipeEmvData.ExtractedTLVList.Where(e => ALlowedEMVTags.Contains(e.TagInt)).ToList();
                        // Each allowed TLV's text form is upper-cased and appended in list order.
                        // If no tag is allowed, an empty string is converted and still set as
                        // IntAdditionalData.
                        allTags.ForEach(v => Field55Content += v.ToString().ToUpper());

                        MessageFactory.Instance.SetMessageFieldValue(message, Common.Constants.ISOFields.IntAdditionalData, Field55Content.StringToByteArray());
                        // Track 2 read from the chip replaces any track 2 already on the request.
                        // When the chip has none, the request's own track 2 is kept and used
                        // below.
                        if ((swipeEmvData.Track2Data != null))
                        {
                            transaction.Track2Data = swipeEmvData.Track2Data;
                        }
                        // Here an empty track 2 is skipped instead of split. Then PAN comes only
                        // from what the request already held.
                        if (transaction.Track2Data != null && transaction.Track2Data != "")
                        {
                            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.Track2Data, transaction.Track2Data);
                            transaction.PAN = transaction.Track2Data.Split('=')[0];
                            transaction.DateExpiration = transaction.Track2Data.Split('=')[1].Substring(0, 4);
                            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DateExpiration, transaction.DateExpiration);
                        }
                        if (!String.IsNullOrEmpty(transaction.PINData))
                        {
                            MessageFactory.Instance.SetMessageFieldValue(message, Common.Constants.ISOFields.PINData, transaction.PINData.StringToByteArray());
                        }
                        if (swipeEmvData.OnlinePinBlock != null && swipeEmvData.OnlinePinBlock != "")
                        {
                            if (transaction.PINKey != null && transaction.PINKey != "")
                            {
                                String PinBlock = ((String)EncryptPIN(transaction, swipeEmvData)).ToUpper();
                                MessageFactory.Instance.SetMessageFieldValue(message, Common.Constants.ISOFields.PINData, PinBlock);
                            }
                            else
                            {
                                MessageFactory.Instance.SetMessageFieldValue(message, Common.Constants.ISOFields.PINData, swipeEmvData.OnlinePinBlock);
                            }
                            

                        }

                        break;
                    }

                default:
                    throw new SOLRANEXSystemException("Unkown POS Entry Mode " + transaction.POSEntryMode);
            }

            // Every path ends here. The PAN is upper-cased and trailing 'F' characters are
            // stripped before being sent, e.g. "123456789012345F" becomes "123456789012345". A
            // null PAN throws.
            transaction.PAN = transaction.PAN.ToUpper().TrimEnd('F');
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.PAN, transaction.PAN);
        }

        private void ConvertNetworkRequest(ExecuteTransactionReq transaction, IsoMessage message)
        {
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.TransmissionDateTime, DateTime.UtcNow.ToString("yyMMddHHmm"));

            // The trace number is sent as given, without the six-digit padding used by the
            // transaction and settlement builders.
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.SystemTraceNr, transaction.SystemTraceNr);

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DateTimeLocalTrxn, DateTime.UtcNow.ToString("yyMMddHHmmss"));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DateCapture, transaction.DateCapture.PadLeft(4, '0'));

            MessageFactory.Instance.SetMessageFieldValue(message, Common.Constants.ISOFields.FunctionCode, transaction.FunctionCode);

            // Retrieval reference is the trace number followed by six zeros, e.g. "000042" becomes
            // "000042000000".
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.RetrievalReferenceNr, transaction.SystemTraceNr + "000000");

            // Terminal ID is left-padded with zeros to 8 characters; merchant ID is right-padded
            // with spaces to 15.
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CardAcceptorTerminalID, transaction.CardAcceptorTerminalID.PadLeft(8, '0'));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CardAcceptorIDcode, transaction.CardAcceptorIDcode.PadRight(15, ' '));

            // Security info is set only when non-empty, so an empty value leaves the field out
            // instead of sending it blank.
            if (!String.IsNullOrEmpty(transaction.SecurityRelatedControlInfo))
            { 
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.SecurityRelatedControlInfo, transaction.SecurityRelatedControlInfo);
        }

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.Versions, transaction.versions);


        }

        private void ConvertFileManagementRequest(ExecuteTransactionReq transaction, IsoMessage message)
        {

            // File-management requests use the same clock-based time fields and trace-number
            // handling as network requests. They add the acquirer ID, the message number, and the
            // optional data record and file name.
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.TransmissionDateTime, DateTime.UtcNow.ToString("yyMMddHHmm"));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.SystemTraceNr, transaction.SystemTraceNr);

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DateTimeLocalTrxn, DateTime.UtcNow.ToString("yyMMddHHmmss"));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DateCapture, transaction.DateCapture.PadLeft(4, '0'));

            // Function code is optional here, unlike in the network builder, which always sets it.
            if (!String.IsNullOrEmpty(transaction.FunctionCode))
            MessageFactory.Instance.SetMessageFieldValue(message, Common.Constants.ISOFields.FunctionCode, transaction.FunctionCode);

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.AcquirerNetworkIDCode, transaction.AcquiringInstID);

            MessageFactory.Instance.SetMessageFieldValue(message,ISOFields.RetrievalReferenceNr, transaction.SystemTraceNr + "000000");

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CardAcceptorTerminalID, transaction.CardAcceptorTerminalID.PadLeft(8, '0'));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CardAcceptorIDcode, transaction.CardAcceptorIDcode.PadRight(15, ' '));

            if (!String.IsNullOrEmpty(transaction.SecurityRelatedControlInfo))
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.SecurityRelatedControlInfo, transaction.SecurityRelatedControlInfo);

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.Versions, transaction.versions);

            // MsgNr is zero-padded to 8 characters and must not be null. SendBatchData fills this
            // field with its running trace number instead.
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.MsgNetworkManagmentInfo, transaction.MsgNr.PadLeft(8, '0'));

            if (!String.IsNullOrEmpty(transaction.DataRecord))
            {
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.NetworkManagmentData, transaction.DataRecord);

            }

            // The file name goes into DataReceiving. ConvertFromExternalResponse reads the same
            // field back into Filename as ASCII text.
            if (!String.IsNullOrEmpty(transaction.Filename))
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DataReceiving, transaction.Filename);

        }

        /// <summary>
        /// Settlement requests read counts and amounts from transaction.SettlementData, which must
        /// be non-null. Time fields come from the request, as in the transaction builder, not from
        /// the clock.
        /// </summary>
        private void ConvertSttlementRequest(ExecuteTransactionReq transaction, IsoMessage message)
        {
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.SystemTraceNr, transaction.SystemTraceNr.PadLeft(6, '0'));

            if (!String.IsNullOrEmpty(transaction.SettlementData.MessageAuthentication))
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.MAC, transaction.SettlementData.MessageAuthentication.PadLeft(8, '0'));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DateCapture, transaction.DateCapture.PadLeft(4, '0'));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CardAcceptorTerminalID, transaction.CardAcceptorTerminalID.PadLeft(8, '0'));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CardAcceptorIDcode, transaction.CardAcceptorIDcode.PadRight(15, ' '));

            // Counts are zero-padded to 10 digits and amounts to 16, e.g. a CreditAmount of 2500
            // becomes "0000000000002500". Values longer than the width are sent unchanged, since
            // padding never truncates.
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CreditNumber, transaction.SettlementData.CreditNumber.ToString().PadLeft(10, '0'));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CreditAmount, transaction.SettlementData.CreditAmount.ToString().PadLeft(16, '0'));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CreditReversalAmount, transaction.SettlementData.CreditReversalAmount.ToString().PadLeft(16, '0'));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CreditReverseNo, transaction.SettlementData.CreditReverseNo.ToString().PadLeft(10, '0'));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DebitAmount, transaction.SettlementData.DebtAmount.ToString().PadLeft(16, '0'));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DebitReversalAmount, transaction.SettlementData.DebtReversalAmount.ToString().PadLeft(16, '0'));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DebitNumber, transaction.SettlementData.DebitNumber.ToString().PadLeft(10, '0'));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DebitReverseNo, transaction.SettlementData.DebitReverseNo.ToString().PadLeft(10, '0'));

            MessageFactory.Instance.SetMessageFieldValue(message, Common.Constants.ISOFields.FunctionCode, transaction.FunctionCode.PadLeft(3, '0'));

            // Net amount uses a width of 17, one more than the other amounts.
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.NetAmountHost, transaction.SettlementData.NetAmount.ToString().PadLeft(17, '0'));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.AcquirerNetworkIDCode, transaction.AcquiringInstID);

            if (!String.IsNullOrEmpty(transaction.ExtendedPAN))
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.ExtendedPAN, transaction.ExtendedPAN);

            // Pay counts are nullable and are sent only when they have a value. The nullable's
            // text form is its number.
            if (transaction.SettlementData.PayNo.HasValue)
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.PayNo, transaction.SettlementData.PayNo.ToString().PadLeft(10, '0'));

            if (transaction.SettlementData.PayReverseNo.HasValue)
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.PayReverseNo, transaction.SettlementData.PayReverseNo.ToString().PadLeft(10, '0'));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.CurrencyCodeHost, transaction.CurrencyCodeTrxn.PadLeft(3, '0'));

            // Redemption number is sent as plain text, with no padding.
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.RedemptionNumber, transaction.SettlementData.RedemptionNumber.ToString());

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.RetrievalReferenceNr, transaction.SystemTraceNr + "000000");

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.SecurityRelatedControlInfo, transaction.SecurityRelatedControlInfo);

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.TransmissionDateTime, transaction.DateTimeLocalTrxn.Substring(0, transaction.DateTimeLocalTrxn.Length - 2));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.DateTimeLocalTrxn, transaction.DateTimeLocalTrxn);

            MessageFactory.Instance.SetMessageFieldValue(message, Common.Constants.ISOFields.AdditionalAmounts, transaction.SettlementData.AdditionalAmounts);
        }

        /// <summary>
        /// Re-encrypts the chip's online PIN block. A key string is obtained from the host, then
        /// Dcrypt3DES combines it with the request's PINKey to get KEK. The PIN block is encrypted
        /// under KEK with Encrypt3DES. Any failure in these steps is logged and then thrown again
        /// to the caller, so the transaction build stops.
        /// </summary>
        private string EncryptPIN(ExecuteTransactionReq transaction, EMVInfoWrapper swipeEmvData)
        {
            try
            {
                //Get Encryption Keys from Host
                string EncryptionKeyStr = GetEncryptionKeysFromHost(transaction);

                //Decrypt 3DES
                var KEK = DUKPKey.DUKPTDecrypter.Dcrypt3DES(EncryptionKeyStr, transaction.PINKey);

                
                
                LogManager.LogMessage("set online PIN");
                //Encrypt 3DES PINBLOCK
                var encryptedPin = DUKPKey.DUKPTDecrypter.Encrypt3DES(swipeEmvData.OnlinePinBlock, KEK);
                return encryptedPin;

            }
            catch (Exception ex)
            {
                LogException(ex);
                throw ex;
            }
        }

        public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
        {
            // The external response must be an IsoMessage, or the cast throws.
            var message = (IsoMessage)externalResponse;

            internalResponse.MessageTypeID = message.TypeStr;

            // Each field is copied only when present, so values already on internalResponse are
            // kept for fields the host did not send. Some fields are byte arrays decoded as ASCII,
            // and others are taken through ToString.
            if (message.GetObjectValue(ISOFields.CardAcceptorTerminalID) != null)
                internalResponse.CardAcceptorTerminalID = message.GetObjectValue(ISOFields.CardAcceptorTerminalID).ToString();

            if (message.GetObjectValue(ISOFields.CardAcceptorIDcode) != null)
                internalResponse.CardAcceptorIDcode = message.GetObjectValue(ISOFields.CardAcceptorIDcode).ToString();

            if (message.GetObjectValue(ISOFields.AdditionalResponseData) != null)
                internalResponse.field63 = System.Text.Encoding.ASCII.GetString((byte[])message.GetObjectValue(ISOFields.AdditionalResponseData));

            if (message.GetObjectValue(ISOFields.SecurityRelatedControlInfo) != null)
                internalResponse.SecurityRelatedControlInfo = System.Text.Encoding.ASCII.GetString((byte[])message.GetObjectValue(ISOFields.SecurityRelatedControlInfo));

            if (message.GetObjectValue(ISOFields.Versions) != null)
                internalResponse.versions = System.Text.Encoding.ASCII.GetString((byte[])message.GetObjectValue(ISOFields.Versions));

            if (message.GetObjectValue(ISOFields.NetworkManagmentData) != null)
                internalResponse.DataRecord = ((byte[])message.GetObjectValue(ISOFields.NetworkManagmentData)).ByteArrayToString();

            if (message.GetObjectValue(ISOFields.DateAction) != null)
                internalResponse.DateAction = message.GetObjectValue(ISOFields.DateAction).ToString();

            if (message.GetObjectValue(ISOFields.DataReceiving) != null)
                internalResponse.Filename = System.Text.Encoding.ASCII.GetString((byte[])message.GetObjectValue(ISOFields.DataReceiving));

            if (message.GetObjectValue(ISOFields.ProcessingCode) != null)
                internalResponse.ProcessingCode = message.GetObjectValue(ISOFields.ProcessingCode).ToString();

            if (message.GetObjectValue(Common.Constants.ISOFields.FunctionCode) != null)
                internalResponse.FunctionCode = message.GetObjectValue(Common.Constants.ISOFields.FunctionCode).ToString();

            if (message.GetObjectValue(ISOFields.ApprovalCodeExt) != null)
                internalResponse.ApprovalCode = message.GetObjectValue(ISOFields.ApprovalCodeExt).ToString();

            if (message.GetObjectValue(ISOFields.ActionCode) != null)
            {
                internalResponse.ActionCode = message.GetObjectValue(ISOFields.ActionCode).ToString();
                try
                {                 
                    // The action code is parsed as an integer and matched against the cached
                    // response list, e.g. "000" matches code 0. With no match, Message becomes an
                    // empty string. A non-numeric code or a failing cache is logged, and Message
                    // keeps its previous value.
                    var res = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => t.Code == Int32.Parse(internalResponse.ActionCode));
                    internalResponse.Message = res == null ? "" : res.Description;
                }
                catch (Exception ex)
                {
                    LogException(ex);
                }
            }

            if (message.GetObjectValue(ISOFields.SystemTraceNr) != null)
                internalResponse.SystemTraceNr = message.GetObjectValue(ISOFields.SystemTraceNr).ToString();

            if (message.GetObjectValue(ISOFields.RetrievalReferenceNr) != null)
                internalResponse.RetrievalRefNr = message.GetObjectValue(ISOFields.RetrievalReferenceNr).ToString();

            if (message.GetObjectValue(ISOFields.DateTimeLocalTrxn) != null)
                internalResponse.DateTimeLocalTrxn = message.GetObjectValue(ISOFields.DateTimeLocalTrxn).ToString();

            try
            {
                // DateTimeLocalTrxn must be 12 digits in yyMMddHHmmss form, read with the
                // invariant culture. If it is missing or in another form, the error is logged and
                // DateTime keeps its previous value.
                internalResponse.DateTime = DateTime.ParseExact(internalResponse.DateTimeLocalTrxn, "yyMMddHHmmss", CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            if (message.GetObjectValue(Common.Constants.ISOFields.IntAdditionalData) != null)
            {
                internalResponse.ICCardSystemRelatedData = ((byte[])message.GetObjectValue(Common.Constants.ISOFields.IntAdditionalData)).ByteArrayToString();
            }

        }

        /// <summary>
        /// Sends a batch as a chain of file-management messages over one connection. Connect is
        /// called before the try block, so Disconnect in the finally block runs only once Connect
        /// has returned.
        /// </summary>
        public override BatchResponseModel SendBatchData(BatchUploadModel batchData)
        {
            HostsCommunicator Host = this.Host;
            this.Host.Connect();
            try
            {
            var STAN = int.Parse(batchData.STAN);
            // One trailing run of '?' is trimmed and the rest is split on '?'. For example,
            // "A?B?C?" gives three records, each sent with its '?' restored. An empty DATA still
            // gives one empty record, which is sent as "?".
            var dataRecord = batchData.DATA.TrimEnd('?').Split('?');
            for (int i = 0; i < dataRecord.Length; i++)
            {
                // Every record except the last is sent with function code 301; the last one, or
                // the only one, is sent with 300.
                string func = "301";
                if (i == dataRecord.Length - 1)
                    func = "300";
                var isoBatch = MessageFactory.Instance.NewMessage(Common.Constants.MessageFormat.BestMoneyISO, 0x1304, false);
                MessageFactory.Instance.SetMessageFieldValue(isoBatch, ISOFields.TransmissionDateTime, batchData.LocalTransTime.Substring(0, 10));
                // The same STAN counter fills the trace number, the retrieval reference (followed
                // by six zeros) and the 8-digit MsgNetworkManagmentInfo.
                MessageFactory.Instance.SetMessageFieldValue(isoBatch, ISOFields.SystemTraceNr, STAN.ToString().PadLeft(6, '0'));
                MessageFactory.Instance.SetMessageFieldValue(isoBatch, ISOFields.DateTimeLocalTrxn, batchData.LocalTransTime);
                MessageFactory.Instance.SetMessageFieldValue(isoBatch, ISOFields.DateCapture, batchData.CaptureDate.PadLeft(4, '0'));
                MessageFactory.Instance.SetMessageFieldValue(isoBatch, Common.Constants.ISOFields.FunctionCode, func);
                MessageFactory.Instance.SetMessageFieldValue(isoBatch, ISOFields.RetrievalReferenceNr, STAN.ToString().PadLeft(6, '0') + "000000");
                MessageFactory.Instance.SetMessageFieldValue(isoBatch, ISOFields.CardAcceptorTerminalID, batchData.TerminalID.PadLeft(8, '0'));
                MessageFactory.Instance.SetMessageFieldValue(isoBatch, ISOFields.CardAcceptorIDcode, batchData.MerchantID.PadRight(15, ' '));
                MessageFactory.Instance.SetMessageFieldValue(isoBatch, ISOFields.Versions, batchData.Versions);

                MessageFactory.Instance.SetMessageFieldValue(isoBatch, ISOFields.MsgNetworkManagmentInfo, STAN.ToString().PadLeft(8, '0'));
                MessageFactory.Instance.SetMessageFieldValue(isoBatch, ISOFields.NetworkManagmentData, dataRecord[i] + "?");
                MessageFactory.Instance.SetMessageFieldValue(isoBatch, ISOFields.DataReceiving, "TRANSACTION");

                var msg = new IsoMessageReq();
                msg.ISO = isoBatch.ToString();
                msg.MessageBuffer = isoBatch.GetBytes();

                IsoMessage response = (IsoMessage)Host.SendMessageOnConnected(msg);

                // Only a field 39 value of "300" advances the counter and moves on to the next
                // record. A missing field 39 also takes the else branch, where reading its Value
                // throws; the connection is still closed by the finally block.
                if (response.GetField(39) != null && response.GetField(39).Value.ToString() == "300")
                {
                    STAN++;
                    continue;
                }
                else
                {
                    // On a reply other than "300", the batch stops. It returns that reply code as
                    // a number and the STAN of the record that got it. For example, with STAN
                    // "41", a failure on the second record returns LastStan 42.
                    return new BatchResponseModel()
                    {
                        ResponseCode = Int32.Parse(response.GetField(39).Value.ToString()),
                        LastStan = STAN,
                    };
                }

            }

            // When every record is acknowledged, the code is 0 and LastStan is one past the last
            // STAN sent. For example, starting at 41 with three records, it returns 44.
            return new BatchResponseModel()
            {
                ResponseCode = 0,
                LastStan = STAN,
            };
            }
            finally
            {
                Host.Disconnect();
            }
        }

        public override IsoMessage SendBatch(ExecuteTransactionReq transaction, Common.Constants.MessageFormat format)
        {

            IsoMessage response = new IsoMessage();



            return response;



        }

        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq request)
        {
            return true;
        }

        /// <summary>
        /// Returns a model with IsSendSMS false and no other property set, whatever the inputs.
        /// </summary>
        public override SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
        {
            return new SMSModel()
            {
                IsSendSMS = false
            };
        }
    }
}
