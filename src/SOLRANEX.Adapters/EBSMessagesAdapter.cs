/*
 * Converts internal transaction requests into hex-encoded ISO 8583-style messages in the EBS
 * format, and maps EBS responses back onto internal response objects. On the request side,
 * ConvertToExternalRequest picks a builder by message type and processing code. Each builder
 * stacks fields through a chain of base helpers (CommonRequestFields, RequestBase,
 * RequestMessageBase, FinancialRequestBase, FinancialRequest, PaymentBase). The finished message
 * is then cleaned up, its length prefixes are patched by RectifyRequest, and it gets a 4-hex-digit
 * byte-length header. On the response side, ConvertFromExternalResponse copies fields one by one,
 * decoding hex where needed and splitting fields 57 and 63 into subfields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SOLRANEX.ISOEngine;
using ISOFields = SOLRANEX.ISOEngine.ISOFields;
using Common.Message.IntegrationMessages;
using Common.Message.CubeMessages;
using SOLRANEX.Utilities;
using Common.Constants;
using Common.Constants.EbsConstants;

namespace SOLRANEX.Adapters
{
    /// <summary>
    /// EBS-specific adapter. It holds no per-call state beyond the fixed _malformedFields list, so
    /// one instance can serve each conversion independently.
    /// </summary>
    public class EBSMessagesAdapter : ISOMessagesAdapter
    {
        #region Response Conversion

        /// <summary>
        /// Fields whose serialized length prefix RectifyRequest rewrites after the message is
        /// built. They are processed in this list order, and each one is skipped when the message
        /// does not carry it.
        /// </summary>
        readonly List<ISOFields> _malformedFields = new List<ISOFields>()
        {
            ISOFields._002_PRIMARY_ACCOUNT_NUMBER_PAN,
            ISOFields._035_TRACK_2_DATA,
            ISOFields._057_AUTHORIZATION_LIFE_CYCLE_CODE,
            ISOFields._060_RESERVED_PRIVATE,
            ISOFields._062_POINT_OF_SERVICE_DATA,
            ISOFields._063_TRANSACTION_LIFE_CYCLE_ID,
        };
        /// <summary>
        /// Throws InvalidCastException if the external response is not an IsoMessage. Each field is
        /// copied only when present, so absent fields leave the matching internal property
        /// untouched. Text fields (37, 38, 39, 41, 42, 49, 57) arrive hex-encoded and are decoded
        /// with HexConverter.HexToByteString, while numeric fields are copied as their string form.
        /// </summary>
        public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
        {
            IsoMessage response = (IsoMessage)(object)externalResponse;
            internalResponse.MessageTypeID = response.TypeStr;

            object value = response.GetObjectValue(ISOFields._002_PRIMARY_ACCOUNT_NUMBER_PAN);
            if (value != null) {
                // The PAN is lowercased before the trailing 'f' padding is trimmed, mirroring
                // FormatCardData on requests, which appends 'f' to odd-length card data; for
                // example "1234567F" becomes "1234567".
                internalResponse.PAN = value.ToString().ToLower().TrimEnd('f');
            }

            value = response.GetObjectValue(ISOFields._003_PROCESSING_CODE);
            if (value != null)
            {
                // Restores leading zeros lost when the processing code was held as a number; for
                // example 1000 becomes "001000".
                internalResponse.ProcessingCode = value.ToString().PadLeft(6, '0');
            }

            value = response.GetObjectValue(ISOFields._004_AMOUNT_TRANSACTION);
            if (value != null) {
                internalResponse.AmountTrxn = value.ToString();
            }

            value = response.GetObjectValue(ISOFields._011_SYSTEMS_TRACE_AUDIT_NUMBER);
            if (value != null) {
                // Keeps only the first six characters; Substring throws if the value is shorter
                // than six.
                internalResponse.SystemTraceNr = value.ToString().Substring(0, 6);
            }

            value = response.GetObjectValue(ISOFields._012_TIME_LOCAL_TRANSACTION);
            if (value != null) {
                internalResponse.DateTimeLocalTrxn = value.ToString();
            }

            value = response.GetObjectValue(ISOFields._013_DATE_EFFECTIVE);
            if (value != null) {
                internalResponse.DateEffective = Convert.ToString(value);
            }

            value = response.GetObjectValue(ISOFields._014_DATE_EXPIRATION);
            if (value != null) {
                internalResponse.ExpirationDate = value.ToString();
            }

            value = response.GetObjectValue(ISOFields._022_POINT_OF_SERVICE_ENTRY_MODE);
            if (value != null) {
                internalResponse.POSEntryMode = Convert.ToString(value);
            }

            value = response.GetObjectValue(ISOFields._025_POINT_OF_SERVICE_CONDITION_CODE);
            if (value != null) {
                internalResponse.POSCondCode = value.ToString();
            }

            value = response.GetObjectValue(ISOFields._037_RETRIEVAL_REFERENCE_NUMBER);
            if (value != null) {
                // Embedded NUL characters are stripped after decoding. The same value is stored
                // both as the retrieval reference and as the transaction number.
                var trn = HexConverter.HexToByteString(value.ToString()).Replace("\0", string.Empty);
                internalResponse.RetrievalRefNr = trn;
                internalResponse.TransactionNo = trn;
            }

            value = response.GetObjectValue(ISOFields._038_AUTH_CODE);
            if (value != null) {
                var authCode = HexConverter.HexToByteString(value.ToString());
                internalResponse.ApprovalCode = authCode;
            }

            value = response.GetObjectValue(ISOFields._039_RESPONSE_CODE);
            if (value != null) {
                var rc = HexConverter.HexToByteString(value.ToString());
                internalResponse.ActionCode = rc;
            }

            value = response.GetObjectValue(ISOFields._041_RETRIEVAL_TERMINAL_CODE_ID);
            if (value != null) {
                var trmId = HexConverter.HexToByteString(value.ToString());
                internalResponse.CardAcceptorTerminalID = trmId;
            }

            value = response.GetObjectValue(ISOFields._042_MERCHANT_ID);
            if (value != null) {
                var merchId = HexConverter.HexToByteString(value.ToString());
                internalResponse.CardAcceptorIDcode = merchId;
            }

            value = response.GetObjectValue(ISOFields._049_CURRENCY_CODE);
            if (value != null)
            {
                var currencyCode = HexConverter.HexToByteString(value.ToString());
                internalResponse.CurrencyCode = currencyCode;
            }


            value = response.GetObjectValue(ISOFields._057_AUTHORIZATION_LIFE_CYCLE_CODE);
            if (value != null)
            {
                var data = HexConverter.HexToByteString(value.ToString());
                // Subfield ids not listed in Ids are ignored; if an id repeats, the last
                // occurrence wins because each match overwrites the property.
                foreach (var result in ParseField57(data))
                {
                    // Subfield 93 is the only id routed to a property not named after its field
                    // and subfield number.
                    if (result.Key == (int)Ids.Id21)
                        internalResponse.Field57Sub21 = result.Value;
                    else if (result.Key == (int)Ids.Id30)
                        internalResponse.Field57Sub30 = result.Value;
                    else if (result.Key == (int)Ids.Id31)
                        internalResponse.Field57Sub31 = result.Value;
                    else if (result.Key == (int)Ids.Id32)
                        internalResponse.Field57Sub32 = result.Value;
                    else if (result.Key == (int)Ids.Id34)
                        internalResponse.Field57Sub34 = result.Value;
                    else if (result.Key == (int)Ids.Id37)
                        internalResponse.Field57Sub37 = result.Value;
                    else if (result.Key == (int)Ids.Id93)
                        internalResponse.PaResStatus = result.Value;
                }
            }

            value = response.GetObjectValue(ISOFields._062_POINT_OF_SERVICE_DATA);
            if (value != null)
            {
                var data = value.ToString();
                // Field 62 carries both working keys: a 4-digit decimal PIN-key length, the PIN
                // key, then the MAC key as the remainder. For example "0016" followed by 16 key
                // characters and then 16 more gives a 16-character PIN key and a 16-character MAC
                // key.
                var pinKeylength = Convert.ToInt32(data.Substring(0, 4));
                internalResponse.WorkingPinKey = data.Substring(4, pinKeylength);
                internalResponse.WorkingMacKey = data.Substring(4 + pinKeylength);
            }

            value = response.GetObjectValue(ISOFields._063_TRANSACTION_LIFE_CYCLE_ID);
            if (value != null)
            {
                var data = value.ToString();
                // ParseField63 yields a null key when the whole field is a balance, otherwise
                // numbered subfields.
                foreach (var result in ParseField63(data))
                {
                    // A null key means the field was read as a single balance value rather than as
                    // subfields.
                    if (result.Key == null)
                        internalResponse.AvailableBalance = result.Value;
                    else if (result.Key == (int)Ids.Id22)
                        internalResponse.Field63Sub22 = result.Value;
                    else if (result.Key == (int)Ids.Id29)
                        internalResponse.Field63Sub29 = result.Value;
                }
            }
        }

        /// <summary>
        /// Walks field 57 as repeated records of a 3-digit length, a 2-digit id, and data. The
        /// length counts the id plus the data, which is why data takes len - 2 characters and the
        /// cursor advances len + 3. For example "00510ABC" yields id 10 with data "ABC", and pos
        /// moves to 8. It is lazy, so malformed input throws only while the caller enumerates. This
        /// is the inverse of FormatAdditionalData57 once the hex layer is removed.
        /// </summary>
        IEnumerable<KeyValuePair<int, string>> ParseField57(string field57)
        {
            var pos = 0;
            while (pos < field57.Length) {
                var len = Convert.ToInt32(field57.Substring(pos, 3));
                var id = Convert.ToInt32(field57.Substring(pos + 3, 2));
                var data = field57.Substring(pos + 5, len - 2);

                yield return new KeyValuePair<int, string>(id, data);
                pos += len + 3;
            }
        }

        IEnumerable<KeyValuePair<int?, string>> ParseField63(string field63)
        {
            // The first hex byte selects the layout: above 64, the whole field is decoded as one
            // balance string, otherwise it is parsed as length-prefixed subfields.
            var value = Convert.ToInt32(field63.Substring(0, 2), 16);
            if (value > 64) {
                var data = HexConverter.HexToByteString(field63);
                yield return new KeyValuePair<int?, string>(null, data);
            }
            else {
                var pos = 0;
                while (pos < field63.Length) {
                    // The 4-digit length is a byte count, doubled to get hex characters. It covers
                    // the 2-byte id plus the data, hence data takes len - 4 characters and the
                    // cursor advances 4 + len. For example "0006" gives len 12: four id characters
                    // and eight data characters, then pos += 16.
                    var len = Convert.ToInt32(field63.Substring(pos, 4)) * 2;
                    var idStr = HexConverter.HexToByteString(field63.Substring(pos + 4, 4));
                    // The four id characters are decoded to text and parsed as a decimal id;
                    // non-digit text makes Convert.ToInt32 throw.
                    int id = Convert.ToInt32(idStr);
                    var data = field63.Substring(pos + 8, len - 4);
                    // The data is lowercased and split on the hex pair "1c", each piece is decoded
                    // separately, and the pieces are rejoined with the literal text "1c" between
                    // them.
                    var subData = data.ToLower().Split(new string[] { "1c" }, StringSplitOptions.None).ToList();
                    subData = subData.ConvertAll(HexConverter.HexToByteString);
                    yield return new KeyValuePair<int?, string>(id, string.Join("1c", subData.ToArray()));
                    pos += 4 + len;
                }
            }
        }
        #endregion

        #region Request Conversion .
        /// <summary>
        /// Unmatched message types or processing codes leave the initial empty IsoMessage in place,
        /// which still goes through clean-up, rectification and length framing. MessageTypeID is
        /// parsed as decimal here, and int.Parse throws on non-numeric input.
        /// </summary>
        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq internalRequest, MessageFormat format)
        {
            IsoMessage message = new IsoMessage();
            // MT0800 and the other string constants are parsed before comparing, while MT200 and
            // MT100 are compared directly as integers.
            if (int.Parse(internalRequest.MessageTypeID) == int.Parse(MessageTypeConstants.MT0800)) {
                switch (internalRequest.ProcessingCode) {
                    case ProcessingCodeConstants.Echo:
                    case ProcessingCodeConstants.WorkingKey:
                        message = NetworkMessage(internalRequest, format);
                        break;
                }
            }
            else if (int.Parse(internalRequest.MessageTypeID) == MessageTypeConstants.MT200) {
                switch (internalRequest.ProcessingCode)
                {
                    case ProcessingCodeConstants.Purchase:
                    case ProcessingCodeConstants.Refund:
                        message = PurchaseOrRefund(internalRequest, format);
                        break;

                    case ProcessingCodeConstants.PurchaseWithCashBack:
                        message = PurchaseWithCashBack(internalRequest, format);
                        break;

                    case ProcessingCodeConstants.MoneyDeposit:
                        message = MoneyDeposit(internalRequest, format);
                        break;

                    case ProcessingCodeConstants.AccountTransfer:
                        message = AccountTransfer(internalRequest, format);
                        break;

                    case ProcessingCodeConstants.CardTransfer:
                        message = CardTransfer(internalRequest, format);
                        break;

                    case ProcessingCodeConstants.CardLessTransfer:
                        message = CardLessTransfer(internalRequest, format);
                        break;

                    case ProcessingCodeConstants.CashOut:
                    case ProcessingCodeConstants.CardLessReceive:
                        message = MoneyRecieve(internalRequest, format);
                        break;

                    case ProcessingCodeConstants.BillInquiry:
                        message = BillInquiry(internalRequest, format);
                        break;

                    case ProcessingCodeConstants.BillPayment:
                        message = BillPayment(internalRequest, format);
                        break;

                    case ProcessingCodeConstants.MiniStatement:
                        message = MiniStatement(internalRequest, format);
                        break;

                    case ProcessingCodeConstants.Void:
                        message = Void(internalRequest, format);
                        break;

                    case ProcessingCodeConstants.PinChange:
                        message = PinChange(internalRequest, format);
                        break;
                }
            }
            else if (int.Parse(internalRequest.MessageTypeID) == MessageTypeConstants.MT100) {
                // Every MT100 request becomes a balance inquiry, regardless of processing code.
                message = BalanceInquiry(internalRequest, format);
            }
            else if (int.Parse(internalRequest.MessageTypeID) == int.Parse(MessageTypeConstants.MT0400)) {
                message = Reversal(internalRequest, format);
            }
            else if (int.Parse(internalRequest.MessageTypeID) == int.Parse(MessageTypeConstants.MT0320)) {
                message = BatchUpload(internalRequest, format);
            }
            else if (int.Parse(internalRequest.MessageTypeID) == int.Parse(MessageTypeConstants.MT0500)) {
                switch (internalRequest.ProcessingCode)
                {
                    case ProcessingCodeConstants.Batch:
                        message = Batch(internalRequest, format);
                        break;
                    case ProcessingCodeConstants.BatchAfterUpload:
                        message = BatchAfterUpload(internalRequest, format);
                        break;
                }
            }
             // Clean-up must run before RectifyRequest, because RectifyRequest walks
             // message.fieldsList and the serialized string to locate each field's offset.
             message.CleanUpFields();
            var msg = RectifyRequest(message, internalRequest);
            // The byte-length header is added last, so it counts the rectified body.
            var sMessage = calucalateLength(msg);
            // The hex string is kept in ISO, and the same text converted to bytes goes in
            // MessageBuffer.
            return new IsoMessageReq { ISO = sMessage, MessageBuffer = HexConverter.StringToByteArray(sMessage) };
        }
        #region CommonFunctions

        /// <summary>
        /// Root of every builder chain. It creates the EBS message with the type ID read as base 16
        /// (for example "0200" becomes 0x200), then sets the processing code, the STAN and the
        /// hex-encoded terminal id.
        /// </summary>
        IsoMessage CommonRequestFields(ExecuteTransactionReq transaction, MessageFormat format)
        {
            var message = MessageFactory.Instance.NewMessage(MessageFormat.EBS, Convert.ToInt32(transaction.MessageTypeID, 16), false);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._003_PROCESSING_CODE, transaction.ProcessingCode, false);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._011_SYSTEMS_TRACE_AUDIT_NUMBER, transaction.SystemTraceNr, false);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._041_RETRIEVAL_TERMINAL_CODE_ID, ConvertToHex(transaction.CardAcceptorTerminalID), false);
            return message;
        }

        /// <summary>
        /// Adds local time (HHmmss) and date (MMdd) from DateTime.Now at build time, not from the
        /// transaction.
        /// </summary>
        IsoMessage RequestBase(ExecuteTransactionReq transaction, MessageFormat format)
        {
            var message = CommonRequestFields(transaction, format);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._012_TIME_LOCAL_TRANSACTION, DateTime.Now.ToString("HHmmss"), false);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._013_DATE_EFFECTIVE, DateTime.Now.ToString("MMdd"), false);
            return message;
        }
        /// <summary>
        /// Adds the POS entry mode, padded to four digits, and the condition code as given.
        /// </summary>
        IsoMessage RequestMessageBase(ExecuteTransactionReq transaction, MessageFormat format)
        {
            var message = RequestBase(transaction, format);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._022_POINT_OF_SERVICE_ENTRY_MODE, FormatPOSEntryMode(transaction.POSEntryMode), false);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._025_POINT_OF_SERVICE_CONDITION_CODE, transaction.POSCondCode, false);
            return message;
        }
        /// <summary>
        /// Batch messages skip time, date and POS fields. They add the hex-encoded batch number in
        /// field 60 and the MAC in field 64.
        /// </summary>
        private IsoMessage BatchBase(ExecuteTransactionReq transaction, MessageFormat format)
        {
            var message = CommonRequestFields(transaction, format);
            string field60 = FormatPrivateUse60(transaction.BatchNumber);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._060_RESERVED_PRIVATE, field60, false);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._064_MAC, FormatMac(transaction.MACField), false);
            return message;
        }

        /// <summary>
        /// Only adds the hex-encoded transaction currency on top of RequestMessageBase.
        /// </summary>
        IsoMessage FinancialRequestBase(ExecuteTransactionReq transaction, MessageFormat format)
        {
            var message = RequestMessageBase(transaction, format);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._049_CURRENCY_CODE, ConvertToHex(transaction.CurrencyCodeTrxn), false);
            return message;
        }

        /// <summary>
        /// Adds merchant id, PAN and PIN block to the financial base; track 2 is added only when
        /// non-blank. FormatCardData throws if PAN is null.
        /// </summary>
        IsoMessage FinancialRequest(ExecuteTransactionReq transaction, MessageFormat format)
        {
            var message = FinancialRequestBase(transaction, format);

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._042_MERCHANT_ID, FormatMerchantId(transaction.CardAcceptorIDcode), false);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._002_PRIMARY_ACCOUNT_NUMBER_PAN, FormatCardData(transaction.PAN), false);
            if (!string.IsNullOrWhiteSpace(transaction.Track2Data))
            {
                // field_35 is used when processing transaction using chip/magnetic-card.
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._035_TRACK_2_DATA, FormatCardData(transaction.Track2Data), false);

            }

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._052_PIN_DATA, transaction.PinBlock, false);

            return message;
        }

        /// <summary>
        /// Adds the transaction amount, as given, to a full financial request; most money-moving
        /// use cases start from here.
        /// </summary>
        IsoMessage PaymentBase(ExecuteTransactionReq transaction, MessageFormat format)
        {
            var message = FinancialRequest(transaction, format);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._004_AMOUNT_TRANSACTION, transaction.AmountTrxn, false);
            return message;
        }
        #endregion

        #region UseCases

        /// <summary>
        /// Echo and working-key network messages carry only the common fields plus local time and
        /// date.
        /// </summary>
        IsoMessage NetworkMessage(ExecuteTransactionReq transaction, MessageFormat format)
        {
            var message = RequestBase(transaction, format);
            return message;
        }
        /// <summary>
        /// Purchase and refund share one layout and are told apart only by processing code.
        /// </summary>
        IsoMessage PurchaseOrRefund(ExecuteTransactionReq transaction, MessageFormat format)
        {
            var message = PaymentBase(transaction, format);
            return message;
        }
        IsoMessage PurchaseWithCashBack(ExecuteTransactionReq transaction, MessageFormat format)
        {
            var message = PaymentBase(transaction, format);
            // Field 60 holds just the hex-encoded cash-back amount.
            string field60 = FormatPrivateUse60(transaction.CashBackAmount);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._060_RESERVED_PRIVATE, field60, false);
            return message;
        }
        IsoMessage MoneyDeposit(ExecuteTransactionReq transaction, MessageFormat format)
        {
            var message = PaymentBase(transaction, format);
            return message;
        }

        /// <summary>
        /// Identical to a full financial request with no amount field.
        /// </summary>
        IsoMessage BalanceInquiry(ExecuteTransactionReq transaction, MessageFormat format)
        {
            var message = FinancialRequest(transaction, format);
            return message;
        }
        IsoMessage AccountTransfer(ExecuteTransactionReq transaction, MessageFormat format)
        {
            var message = PaymentBase(transaction, format);
            // Account transfer adds the expiry date and a field 57 subfield holding the
            // destination account.
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._014_DATE_EXPIRATION, transaction.DateExpiration, false);
            var subFields = new List<KeyValuePair<EbsSubFields, string>>
            {
                new KeyValuePair<EbsSubFields, string>(EbsSubFields._010_DESTINATION_ACCOUNT,
                    transaction.DestinationAccount)
            };
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._057_AUTHORIZATION_LIFE_CYCLE_CODE,
                FormatAdditionalData57(subFields), false);
            return message;
        }

        IsoMessage CardTransfer(ExecuteTransactionReq transaction, MessageFormat format)
        {
            var message = PaymentBase(transaction, format);
            // The recipient card number goes into field 57 as subfield 62, not through
            // FormatCardData, so it is not 'f'-padded.
            var subFields = new List<KeyValuePair<EbsSubFields, string>>
            {
                new KeyValuePair<EbsSubFields, string>(EbsSubFields._062_CARD_TRANSFER,
                    transaction.RecipientPan)
            };
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._057_AUTHORIZATION_LIFE_CYCLE_CODE,
                FormatAdditionalData57(subFields), false);
            return message;
        }

        /// <summary>
        /// Card-less transfer carries its sub code in field 57 and its textual data in field 63.
        /// </summary>
        IsoMessage CardLessTransfer(ExecuteTransactionReq transaction, MessageFormat format)
        {
            var message = PaymentBase(transaction, format);
            var data = GetCardLessAdditionalData(transaction);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._057_AUTHORIZATION_LIFE_CYCLE_CODE, data,
                false);
            data = GetCardLessPrivate63(transaction);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._063_TRANSACTION_LIFE_CYCLE_ID, data,
                false);
            return message;
        }

        /// <summary>
        /// With a PAN, it sends card data (PAN, expiry, PIN block). With an empty or null PAN, it
        /// sends the merchant id, hex-encoded auth code and the card-less fields 57 and 63 instead.
        /// Either path starts from FinancialRequestBase, so PAN and PIN are never set twice.
        /// </summary>
        IsoMessage MoneyRecieve(ExecuteTransactionReq transaction, MessageFormat format)
        {
            var message = FinancialRequestBase(transaction, format);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._004_AMOUNT_TRANSACTION, transaction.AmountTrxn, false);
            if (!string.IsNullOrEmpty(transaction.PAN))
            {
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._002_PRIMARY_ACCOUNT_NUMBER_PAN, FormatCardData(transaction.PAN), false);
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._014_DATE_EXPIRATION, transaction.DateExpiration, false);
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._052_PIN_DATA, transaction.PinBlock, false);
            }
            else
            {
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._042_MERCHANT_ID, FormatMerchantId(transaction.CardAcceptorIDcode), false);
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._038_AUTH_CODE, ConvertToHex(transaction.AuthCode), false);
                var data = GetCardLessAdditionalData(transaction);
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._057_AUTHORIZATION_LIFE_CYCLE_CODE, data, false);
                data = GetCardLessPrivate63(transaction);
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._063_TRANSACTION_LIFE_CYCLE_ID, data, false);
            }
            return message;
        }

        IsoMessage BillInquiry(ExecuteTransactionReq transaction, MessageFormat format)
        {
            // Bill inquiry and bill payment send the same field 57 biller subfields; payment also
            // carries an amount through PaymentBase.
            var message = FinancialRequest(transaction, format);
            var data = GetBillerAdditionalData(transaction);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._057_AUTHORIZATION_LIFE_CYCLE_CODE, data, false);
            return message;
        }

        IsoMessage BillPayment(ExecuteTransactionReq transaction, MessageFormat format)
        {
            var message = PaymentBase(transaction, format);
            var data = GetBillerAdditionalData(transaction);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._057_AUTHORIZATION_LIFE_CYCLE_CODE, data, false);
            return message;
        }

        /// <summary>
        /// Carries the same fields as a balance inquiry; the processing code tells them apart.
        /// </summary>
        IsoMessage MiniStatement(ExecuteTransactionReq transaction, MessageFormat format)
        {
            var message = FinancialRequest(transaction, format);
            return message;
        }

        /// <summary>
        /// Built from RequestMessageBase rather than FinancialRequest, so it has no PAN or PIN
        /// block. Track 2 is optional, and the invoice number goes into field 62 only when present.
        /// </summary>
        IsoMessage Void(ExecuteTransactionReq transaction, MessageFormat format)
        {
            var message = RequestMessageBase(transaction, format);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._004_AMOUNT_TRANSACTION, transaction.AmountTrxn, false);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._014_DATE_EXPIRATION, transaction.DateExpiration, false);
            if (!string.IsNullOrWhiteSpace(transaction.Track2Data))
            {
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._035_TRACK_2_DATA, FormatCardData(transaction.Track2Data), false);
            }
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._042_MERCHANT_ID, FormatMerchantId(transaction.CardAcceptorIDcode), false);
            var trn = ConvertToHex(transaction.RetrievalRefNr);
            // Left-pads the hex retrieval reference with "30" pairs up to 24 hex characters. For
            // example a 10-character reference gives 20 hex characters, so (24 - 20) / 2 = 2 pairs
            // are prepended. References already 24 or longer are left as is.
            if (trn.Length < 24){
                var countOfDigitsToAppend = (24 - trn.Length) / 2;
                for (int i = 0; i < countOfDigitsToAppend; i++)
                {
                    trn = "30" + trn;
                }
            }
            MessageFactory.Instance.SetMessageFieldValue(message,ISOFields._037_RETRIEVAL_REFERENCE_NUMBER,trn , false);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._049_CURRENCY_CODE, ConvertToHex(transaction.CurrencyCodeTrxn), false);
            if (!string.IsNullOrEmpty(transaction.InvoiceNo))
               MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._062_POINT_OF_SERVICE_DATA, ConvertToHex(transaction.InvoiceNo), false);
            return message;
        }

        /// <summary>
        /// Reversal carries no time, date, amount or merchant fields: only the common fields plus
        /// PAN, expiry and optional track 2.
        /// </summary>
        IsoMessage Reversal(ExecuteTransactionReq transaction, MessageFormat format)
        {
            var message = CommonRequestFields(transaction, format);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._002_PRIMARY_ACCOUNT_NUMBER_PAN, FormatCardData(transaction.PAN), false);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._014_DATE_EXPIRATION, transaction.DateExpiration, false);
            if (!string.IsNullOrWhiteSpace(transaction.Track2Data))
            {
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._035_TRACK_2_DATA, FormatCardData(transaction.Track2Data), false);
            }
            return message;
        }

        IsoMessage PinChange(ExecuteTransactionReq transaction, MessageFormat format)
        {
            var message = FinancialRequest(transaction, format);
            var subFields = new List<KeyValuePair<EbsSubFields, string>>
            {
                new KeyValuePair<EbsSubFields, string>(EbsSubFields._070_NEW_PIN,
                    transaction.NewPinBlock)
            };
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._057_AUTHORIZATION_LIFE_CYCLE_CODE, FormatAdditionalData57(subFields), false);
            return message;
        }

        /// <summary>
        /// Field 63 is built from eight unkeyed values (counts and amounts for credit and debit
        /// cards, debit then credit). FormatPrivateUse63 hex-encodes and concatenates them with no
        /// length or id prefix, so their order here is their order on the wire.
        /// </summary>
        IsoMessage Batch(ExecuteTransactionReq transaction, MessageFormat format)
        {
            var message = BatchBase(transaction, format);

            var subFields = new List<KeyValuePair<EbsSubFields?, string>>
            {
                new KeyValuePair<EbsSubFields?, string>(null,
                    transaction.CreditCardDebitNo),
                new KeyValuePair<EbsSubFields?, string>(null,
                    transaction.CreditCardDebitAmount),
                new KeyValuePair<EbsSubFields?, string>(null,
                    transaction.CreditCardCreditNo),
                new KeyValuePair<EbsSubFields?, string>(null,
                    transaction.CreditCardCreditAmount),
                new KeyValuePair<EbsSubFields?, string>(null,
                    transaction.DebitCardDebitNo),
                new KeyValuePair<EbsSubFields?, string>(null,
                    transaction.DebitCardDebitAmount),
                new KeyValuePair<EbsSubFields?, string>(null,
                    transaction.DebitCardCreditNo),
                new KeyValuePair<EbsSubFields?, string>(null,
                    transaction.DebitCardCreditAmount)
            };
            MessageFactory.Instance.SetMessageFieldValue(message,
                ISOFields._063_TRANSACTION_LIFE_CYCLE_ID,
                FormatPrivateUse63(subFields), false);

            return message;
        }

        IsoMessage BatchAfterUpload(ExecuteTransactionReq transaction, MessageFormat format)
        {
            var message = BatchBase(transaction, format);
            return message;
        }

        /// <summary>
        /// Field 60 concatenates the original MTI, original STAN and reserved value, with no
        /// separators, before hex encoding.
        /// </summary>
        IsoMessage BatchUpload(ExecuteTransactionReq transaction, MessageFormat format)
        {
            var message = RequestMessageBase(transaction, format);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._002_PRIMARY_ACCOUNT_NUMBER_PAN, FormatCardData(transaction.PAN),false);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._004_AMOUNT_TRANSACTION, transaction.AmountTrxn,false);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._014_DATE_EXPIRATION, transaction.DateExpiration,false);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._038_AUTH_CODE, ConvertToHex(transaction.AuthCode),false);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._037_RETRIEVAL_REFERENCE_NUMBER, ConvertToHex(transaction.RetrievalRefNr),false);
            var field60 = FormatPrivateUse60(transaction.OriginalMti, transaction.OriginalStan, transaction.Reserved);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._060_RESERVED_PRIVATE, field60, false);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields._064_MAC, FormatMac(transaction.MACField), false);
            return message;
        }

        /// <summary>
        /// Field 57 for bills holds subfields 10, 11 and 12 in that order.
        /// </summary>
        string GetBillerAdditionalData(ExecuteTransactionReq transaction)
        {
            var subFields = new List<KeyValuePair<EbsSubFields, string>>
            {
                new KeyValuePair<EbsSubFields, string>(EbsSubFields._010_DESTINATION_ACCOUNT,
                    transaction.DestinationAccount),
                new KeyValuePair<EbsSubFields, string>(EbsSubFields._011_VENDOR_INSTITUTION,
                    transaction.VendorInstitution),
                new KeyValuePair<EbsSubFields, string>(EbsSubFields._012_PERSONAL_PAYMENT_INFO,
                    transaction.PersonalPaymentInformation)
            };
            return FormatAdditionalData57(subFields);
        }

        string GetCardLessAdditionalData(ExecuteTransactionReq transaction)
        {
            var subFields = new List<KeyValuePair<EbsSubFields, string>>
            {
                new KeyValuePair<EbsSubFields, string>(EbsSubFields._090_TRANSACTION_SUB_CODE,
                    transaction.TransactionSubCode),
            };
            return FormatAdditionalData57(subFields);
        }

        /// <summary>
        /// Only subfield 29 receives the length and id prefix in FormatPrivateUse63.
        /// </summary>
        string GetCardLessPrivate63(ExecuteTransactionReq transaction)
        {
            var subFields = new List<KeyValuePair<EbsSubFields?, string>>
            {
                new KeyValuePair<EbsSubFields?, string>(EbsSubFields._029_ADDITIONAL_TEXTUAL_DATA,
                    transaction.AdditionalTextualData)
            };
            return FormatPrivateUse63(subFields);
        }

        #endregion

        #region HelperMethods

        /// <summary>
        /// Builds each record as a 3-digit length of id plus data, then the numeric id, then the
        /// data, and hex-encodes the whole result. For example id 10 with "ABC" gives "00510ABC"
        /// before encoding. A null value makes data.Length throw, and ids of other digit widths
        /// change the length accordingly.
        /// </summary>
        string FormatAdditionalData57(List<KeyValuePair<EbsSubFields, string>> subFields)
        {
            var sb = new StringBuilder();
            foreach (var subField in subFields)
            {
                var dataId = ((int)subField.Key).ToString();
                var data = subField.Value;
                var len = (dataId.Length + data.Length).ToString().PadLeft(3, '0');
                sb.Append(len + dataId + data);
            }
            var message = sb.ToString();
            return ConvertToHex(message);
        }

        /// <summary>
        /// Plain concatenation then hex encoding; StringBuilder.Append skips null strings, so a
        /// null part adds nothing.
        /// </summary>
        string FormatPrivateUse60(params string[] subFields)
        {
            var sb = new StringBuilder();
            foreach (var subField in subFields)
            {
                sb.Append(subField);
            }
            var message = sb.ToString();
            return ConvertToHex(message);
        }

        string FormatPrivateUse63(List<KeyValuePair<EbsSubFields?, string>> subFields)
        {
            var sb = new StringBuilder();

            foreach (var subField in subFields)
            {
                // Keyed subfield 29 gets a 4-digit length of id plus data, left as plain digits,
                // followed by hex of id and data. For example id 29 with "HELLO" gives "0007" plus
                // hex of "29HELLO". Unkeyed values are only hex-encoded.
                if (subField.Key == EbsSubFields._029_ADDITIONAL_TEXTUAL_DATA)
                {
                    var id = ((int)subField.Key).ToString();
                    var data = subField.Value;
                    var len = (id.Length + data.Length).ToString().PadLeft(4, '0');
                    sb.Append(len + ConvertToHex(id + data));
                }
                else
                {
                    sb.Append(ConvertToHex(subField.Value));
                }
            }
            return sb.ToString();
        }

        string FormatMerchantId(string cardAcceptorIDcode)
        {
            // Left-aligns the merchant id in 15 characters, padding with spaces; longer ids are
            // kept whole, not truncated.
            var merchntId = string.Format("{0,-15}", cardAcceptorIDcode);
            return ConvertToHex(merchntId);
        }

        string FormatPOSEntryMode(string posEntryMode)
        {
            // Pads to four characters with leading zeros, for example "21" becomes "0021"; null
            // throws.
            return posEntryMode.PadLeft(4, '0');
        }
        /// <summary>
        /// Odd-length card data gets a trailing 'f' so it fills whole bytes, and '=' separators
        /// become 'd'. For example "1234567=25" (10 characters) just becomes "1234567d25".
        /// RectifyRequest later resets the length prefix to the unpadded count.
        /// </summary>
        string FormatCardData(string data)
        {
            var len = data.Length;
            data = len % 2 != 0 ? data + "f" : data;
            return data.Replace('=', 'd');
        }

        string FormatMac(string mac)
        {
            // Keeps the first eight characters and right-pads with '0' to 16; Substring throws if
            // the MAC is shorter than eight.
            return mac.Substring(0, 8).PadRight(16, '0');
        }
        /// <summary>
        /// Shared ASCII-to-hex step used for every text field sent in hex form.
        /// </summary>
        string ConvertToHex(string data)
        {
            return HexConverter.AsciiToHexString(data);
        }

        #endregion
        /// <summary>
        /// Subfield ids recognised when mapping parsed fields 57 and 63 onto the response.
        /// </summary>
        enum Ids
        {
            Id21 = 21,
            Id22 = 22,
            Id29 = 29,
            Id30 = 30,
            Id31 = 31,
            Id32 = 32,
            Id34 = 34,
            Id37 = 37,
            Id93 = 93,
        }
        /// <summary>
        /// Prefixes the byte count (hex characters / 2) as four uppercase hex digits. For example a
        /// 100-character body is 50 bytes, giving "0032".
        /// </summary>
        private string calucalateLength(string message)
        {
            return (message.Length / 2).ToString("X").PadLeft(4, '0') + message;
        }

        /// <summary>
        /// Locates each field from _malformedFields in the serialized hex string by summing the
        /// widths of the fields before it, starting from offset 33. Fixed-width fields add their
        /// declared Length. LLVAR and LLLVAR read their 2- or 4-digit prefix from the string and
        /// add one extra character when the value is odd. Offsets are read from the unmodified
        /// hexMessage, while edits go to messageBuilder; each edit replaces the same number of
        /// characters it removes, so later offsets stay aligned.
        /// </summary>
        private string RectifyRequest(IsoMessage message, ExecuteTransactionReq transaction)
        {
            var hexMessage = message.ToString();
            var messageBuilder = new StringBuilder(hexMessage);
            foreach (var malformedField in _malformedFields)
            {
                // Fields the message does not carry are skipped, so only present fields are
                // patched.
                if (message.GetObjectValue((int)malformedField) == null) continue;
                var length = 33;
                // The walk relies on fieldsList enumerating fields in wire order, stopping at the
                // target field.
                foreach (var field in message.fieldsList.Keys)
                {
                    if (field == (int)malformedField)
                    {
                        break;
                    }
                    var isoValue = message.GetField(field);
                    if (isoValue.Value == null)
                    {
                        // if field not present
                        continue;
                    }
                    if (isoValue.Type == IsoType.ALPHA || isoValue.Type == IsoType.NUMERIC || isoValue.Type == IsoType.BITMAP)
                    {
                        length += isoValue.Length;
                        continue;
                    }
                    if (isoValue.Type == IsoType.LLVAR)
                    {
                        var len1 = Convert.ToInt32(hexMessage.Substring(length, 2));
                        if (len1 % 2 == 0) length += len1 + 2;
                        else length += len1 + 2 + 1;

                        continue;
                    }
                    if (isoValue.Type == IsoType.LLLVAR)
                    {
                        var len1 = Convert.ToInt32(hexMessage.Substring(length, 4));
                        if (len1 % 2 == 0) length += len1 + 4;
                        else length += len1 + 4 + 1;
                    }
                }

                // An odd PAN was 'f'-padded to even length, so its 2-digit length prefix is
                // overwritten with the real digit count; for example a 19-digit PAN gets "19".
                // Even PANs fall through to the switch, which does not change field 2.
                if (malformedField == ISOFields._002_PRIMARY_ACCOUNT_NUMBER_PAN && transaction.PAN.Length % 2 != 0)
                {
                    messageBuilder.Remove(length, 2).Insert(length, transaction.PAN.Length.ToString().PadLeft(2, '0'));
                    continue;
                }
                // Track 2 is handled the same way as the PAN, and only when present and odd in
                // length.
                if (malformedField == ISOFields._035_TRACK_2_DATA && !string.IsNullOrWhiteSpace(transaction.Track2Data) && transaction.Track2Data.Length % 2 != 0)
                {
                    messageBuilder.Remove(length, 2).Insert(length, transaction.Track2Data.Length.ToString().PadLeft(2, '0'));
                    continue;
                }
                switch (malformedField)
                {
                    case ISOFields._057_AUTHORIZATION_LIFE_CYCLE_CODE:
                    case ISOFields._060_RESERVED_PRIVATE:
                    case ISOFields._062_POINT_OF_SERVICE_DATA:
                    case ISOFields._063_TRANSACTION_LIFE_CYCLE_ID:
                        {
                            var isoValue = message.GetField((int)malformedField);
                            // These fields hold hex text, so their length prefix is rewritten as
                            // the byte count (hex length / 2) in four decimal digits; for example
                            // 20 hex characters give "0010".
                            var hexLen = isoValue.Length / 2;
                            messageBuilder.Remove(length, 4)
                                .Insert(length, hexLen.ToString().PadLeft(4, '0'));
                            break;
                        }
                }


            }
            // The first three characters of the serialized string are dropped before the length
            // header is added.
            hexMessage = messageBuilder.ToString().Substring(3);
            return hexMessage;
        }

        #endregion

        #region Optional Implementations
        /// <summary>
        /// Every request passes the terminal-merchant check.
        /// </summary>
        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq request)
        {
            //Not Implemented
            return true;
        }
        /// <summary>
        /// Callers always receive null, so no SMS is produced for EBS transactions.
        /// </summary>
        public override SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
        {
            //Not Implemented
            return null;
        }
        #endregion
    }

}
