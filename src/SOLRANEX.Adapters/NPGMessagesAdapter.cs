/*
 * Builds outgoing NPG messages from internal transaction requests and maps NPG responses back onto
 * internal response objects. ConvertToExternalRequest picks a builder by message type: sale or
 * refund, void, balance inquiry, network request or network response. Each builder takes
 * MessageFactory.Instance, creates a message whose type number is MessageTypeID read as
 * hexadecimal, and sets its fields one by one. The dispatcher then cleans up the fields and wraps
 * the text and byte forms in an IsoMessageReq. Builders write normalized values back into the
 * request (trace number, retrieval reference, local time), so later code sees what was sent.
 */
using System;
using System.Data;
using System.Linq;
using Common.Message;
using Common.Message.CubeMessages;
using Common.Constants;
using Common.Message.IntegrationMessages.UPG;
using SOLRANEX.ISOEngine;
using ISOFields = SOLRANEX.ISOEngine.ISOFields;

using Common.Exceptions;
using SOLRANEX.Utilities;
using Common.DbPropertyLayer;
using Common.Message.IntegrationMessages;
using SOLRANEX.Security.HsmEngine.IntegratedHsmComponents;
using Common.ExceptionHandeling;
using Framework.Manager;

namespace SOLRANEX.Adapters
{
    /// <summary>
    /// Adapter for the NPG format; it relies on the inherited MerchantChannel and
    /// TransactionTerminal for merchant and terminal settings.
    /// </summary>
    public class NPGMessagesAdapter : ISOMessagesAdapter
    {
        public NPGMessagesAdapter()
        {

        }

        #region Abstract Implementation
        /// <summary>
        /// Dispatches on MessageTypeID and serializes the result; the message built here is only
        /// held as text and bytes inside the returned IsoMessageReq.
        /// </summary>
        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq internalRequest, MessageFormat format)
        {

            // Stays an empty message when no branch matches, and that empty message is still
            // cleaned up and serialized below.
            IsoMessage myISOMessage = new IsoMessage();

            // The first two branches compare text, so "1200" and "1420" must match exactly, with
            // no padding or extra digits.
            if (internalRequest.MessageTypeID.ToString() == MessageTypeConstants.MT1200)
            {
                myISOMessage = SaleOrRefundNPG(internalRequest, format);
            }

            else if (internalRequest.MessageTypeID.ToString() == MessageTypeConstants.MT1420)
            {
                myISOMessage = VoidNPG(internalRequest, format);
            }
            else if (internalRequest.MessageTypeID == MessageTypeConstants.MT1100)
            {
                myISOMessage = BalanceInquiryNPG(internalRequest, format);
            }

            else if (Int32.Parse(internalRequest.MessageTypeID) == 1804)
            {
                myISOMessage = NetworkMessageISO(internalRequest, format);
            }
            else if (Int32.Parse(internalRequest.MessageTypeID) == 1814)
            {
                myISOMessage = NetworkMessageISOResponse(internalRequest, format);
            }
            // Runs after every builder so the message is tidied before GetBytes and ToString read
            // it.
            myISOMessage.CleanUpFields();
            // ISO keeps the readable text and MessageBuffer keeps the bytes from the same message.
            var externalISORequest = new IsoMessageReq
            {
                ISO = myISOMessage.ToString(),
                MessageBuffer = myISOMessage.GetBytes()
            };

            return externalISORequest;
        }

        #endregion Adapter Implementation

        #region Helper Methods

        /// <summary>
        /// Copies each response field that is present into internalResponse; absent fields leave
        /// the existing values untouched.
        /// </summary>
        public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
        {
            // The response must be an IsoMessage; any other type fails the cast with
            // InvalidCastException.
            var xRes = (IsoMessage)externalResponse;


            // The response type is taken as the message's type string, not re-derived from the
            // request.
            internalResponse.MessageTypeID = xRes.TypeStr;

            var objectValue = xRes.GetObjectValue(ISOFields.ProcessingCode_3);
            if (objectValue != null)
            {
                // Left-pads to six digits, so a code that comes back as 3000 becomes "003000".
                internalResponse.ProcessingCode = objectValue.ToString().PadLeft(6, '0');
            }
            objectValue = xRes.GetObjectValue(ISOFields.AmountTransaction_4);
            if (objectValue != null)
            {
                internalResponse.AmountTrxn = objectValue.ToString();
            }

            objectValue = xRes.GetObjectValue(ISOFields.TransmitionDateTime_7);
            if (objectValue != null)
            {
                // The field holds MMddHHmmss without a year; the current year is prepended, so
                // 315143022 is padded to "0315143022" and read as 15 March, 14:30:22 of this year.
                internalResponse.DateTime = DateTime.ParseExact(DateTime.Now.Year + objectValue.ToString().PadLeft(10, '0'), "yyyyMMddHHmmss", null);
            }
            objectValue = xRes.GetObjectValue(ISOFields.SystemTraceAuditNumber_11);
            if (objectValue != null)
            {
                internalResponse.SystemTraceNr = objectValue.ToString();
            }

            objectValue = xRes.GetObjectValue(ISOFields.TimeLocalTransaction_12);
            if (objectValue != null)
            {
                internalResponse.DateTimeLocalTrxn = objectValue.ToString();
            }

            objectValue = xRes.GetObjectValue(ISOFields.DateEffective_13);
            if (objectValue != null)
            {
                internalResponse.DateEffective = Convert.ToString(objectValue);
            }

            objectValue = xRes.GetObjectValue(ISOFields.POSEntryMode_22);
            if (objectValue != null)
            {
                internalResponse.POSEntryMode = Convert.ToString(objectValue);
            }

            objectValue = xRes.GetObjectValue(ISOFields.RetrivalReferenceNumber_37);
            if (objectValue != null)
            {
                // The retrieval reference also serves as the transaction number.
                internalResponse.RetrievalRefNr = objectValue.ToString();
                internalResponse.TransactionNo = objectValue.ToString();
            }
            objectValue = xRes.GetObjectValue(ISOFields.CurrencyCode_49);
            if (objectValue != null)
            {
                internalResponse.CurrencyCode = objectValue.ToString();
            }

            objectValue = xRes.GetObjectValue(ISOFields.ResponseCode_39);
            if (objectValue != null)
            {
                internalResponse.ActionCode = objectValue.ToString();
                // Looks up the numeric response code in the cached response list; a code that is
                // not numeric fails to parse here.
                var tmp = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => t.Code == Int32.Parse(internalResponse.ActionCode));
                // Only the exact text "0" with a cached entry takes the success branch; "00" or
                // any other code goes to the else branch.
                if (tmp != null && internalResponse.ActionCode == "0")
                {
                    internalResponse.Message = tmp.Description;
                    // Replaces the raw "0" with the shared success action code and sets the same
                    // value as TxnResponseCode.
                    internalResponse.ActionCode =
                    internalResponse.TxnResponseCode = MiGSConstants.SuccessActionCode;
                }
                else
                {
                    // A cached non-success code gives a message such as "Response: 51 -
                    // description"; a code not in the cache gives an empty message.
                    internalResponse.Message = tmp == null ? "" : string.Format("Response: {0} - {1}", internalResponse.ActionCode, tmp.Description);
                }
            }
            // Field 102 is read as the available balance, which is what a balance inquiry returns.
            objectValue = xRes.GetObjectValue(ISOFields.AccountIdentification2_102);
            if (objectValue != null)
            {
                internalResponse.AvailableBalance = objectValue.ToString();
            }
        }

        /// <summary>
        /// Every terminal is accepted for NPG; no merchant check is made.
        /// </summary>
        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq request)
        {
            return true;
        }

        /// <summary>
        /// The NPG adapter builds no SMS template and returns null.
        /// </summary>
        public override SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
        {
            return null;
        }

        /// <summary>
        /// Builds the 1804 network request, which carries only the transmission time, trace number
        /// and field 24.
        /// </summary>
        private IsoMessage NetworkMessageISO(ExecuteTransactionReq transaction, MessageFormat format)
        {
            // Overwrites the request's local time with the current time, so the caller's
            // DateTimeLocalTrxn is replaced as a side effect.
            transaction.DateTimeLocalTrxn = DateTime.Now.ToString("MMddHHmmss");
            var factory = MessageFactory.Instance;
            // The ID is parsed as hexadecimal, so "1804" becomes 0x1804, which is 6148.
            var networkMessage = factory.NewMessage(MessageFormat.NPG, Convert.ToInt32(transaction.MessageTypeID, 16), true);
            factory.SetMessageFieldValue(networkMessage, ISOFields.TransmitionDateTime_7, transaction.DateTimeLocalTrxn, false);
            factory.SetMessageFieldValue(networkMessage, ISOFields.SystemTraceAuditNumber_11, transaction.SystemTraceNr, false);
            factory.SetMessageFieldValue(networkMessage, 24, "800", false);
            return networkMessage;
        }

        /// <summary>
        /// Builds the 1814 network response from the request's trace number and reconciliation
        /// date, with "800" in the response code field.
        /// </summary>
        private IsoMessage NetworkMessageISOResponse(ExecuteTransactionReq transaction, MessageFormat format)
        {
            transaction.DateTimeLocalTrxn = DateTime.Now.ToString("MMddHHmmss");
            var factory = MessageFactory.Instance;
            var networkResponse = factory.NewMessage(MessageFormat.NPG, Convert.ToInt32(transaction.MessageTypeID, 16), true);
            factory.SetMessageFieldValue(networkResponse, ISOFields.TransmitionDateTime_7, transaction.DateTimeLocalTrxn, false);
            factory.SetMessageFieldValue(networkResponse, ISOFields.SystemTraceAuditNumber_11, transaction.SystemTraceNr, false);
            factory.SetMessageFieldValue(networkResponse, ISOFields.DateReconciliation_28, transaction.DateReconciliation, false);
            factory.SetMessageFieldValue(networkResponse, ISOFields.ResponseCode_39, "800", false);
            return networkResponse;
        }

        /// <summary>
        /// Builds a 1200 sale or refund; the processing code comes from the request, so the same
        /// builder serves both.
        /// </summary>
        private IsoMessage SaleOrRefundNPG(ExecuteTransactionReq transaction, MessageFormat format)
        {
            // Refuses the transaction unless the merchant channel enforces 3DS and the request has
            // not turned 3DS off.
            if (!MerchantChannel.Enforce3DSecure || transaction.Disable3DS)
            {
                throw new SOLRANEXBusinessException("Merchant Not Enabled For Secure Transactions (3DS)", true);
            }

            // Uses the original transaction date when given, otherwise now; every date field and
            // the generated retrieval reference derive from this one value.
            var transactionDate = transaction.OrgTranDate ?? DateTime.Now;
            var localDateTime = transactionDate.ToString("yyMMddHHmmss");

            // Forces the trace number to six characters: "123" becomes "000123", "12345678"
            // becomes "123456", and a blank value is left as it is.
            if (!string.IsNullOrWhiteSpace(transaction.SystemTraceNr) && transaction.SystemTraceNr.Length != 6)
            {
                transaction.SystemTraceNr = transaction.SystemTraceNr.Length < 6
                    ? transaction.SystemTraceNr.PadLeft(6, '0')
                    : transaction.SystemTraceNr.Substring(0, 6);
            }

            var factory = MessageFactory.Instance;
            var saleMessage = factory.NewMessage(MessageFormat.NPG, Convert.ToInt32(transaction.MessageTypeID, 16), true);
            // The PAN is sent with "10" in front of it.
            factory.SetMessageFieldValue(saleMessage, ISOFields.PrimaryAccountNumber_2, "10" + transaction.PAN, false);
            factory.SetMessageFieldValue(saleMessage, ISOFields.ProcessingCode_3, transaction.ProcessingCode, false);
            // Amounts go out as 12 digits, so "1500" becomes "000000001500".
            factory.SetMessageFieldValue(saleMessage, ISOFields.AmountTransaction_4, transaction.AmountTrxn.PadLeft(12, '0'), false);
            factory.SetMessageFieldValue(saleMessage, ISOFields.TransmitionDateTime_7, transactionDate.ToString("MMddHHmmss"), false);
            factory.SetMessageFieldValue(saleMessage, ISOFields.SystemTraceAuditNumber_11, transaction.SystemTraceNr, false);
            factory.SetMessageFieldValue(saleMessage, ISOFields.TimeLocalTransaction_12, localDateTime, false);
            factory.SetMessageFieldValue(saleMessage, ISOFields.DateExpiration_14, transaction.DateExpiration, false);
            // Field 19 is filled with the transaction currency code.
            factory.SetMessageFieldValue(saleMessage, ISOFields.AcquiringInstitutionCountryCode_19, transaction.CurrencyCodeTrxn, false);
            factory.SetMessageFieldValue(saleMessage, ISOFields.POSEntryMode_22, "1S0050TS00  ", false);
            factory.SetMessageFieldValue(saleMessage, 24, "200", false);
            factory.SetMessageFieldValue(saleMessage, ISOFields.CardAcceptorBusinessCode_26, transaction.CardAcceptorBusinessCode, false);
            factory.SetMessageFieldValue(saleMessage, ISOFields.DateReconciliation_28, transactionDate.ToString("yyMMdd"), false);

            // The acquirer code depends only on the terminal type; a null type counts as 0 and
            // gets the second code.
            var acquirerCode = TransactionTerminal.TerminalTypeId.GetValueOrDefault() == 103 ? "06363636" : "06373737";
            factory.SetMessageFieldValue(saleMessage, ISOFields.AcquiringInstitutionIdCode_32, acquirerCode, false);

            // When no reference exists, one is built from the last digit of the year, the
            // three-digit day of the year, the two-digit hour and the trace number; the trace
            // number is a string, so D6 does not change it. Year ending 5, day 45, hour 9 and
            // trace "001234" give "504509001234".
            if (string.IsNullOrWhiteSpace(transaction.RetrievalRefNr))
            {
                transaction.RetrievalRefNr = string.Format("{0}{1:D3}{2:HH}{3:D6}", transactionDate.Year % 10, transactionDate.DayOfYear, transactionDate, transaction.SystemTraceNr);
            }
            // The generated reference is written back to the request, so the response mapping and
            // later steps see the same value.
            factory.SetMessageFieldValue(saleMessage, ISOFields.RetrivalReferenceNumber_37, transaction.RetrievalRefNr.PadLeft(12, '0'), false);
            factory.SetMessageFieldValue(saleMessage, ISOFields.CardAcceptorTerminalId_41, transaction.AcquirerTerminalId.PadRight(8, ' '), false);
            factory.SetMessageFieldValue(saleMessage, ISOFields.CardAcceptorIdCode_42, transaction.AcquiringInstID.PadRight(15, ' '), false);
            // Field 43 is a fixed prefix plus exactly 40 characters: longer names are cut to 40,
            // shorter ones are left-padded with spaces.
            factory.SetMessageFieldValue(saleMessage, ISOFields.CardAcceptorNameLocation_43,
                HexConverter.HexToAsciiString("28") + (transaction.MerchantName.Length > 40 ? transaction.MerchantName.Substring(0, 40) : transaction.MerchantName.PadLeft(40, ' ')), false);
            // Field 48 holds the CVV token and, when present, the 3DS token.
            factory.SetMessageFieldValue(saleMessage, ISOFields.AdditionalDataPrivate_48, GetTokens(transaction), false);
            factory.SetMessageFieldValue(saleMessage, ISOFields.CurrencyCode_49, transaction.CurrencyCodeTrxn, false);
            return saleMessage;
        }

        /// <summary>
        /// Builds field 48 for sale messages; this is the only builder that calls it.
        /// </summary>
        private string GetTokens(ExecuteTransactionReq transaction)
        {
            if (transaction.cvv2 == null)
            {
                // Stores an empty string back into the request so the padding below never sees
                // null.
                transaction.cvv2 = string.Empty;
            }
            // The CVV is left-padded to three characters, so a missing CVV becomes three spaces
            // after the fixed prefix.
            var cvvToken = "00923" + transaction.cvv2.PadLeft(3, ' ');

            var secureToken = string.Empty;
            // In the sale path the 3DS check has already passed, so in practice this depends on
            // whether a verification token was supplied.
            if (MerchantChannel.Enforce3DSecure && !string.IsNullOrWhiteSpace(transaction.vpc_VerToken))
            {
                try
                {
                    // The decoded bytes are discarded; the call only proves that the token is
                    // valid Base64.
                    Convert.FromBase64String(transaction.vpc_VerToken);
                }
                catch
                {
                    throw new SOLRANEXSystemException("Invalid VerToken");
                }
                // The token is right-padded to 32 characters; a longer token is appended whole.
                secureToken = "C01212C01332" + transaction.vpc_VerToken.PadRight(32, ' ');
            }

            return cvvToken + secureToken;
        }

        /// <summary>
        /// Builds a 1420 void that repeats the original amount and points back to the original 1200
        /// message.
        /// </summary>
        private IsoMessage VoidNPG(ExecuteTransactionReq transaction, MessageFormat format)
        {
            var transactionDate = transaction.OrgTranDate ?? DateTime.Now;
            var localDateTime = transactionDate.ToString("yyMMddHHmmss");

            if (!string.IsNullOrWhiteSpace(transaction.SystemTraceNr) && transaction.SystemTraceNr.Length != 6)
            {
                transaction.SystemTraceNr = transaction.SystemTraceNr.Length < 6
                    ? transaction.SystemTraceNr.PadLeft(6, '0')
                    : transaction.SystemTraceNr.Substring(0, 6);
            }

            var factory = MessageFactory.Instance;
            var voidMessage = factory.NewMessage(MessageFormat.NPG, Convert.ToInt32(transaction.MessageTypeID, 16), true);
            factory.SetMessageFieldValue(voidMessage, ISOFields.PrimaryAccountNumber_2, "10" + transaction.PAN, false);
            // The processing code is fixed to zeros, whatever the request holds.
            factory.SetMessageFieldValue(voidMessage, ISOFields.ProcessingCode_3, "000000", false);
            factory.SetMessageFieldValue(voidMessage, ISOFields.AmountTransaction_4, transaction.AmountTrxn.PadLeft(12, '0'), false);
            factory.SetMessageFieldValue(voidMessage, ISOFields.TransmitionDateTime_7, transactionDate.ToString("MMddHHmmss"), false);
            factory.SetMessageFieldValue(voidMessage, ISOFields.SystemTraceAuditNumber_11, transaction.SystemTraceNr, false);
            factory.SetMessageFieldValue(voidMessage, ISOFields.TimeLocalTransaction_12, localDateTime, false);
            factory.SetMessageFieldValue(voidMessage, ISOFields.AcquiringInstitutionCountryCode_19, transaction.CurrencyCodeTrxn, false);
            factory.SetMessageFieldValue(voidMessage, ISOFields.POSEntryMode_22, "0S0050T900  ", false);
            factory.SetMessageFieldValue(voidMessage, 24, "400", false);
            factory.SetMessageFieldValue(voidMessage, ISOFields.CardAcceptorBusinessCode_26, transaction.CardAcceptorBusinessCode, false);
            factory.SetMessageFieldValue(voidMessage, ISOFields.DateReconciliation_28, transactionDate.ToString("yyMMdd"), false);
            // Field 30 carries the same 12-digit amount as field 4.
            factory.SetMessageFieldValue(voidMessage, 30, transaction.AmountTrxn.PadLeft(12, '0'), false);

            var acquirerCode = TransactionTerminal.TerminalTypeId.GetValueOrDefault() == 103 ? "06363636" : "06373737";
            factory.SetMessageFieldValue(voidMessage, ISOFields.AcquiringInstitutionIdCode_32, acquirerCode, false);

            if (string.IsNullOrWhiteSpace(transaction.RetrievalRefNr))
            {
                transaction.RetrievalRefNr = string.Format("{0}{1:D3}{2:HH}{3:D6}", transactionDate.Year % 10, transactionDate.DayOfYear, transactionDate, transaction.SystemTraceNr);
            }
            factory.SetMessageFieldValue(voidMessage, ISOFields.RetrivalReferenceNumber_37, transaction.RetrievalRefNr.PadLeft(12, '0'), false);
            factory.SetMessageFieldValue(voidMessage, ISOFields.CardAcceptorTerminalId_41, transaction.AcquirerTerminalId.PadRight(8, ' '), false);
            factory.SetMessageFieldValue(voidMessage, ISOFields.CardAcceptorIdCode_42, transaction.AcquiringInstID.PadRight(15, ' '), false);
            factory.SetMessageFieldValue(voidMessage, ISOFields.CardAcceptorNameLocation_43,
                HexConverter.HexToAsciiString("28") + (transaction.MerchantName.Length > 40 ? transaction.MerchantName.Substring(0, 40) : transaction.MerchantName.PadLeft(40, ' ')), false);
            factory.SetMessageFieldValue(voidMessage, ISOFields.CurrencyCode_49, transaction.CurrencyCodeTrxn, false);

            // Original data is "1200", the six-character trace number, the request's
            // DateTimeLocalTrxn, the acquirer code and "00"; it uses the stored local time, not
            // localDateTime computed above.
            var originalData = string.Format("{0}{1}{2}{3}00", "1200", transaction.SystemTraceNr, transaction.DateTimeLocalTrxn, acquirerCode);
            // The combined original data is sent in field 56 with "20" in front.
            factory.SetMessageFieldValue(voidMessage, 56, "20" + originalData, false);
            return voidMessage;
        }

        /// <summary>
        /// Builds a 1100 balance inquiry with a fixed processing code and a zero amount.
        /// </summary>
        private IsoMessage BalanceInquiryNPG(ExecuteTransactionReq transaction, MessageFormat format)
        {
            // Always uses the current time; unlike sale and void, OrgTranDate is ignored.
            var transactionDate = DateTime.Now;
            var localDateTime = transactionDate.ToString("yyMMddHHmmss");

            if (!string.IsNullOrWhiteSpace(transaction.SystemTraceNr) && transaction.SystemTraceNr.Length != 6)
            {
                transaction.SystemTraceNr = transaction.SystemTraceNr.Length < 6
                    ? transaction.SystemTraceNr.PadLeft(6, '0')
                    : transaction.SystemTraceNr.Substring(0, 6);
            }

            var factory = MessageFactory.Instance;
            var inquiryMessage = factory.NewMessage(MessageFormat.NPG, Convert.ToInt32(transaction.MessageTypeID, 16), true);
            factory.SetMessageFieldValue(inquiryMessage, ISOFields.PrimaryAccountNumber_2, "10" + transaction.PAN, false);
            factory.SetMessageFieldValue(inquiryMessage, ISOFields.ProcessingCode_3, "300000", false);
            // No amount applies to an inquiry, so twelve zeros are sent.
            factory.SetMessageFieldValue(inquiryMessage, ISOFields.AmountTransaction_4, "000000000000", false);
            factory.SetMessageFieldValue(inquiryMessage, ISOFields.TransmitionDateTime_7, transactionDate.ToString("MMddHHmmss"), false);
            factory.SetMessageFieldValue(inquiryMessage, ISOFields.SystemTraceAuditNumber_11, transaction.SystemTraceNr, false);
            factory.SetMessageFieldValue(inquiryMessage, ISOFields.TimeLocalTransaction_12, localDateTime, false);
            factory.SetMessageFieldValue(inquiryMessage, ISOFields.DateExpiration_14, transaction.DateExpiration, false);
            factory.SetMessageFieldValue(inquiryMessage, ISOFields.AcquiringInstitutionCountryCode_19, transaction.CurrencyCodeTrxn, false);
            factory.SetMessageFieldValue(inquiryMessage, ISOFields.POSEntryMode_22, "0S0050T900  ", false);
            factory.SetMessageFieldValue(inquiryMessage, 24, "100", false);
            factory.SetMessageFieldValue(inquiryMessage, ISOFields.CardAcceptorBusinessCode_26, transaction.CardAcceptorBusinessCode, false);
            factory.SetMessageFieldValue(inquiryMessage, ISOFields.DateReconciliation_28, transactionDate.ToString("yyMMdd"), false);

            var acquirerCode = TransactionTerminal.TerminalTypeId.GetValueOrDefault() == 103 ? "06363636" : "06373737";
            factory.SetMessageFieldValue(inquiryMessage, ISOFields.AcquiringInstitutionIdCode_32, acquirerCode, false);

            if (string.IsNullOrWhiteSpace(transaction.RetrievalRefNr))
            {
                transaction.RetrievalRefNr = string.Format("{0}{1:D3}{2:HH}{3:D6}", transactionDate.Year % 10, transactionDate.DayOfYear, transactionDate, transaction.SystemTraceNr);
            }
            factory.SetMessageFieldValue(inquiryMessage, ISOFields.RetrivalReferenceNumber_37, transaction.RetrievalRefNr.PadLeft(12, '0'), false);
            factory.SetMessageFieldValue(inquiryMessage, ISOFields.CardAcceptorTerminalId_41, transaction.AcquirerTerminalId.PadRight(8, ' '), false);
            factory.SetMessageFieldValue(inquiryMessage, ISOFields.CardAcceptorIdCode_42, transaction.AcquiringInstID.PadRight(15, ' '), false);
            factory.SetMessageFieldValue(inquiryMessage, ISOFields.CardAcceptorNameLocation_43,
                HexConverter.HexToAsciiString("28") + (transaction.MerchantName.Length > 40 ? transaction.MerchantName.Substring(0, 40) : transaction.MerchantName.PadLeft(40, ' ')), false);
            factory.SetMessageFieldValue(inquiryMessage, ISOFields.CurrencyCode_49, transaction.CurrencyCodeTrxn, false);
            return inquiryMessage;
        }
        #endregion Helper Methos

    }
}
