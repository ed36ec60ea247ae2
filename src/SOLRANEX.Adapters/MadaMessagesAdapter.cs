/*
 * Builds ISO messages for the Mada host from internal transaction requests and maps the host's ISO
 * replies back onto the internal response. ConvertToExternalRequest picks Sale or VoidSale by
 * message type, then cleans up fields and prefixes the header with a length before returning both
 * the text and the byte form. ConvertFromExternalResponse copies each field that is present into
 * the internal response, turns the response code into a message and a common success code through
 * the cache, and pulls a receipt token out of field 57. Sale and VoidSale write the normalized
 * trace number and any generated retrieval reference number back onto the incoming request object,
 * so callers see those values afterwards.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using SOLRANEX.ISOEngine;
using ISOFields = SOLRANEX.ISOEngine.ISOFields;
using System;
using System.Linq;
using Common.Message.CubeMessages;
using Framework.Manager;
using SOLRANEX.TLVParser;
using System.Text;
using Common.Message.IntegrationMessages;

namespace SOLRANEX.Adapters
{
    public class MadaMessagesAdapter : ISOMessagesAdapter
    {
        public override ExternalRequestBase ConvertToDCRequest(ExecuteTransactionReq internalRequest, ExternalRequestBase request)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Message type MT1100 builds a sale and MT1220 builds a void; the second test parses
        /// MessageTypeID as an integer, so a non-numeric type that is not MT1100 throws here.
        /// </summary>
        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq internalRequest, MessageFormat format)
        {
            // For any other message type this empty message is what gets cleaned up, framed and
            // sent.
            IsoMessage isoMsg = new IsoMessage();
            if (internalRequest.MessageTypeID == MessageTypeConstants.MT1100)
                isoMsg = Sale(internalRequest, format);
            else if (Int32.Parse(internalRequest.MessageTypeID) == MessageTypeConstants.MT1220)
                isoMsg = VoidSale(internalRequest, format);

            isoMsg.CleanUpFields();
            // Framing runs after CleanUpFields so that the length is taken from the final field
            // set.
            isoMsg = calucalateLength(isoMsg);
            return new Common.Message.IntegrationMessages.IsoMessageReq() { ISO = isoMsg.ToString(), MessageBuffer = isoMsg.GetBytes() };
        }
        public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
        {
            // A direct cast, so the reply must be an IsoMessage; every field below is copied only
            // when present, leaving the matching internal property untouched otherwise.
            IsoMessage response = (IsoMessage)externalResponse;

            internalResponse.MessageTypeID = response.TypeStr;

            if (response.GetObjectValue(ISOFields.ProcessingCode) != null)
            {
                // Restores leading zeros the host value may have lost, e.g. 3000 becomes "003000".
                internalResponse.ProcessingCode = response.GetObjectValue(ISOFields.ProcessingCode).ToString().PadLeft(6, '0');
            }
            if (response.GetObjectValue(ISOFields.AmountTrxn) != null)
            {
                internalResponse.AmountTrxn = response.GetObjectValue(ISOFields.AmountTrxn).ToString();
            }
            if (response.GetObjectValue(ISOFields.DateTime) != null)
            {
                // The host sends month, day and time without a year, so the current year is
                // prefixed; a nine-digit value such as 315142530 is padded to 0315142530 first so
                // the month keeps two digits before parsing as yyyyMMddHHmmss.
                internalResponse.DateTime = DateTime.ParseExact(DateTime.Now.Year.ToString() + response.GetObjectValue(ISOFields.DateTime).ToString().PadLeft(10, '0'), "yyyyMMddHHmmss", null);
            }
            if (response.GetObjectValue(ISOFields.STAN) != null)
            {
                // Keeps the first six characters; a value shorter than six throws.
                internalResponse.SystemTraceNr = response.GetObjectValue(ISOFields.STAN).ToString().Substring(0, 6);
            }
            if (response.GetObjectValue(ISOFields.DateTimeLocalTrxn) != null)
            {
                internalResponse.DateTimeLocalTrxn = response.GetObjectValue(ISOFields.DateTimeLocalTrxn).ToString();
            }
            if (response.GetObjectValue(ISOFields.DateEffective) != null)
            {
                internalResponse.DateEffective = Convert.ToString(response.GetObjectValue(ISOFields.DateEffective));
            }
            if (response.GetObjectValue(ISOFields.POSEntryMode) != null)
            {
                internalResponse.POSEntryMode = Convert.ToString(response.GetObjectValue(ISOFields.POSEntryMode));
            }
            if (response.GetObjectValue(ISOFields.RetrievalRefNr) != null)
            {
                internalResponse.RetrievalRefNr = response.GetObjectValue(ISOFields.RetrievalRefNr).ToString();
                // The retrieval reference number doubles as the transaction number.
                internalResponse.TransactionNo = response.GetObjectValue(ISOFields.RetrievalRefNr).ToString();
            }
            if (response.GetObjectValue(ISOFields.Field60ReservedPrivate) != null)
            {
                // Field 60 of the reply is stored in B62.
                internalResponse.B62 = Convert.ToString(response.GetObjectValue(ISOFields.Field60ReservedPrivate));
            }
            // Fields 63, 70 and 57 are read by number rather than by ISOFields name.
            if (response.GetObjectValue(63) != null)
            {
                internalResponse.field63 = response.GetObjectValue(63).ToString();
            }
            if (response.GetObjectValue(ISOFields.DateCapture) != null)
            {
                internalResponse.CaptureDate = response.GetObjectValue(ISOFields.DateCapture).ToString();
            }
            if (response.GetObjectValue(ISOFields.POSCondCode) != null)
            {
                internalResponse.POSCondCode = response.GetObjectValue(ISOFields.POSCondCode).ToString();
            }
            if (response.GetObjectValue(ISOFields.CurrencyCodeTrxn) != null)
            {
                internalResponse.CurrencyCode = response.GetObjectValue(ISOFields.CurrencyCodeTrxn).ToString();
            }

            if (response.GetObjectValue(ISOFields.RespCode) != null)
            {
                // ActionCode first holds the raw host code; it is used for the cache lookup and
                // the message before it may be replaced below.
                internalResponse.ActionCode = response.GetObjectValue(ISOFields.RespCode).ToString();
               
                var actionCode = CacheManager.Instance.GetActionCodeMada(internalResponse.ActionCode);
                // Approved codes show the bare description; declined ones get the code in front,
                // e.g. "Response: 100 - " followed by the description; a code missing from the
                // cache leaves the message empty.
                if (actionCode != null && actionCode.IsApproved == true)
                {
                    internalResponse.Message = actionCode.Description;
                }
                else
                {
                    internalResponse.Message = actionCode==null?string.Empty: string.Format("Response: {0} - {1}",internalResponse.ActionCode, actionCode.Description);
                }
               
               
                // Each of these host codes is treated as approval and replaced by the common
                // success code, so later checks need only that one value; any other code stays as
                // the host sent it.
                if (internalResponse.ActionCode == "000" || internalResponse.ActionCode == "001" || internalResponse.ActionCode == "002" || internalResponse.ActionCode == "003" || internalResponse.ActionCode == "007" || internalResponse.ActionCode == "060"
                    || internalResponse.ActionCode == "085" || internalResponse.ActionCode == "087" || internalResponse.ActionCode == "089")
                {
                    internalResponse.ActionCode = MiGSConstants.SuccessActionCode;
                }
            }
            if (response.GetObjectValue(70) != null)
            {
                internalResponse.FunctionCode = response.GetObjectValue(70).ToString();
            }
            if (response.GetObjectValue(ISOFields.AuthorizID) != null)
            {
                internalResponse.ApprovalCode = response.GetObjectValue(ISOFields.AuthorizID).ToString();
            }
            //parsing for receipt token field 57
            if (response.GetObjectValue(57) != null)
            {
                // Field 57 holds segments separated by '!'; only the first segment starting with "
                // Q2" (leading space included) is used.
                string dataString = response.GetObjectValue(57).ToString();
                if (!string.IsNullOrWhiteSpace(dataString))
                {
                    var field57splits = dataString.Split('!');
                    if (field57splits != null && field57splits.Any())
                    {
                        var resultValue = field57splits.FirstOrDefault(s => s.StartsWith(" Q2"));
                        // The token is everything after the first nine characters of that segment,
                        // so a segment of nine characters or fewer yields no token and
                        // ExternalReceiptToken stays unchanged.
                        if (!string.IsNullOrWhiteSpace(resultValue) && resultValue.Length > 9)
                        {
                            internalResponse.ExternalReceiptToken = resultValue.Substring(9);
                        }                        
                    }
                }
            }

        }

        /// <summary>
        /// Accepts every request without comparing terminal and merchant.
        /// </summary>
        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq request)
        {
            return true;
        }

        /// <summary>
        /// Returns null, so this adapter produces no SMS.
        /// </summary>
        public override SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
        {
            return null;
        }

        /// <summary>
        /// Prefixes the header with the message length as four hex digits and a backslash, e.g. a
        /// 250-character message gives "00FA\" in front of the existing header.
        /// </summary>
        private IsoMessage calucalateLength(IsoMessage message)
        {
            // The length is taken from the message text before the header is changed.
            var length1 = ((int)message.ToString().Length).ToString("X");
            var lengthHex = length1.PadLeft(4, '0');
            message.IsoHeader = HexStringToString(lengthHex) + @"\" + message.IsoHeader;
            return message;
        }

        /// <summary>
        /// Copies the string two characters at a time, so the result equals the input; null or an
        /// odd length throws ArgumentException.
        /// </summary>
        private String HexStringToString(String hexString)
        {
            if (hexString == null || (hexString.Length & 0x1) == 0x1)
            {
                throw new ArgumentException();
            }
            var addNumber = new StringBuilder();
            for (var i = 0; i < hexString.Length; i += 2)
            {
                var str = hexString.Substring(i, 2);
                addNumber.Append(str);
            }
            return addNumber.ToString();
        }

        public override IsoMessage ConvertSettlementModelToISO(SettlementModel settlement, MessageFormat format)
        {
            throw new NotImplementedException();
        }

        public override BatchResponseModel SendBatchData(BatchUploadModel batchModel)
        {
            throw new NotImplementedException();
        }

        public override IsoMessage SendBatch(ExecuteTransactionReq transaction, MessageFormat format)
        {
            throw new NotImplementedException();
        }

        #region private Methods

        /// <summary>
        /// Builds the Mada sale request from the internal request, taking all time fields from one
        /// DateTime.Now reading so they agree.
        /// </summary>
        private IsoMessage Sale(ExecuteTransactionReq transaction, MessageFormat format)
        {
            // MessageTypeID is read as hex, e.g. "1100" becomes 0x1100.
            IsoMessage request = MessageFactory.Instance.NewMessage(MessageFormat.OneBitMappings, Convert.ToInt32(transaction.MessageTypeID, 16));
            DateTime date = DateTime.Now;

            string timeField12 = date.ToString("HHmmss");
            string dateField13 = date.ToString("MMdd");
            // Normalizes the trace number to six characters and writes it back to the request:
            // "123" becomes "000123" and "12345678" becomes "123456"; a blank value is left as is.
            if (!string.IsNullOrWhiteSpace(transaction.SystemTraceNr))
            {
                if (transaction.SystemTraceNr.Length != 6)
                {
                    transaction.SystemTraceNr = transaction.SystemTraceNr.Length < 6 ? transaction.SystemTraceNr.PadLeft(6, '0') : transaction.SystemTraceNr.Substring(0, 6);
                }
            }
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.PAN, transaction.PAN);
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.ProcessingCode, transaction.ProcessingCode);
            // The transaction amount, left-padded to 12 digits, fills both the transaction and the
            // settlement amount, e.g. "1500" becomes "000000001500".
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.AmountTrxn, transaction.AmountTrxn.PadLeft(12, '0'));
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.AmountSettle, transaction.AmountTrxn.PadLeft(12, '0'));
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.DateTime, date.ToString("MMddHHmmss"));
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.STAN, transaction.SystemTraceNr);
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.DateTimeLocalTrxn, date.ToString("yyMMddHHmmss"));
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.DateExpiration, transaction.DateExpiration);
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.DateCapture, date.ToString("MMdd"));

            // Builds the 12-character entry mode value from the inherited entry mode: contactless
            // gives "100010100000", swiped, manual and EMV give twelve zeros, and any other mode
            // leaves it empty.
            StringBuilder sbPOSEntryModel = new StringBuilder();
            if (TxnEntryMode == EntryMode.ContactlessM)
            {
                sbPOSEntryModel.Append('1');
                sbPOSEntryModel.Append('0');
                sbPOSEntryModel.Append('0');
                sbPOSEntryModel.Append('0');
                sbPOSEntryModel.Append('1');
                sbPOSEntryModel.Append('0');
                sbPOSEntryModel.Append('1');
                sbPOSEntryModel.Append('0');
                sbPOSEntryModel.Append('0');
                sbPOSEntryModel.Append('0');
                sbPOSEntryModel.Append('0');
                sbPOSEntryModel.Append('0');
            }
            else if (TxnEntryMode == EntryMode.Swiped)
            {
                sbPOSEntryModel.Append("000000000000"); //Swiped
            }
            else if (TxnEntryMode == EntryMode.Manual)
            {
                sbPOSEntryModel.Append("000000000000"); //Manual
            }
            else if (TxnEntryMode == EntryMode.EMV)
            {
                sbPOSEntryModel.Append("000000000000"); //EMV
            }
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.POSEntryMode, sbPOSEntryModel.ToString());
            // Condition code and business code are fixed values; the forwarding-amount field
            // carries the date as yyMMdd.
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.POSConditionCode, "100");
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.CardAcptoBusinessCode, "6011");
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.FowdAmountIndic, date.ToString("yyMMdd"));
            
            // Fields 32, 60 and 122 come from per-bank configuration, so BankId must parse as a
            // long or the build throws.
            string field32  = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.MadaField32, long.Parse(transaction.BankId));
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.AquiringInstCode, field32);
            // Only web requests without track 2 data get track 2 made up as PAN, '=' and expiry,
            // and only when both are present.
            if (transaction.IsWebRequest)
            {
                if (string.IsNullOrWhiteSpace(transaction.Track2Data))
                {
                    if (!string.IsNullOrWhiteSpace(transaction.PAN) && !string.IsNullOrWhiteSpace(transaction.DateExpiration))
                        MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Track2Data, string.Format("{0}={1}", transaction.PAN, transaction.DateExpiration));
                }
            }
            if (string.IsNullOrWhiteSpace(transaction.RetrievalRefNr))
            {
                // A missing reference number is made of the year's last digit, the three-digit day
                // of year, the two-digit hour and the trace number, e.g. "4" + "045" + "09" +
                // "000123" gives "404509000123"; the trace number is a string, so D6 leaves it as
                // is.
                transaction.RetrievalRefNr = string.Format("{0}{1:D3}{2:HH}{3:D6}", date.Year % 10, date.DayOfYear, date, transaction.SystemTraceNr);
            }
            // Padding keeps the field at twelve characters when the trace number was short or
            // blank.
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.RetrievalRefNr, transaction.RetrievalRefNr.PadLeft(12, '0'));
            // Terminal ID is right-padded with spaces to 16 characters and acceptor ID to 15; null
            // values throw.
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.CardAcceptorTerminalID, transaction.CardAcceptorTerminalID.PadRight(16, ' '));
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.CardAcceptorIDCode, transaction.AcquiringInstID.PadRight(15, ' '));
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.CardAcceptorNameLoc, transaction.MerchantName);
            // The transaction currency is sent as the settlement currency too.
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.CurrencyCodeTrxn, transaction.CurrencyCodeTrxn);
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.CurrencyCodeSettle, transaction.CurrencyCodeTrxn);
            string field60 = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.MadaField60, long.Parse(transaction.BankId));
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field60ReservedPrivate, field60);
            string field122 = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.MadaField122, long.Parse(transaction.BankId));
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field122ReservedPrivate, field122);
            return request;
        }

        /// <summary>
        /// Builds the Mada void request; it follows Sale except for the card sequence number from
        /// EMV data, the reason code and a fixed response code.
        /// </summary>
        private IsoMessage VoidSale(ExecuteTransactionReq transaction, MessageFormat format)
        {
            // MessageTypeID is read as hex, so "1220" becomes 0x1220.
            IsoMessage request = MessageFactory.Instance.NewMessage(MessageFormat.OneBitMappings, Convert.ToInt32(transaction.MessageTypeID, 16));
            DateTime date = DateTime.Now;
            String timeField12 = date.ToString("HHmmss");
            String dateField13 = date.ToString("MMdd");
            // Same trace-number normalization as in Sale, written back onto the request.
            if (!string.IsNullOrWhiteSpace(transaction.SystemTraceNr))
            {
                if (transaction.SystemTraceNr.Length != 6)
                {
                    transaction.SystemTraceNr = transaction.SystemTraceNr.Length < 6 ? transaction.SystemTraceNr.PadLeft(6, '0') : transaction.SystemTraceNr.Substring(0, 6);
                }
            }
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.PAN, transaction.PAN);
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.ProcessingCode, transaction.ProcessingCode);
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.AmountTrxn, transaction.AmountTrxn.PadLeft(12, '0'));
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.AmountSettle, transaction.AmountTrxn.PadLeft(12, '0'));
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.DateTime, date.ToString("MMddHHmmss"));
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.STAN, transaction.SystemTraceNr);
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.DateTimeLocalTrxn, date.ToString("yyMMddHHmmss"));
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.DateExpiration, transaction.DateExpiration);
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.DateCapture, date.ToString("MMdd"));
            

            //Entry Mode 
            StringBuilder sbPOSEntryModel = new StringBuilder();
            // Same entry-mode encoding as in Sale: contactless sets positions 1, 5 and 7, the
            // listed modes give all zeros, and any other mode gives an empty value.
            if (TxnEntryMode == EntryMode.ContactlessM)
            {
                sbPOSEntryModel.Append('1');
                sbPOSEntryModel.Append('0');
                sbPOSEntryModel.Append('0');
                sbPOSEntryModel.Append('0');
                sbPOSEntryModel.Append('1');
                sbPOSEntryModel.Append('0');
                sbPOSEntryModel.Append('1');
                sbPOSEntryModel.Append('0');
                sbPOSEntryModel.Append('0');
                sbPOSEntryModel.Append('0');
                sbPOSEntryModel.Append('0');
                sbPOSEntryModel.Append('0');
            }
            else if (TxnEntryMode == EntryMode.Swiped)
            {
                sbPOSEntryModel.Append("000000000000"); //Swiped
            }
            else if (TxnEntryMode == EntryMode.Manual)
            {
                sbPOSEntryModel.Append("000000000000"); //Manual
            }
            else if (TxnEntryMode == EntryMode.EMV)
            {
                sbPOSEntryModel.Append("000000000000"); //EMV
            }
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.POSEntryMode, sbPOSEntryModel.ToString());

            #region TLV
            // TLV
            EMVInfoWrapper txnEmvData = new EMVInfoPlainWrapper();
            // EMV data is parsed only when present; otherwise the wrapper stays empty and no card
            // sequence number is set.
            if (!string.IsNullOrWhiteSpace(transaction.ICCardSystemRelatedData))
                txnEmvData.LoadData(transaction.ICCardSystemRelatedData);

            if (txnEmvData.CardSeqNum != null)
            {
                MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.CardSeqNr, txnEmvData.CardSeqNum);
            }
            #endregion TLV END
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.POSConditionCode, "100");
            // The request's reason code goes into the POS condition code field, next to the fixed
            // condition code.
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.POSCondCode, transaction.MsgReasonCode);
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.CardAcptoBusinessCode, "6011");
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.FowdAmountIndic, date.ToString("yyMMdd"));
            // Configuration is looked up per bank, so BankId must parse as a long.
            string field32 = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.MadaField32, long.Parse(transaction.BankId));
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.AquiringInstCode, field32);
            // Track 2 is made up only for web requests that lack it and have both PAN and expiry.
            if (transaction.IsWebRequest)
            {
                if (string.IsNullOrWhiteSpace(transaction.Track2Data))
                {
                    if (!string.IsNullOrWhiteSpace(transaction.PAN) && !string.IsNullOrWhiteSpace(transaction.DateExpiration))
                        MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Track2Data, string.Format("{0}={1}", transaction.PAN, transaction.DateExpiration));
                }
            }
            if (string.IsNullOrWhiteSpace(transaction.RetrievalRefNr))
            {
                // Same reference-number layout as in Sale: year digit, day of year, hour and trace
                // number.
                transaction.RetrievalRefNr = string.Format("{0}{1:D3}{2:HH}{3:D6}", date.Year % 10, date.DayOfYear, date, transaction.SystemTraceNr);
            }
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.RetrievalRefNr, transaction.RetrievalRefNr.PadLeft(12, '0'));
            // A void always carries response code "00".
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.RespCode, "00");
            // Padding widths match Sale: 16 for terminal ID and 15 for acceptor ID.
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.CardAcceptorTerminalID, transaction.CardAcceptorTerminalID.PadRight(16, ' '));
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.CardAcceptorIDCode, transaction.AcquiringInstID.PadRight(15, ' '));
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.CardAcceptorNameLoc, transaction.MerchantName);
            // The transaction currency also fills the settlement currency.
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.CurrencyCodeTrxn, transaction.CurrencyCodeTrxn);
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.CurrencyCodeSettle, transaction.CurrencyCodeTrxn);
            // Fields 60 and 122 come from the same per-bank configuration as in Sale.
            string field60 = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.MadaField60, long.Parse(transaction.BankId));
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field60ReservedPrivate, field60);
            string field122 = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.MadaField122, long.Parse(transaction.BankId));
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field122ReservedPrivate, field122);
            return request;
        }
        #endregion

        public override void ConvertFromExternalResponse(ExecuteUPGTransactionRes externalResponse, Common.Message.IntegrationMessages.UPG.UPGRes internalResponse)
        {
            throw new NotImplementedException();
        }
    }
}
