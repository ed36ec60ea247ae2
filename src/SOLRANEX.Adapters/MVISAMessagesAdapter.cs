/*
 * Converts between the internal transaction request and response objects and ISO 8583 messages for
 * this mVisa link. ConvertToExternalRequest picks one private builder by message type, and for the
 * refund case also by processing code. Each builder creates a message from the MessageFactory
 * singleton and fills its fields from the request. The shared tail then cleans up the fields,
 * prefixes the length header, and packs the text and bytes into an IsoMessageReq.
 * ConvertFromExternalResponse goes the other way, copying each present response field onto the
 * internal response.
 */
using System;
using System.Linq;
using System.Text;
using SOLRANEX.Utilities;
using Common.DbPropertyLayer;
using Framework.Manager;
using SOLRANEX.ISOEngine;
using SOLRANEX.TLVParser;
using Common.Message.CubeMessages;
using Common.Message.IntegrationMessages;
using Common.Message.IntegrationMessages.UPG;

namespace SOLRANEX.Adapters
{
    /// <summary>
    /// Adapter for the mVisa message flow, plugged in through the ISOMessagesAdapter overrides.
    /// </summary>
    public class MVISAMessagesAdapter : ISOMessagesAdapter
    {
        /// <summary>
        /// The MTI string decides the builder. A 0200 whose processing code is not the refund code
        /// matches no branch, and neither does any other type. In that case the blank IsoMessage
        /// created on the next line goes through cleanup, length and packing unchanged.
        /// </summary>
        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq internalRequest, Common.Constants.MessageFormat format)
        {
            SOLRANEX.ISOEngine.IsoMessage externalMessage = new SOLRANEX.ISOEngine.IsoMessage();

            // Both conditions must hold: MT0200 alone is not enough to reach the refund builder.
            if (internalRequest.MessageTypeID == Common.Constants.MessageTypeConstants.MT0200 &&
                internalRequest.ProcessingCode == Common.Constants.ProcessingCodeConstants.PC280000) // acquire refund
            {
                externalMessage = P2MRefundISO(internalRequest, format);
            }
            else if (internalRequest.MessageTypeID == "0210")
            {
                externalMessage = P2MISO(internalRequest, format);
            }
            else if (internalRequest.MessageTypeID == "0230")
            {
                externalMessage = P2MAdviceISO(internalRequest, format);
            }
            else if (internalRequest.MessageTypeID == "0430")
            {
                externalMessage = P2MReversalISO(internalRequest, format);
            }
            else if (internalRequest.MessageTypeID == "0800")
            {
                externalMessage = NetworkMessageISO(internalRequest, format);
            }
            else if (internalRequest.MessageTypeID == "0810")
            {
                externalMessage = NetworkMessageISOResponse(internalRequest, format);
            }
            

            // Cleanup runs before the length step, so the measured text reflects the message as it
            // will be sent.
            externalMessage.CleanUpFields();
            // The header is rewritten here, before ISO and MessageBuffer are read below, so both
            // are produced from the message after its header has changed.
            externalMessage = calucalateLength(externalMessage);

            IsoMessageReq isoMessageReq = new IsoMessageReq();
            isoMessageReq.ISO = externalMessage.ToString();
            isoMessageReq.MessageBuffer = externalMessage.GetBytes();

            return isoMessageReq;
        }

        /// <summary>
        /// The cast assumes the external response is an IsoMessage; any other type makes it throw
        /// InvalidCastException. Each field is read with GetObjectValue, and a null result leaves
        /// the matching internal property untouched, so absent fields keep whatever the response
        /// already held. One local variable is reused for every field.
        /// </summary>
        public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
        {
            var response = (IsoMessage)externalResponse;
            internalResponse.MessageTypeID = response.TypeStr;

            object response102 = response.GetObjectValue(ISOFields.IsoBit03_ProcessingCode);
            if (response102 != null)
            {
                // PadLeft only widens short codes, for example "3000" becomes "003000". Longer
                // values are kept whole.
                internalResponse.ProcessingCode = response102.ToString().PadLeft(6, '0');
            }
            response102 = response.GetObjectValue(ISOFields.IsoBit04_Amount);
            if (response102 != null)
            {
                internalResponse.AmountTrxn = response102.ToString();
            }
            response102 = response.GetObjectValue(ISOFields.IsoBit02_PAN);
            if (response102 != null)
            {
                internalResponse.PAN = response102.ToString();
            }
            response102 = response.GetObjectValue(ISOFields.IsoBit07_TransmissionDateTime);
            if (response102 != null)
            {
                // The field carries no year, so the current year is prepended and the 10-digit
                // MMddHHmmss value completes the yyyyMMddHHmmss pattern. ParseExact throws
                // FormatException if the combined text does not fit that pattern.
                internalResponse.DateTime = DateTime.ParseExact(DateTime.Now.Year.ToString() + response102.ToString().PadLeft(10, '0'), "yyyyMMddHHmmss", null);
            }
            response102 = response.GetObjectValue(ISOFields.IsoBit11_SystemTraceAuditNumber);
            if (response102 != null)
            {
                // The trace number is padded to at least six digits and then cut to the first six.
                // For example, "42" becomes "000042", and "1234567" becomes "123456".
                internalResponse.SystemTraceNr = response102.ToString().PadLeft(6, '0').Substring(0, 6);
            }
            response102 = response.GetObjectValue(ISOFields.IsoBit12_TimeLocalTransaction);
            if (response102 != null)
            {
                internalResponse.DateTimeLocalTrxn = response102.ToString();
            }
            response102 = response.GetObjectValue(ISOFields.IsoBit13_DateLocalTransaction);
            if (response102 != null)
            {
                internalResponse.DateEffective = Convert.ToString(response102);
            }
            response102 = response.GetObjectValue(ISOFields.IsoBit37_RetrievalReferenceNumber);
            if (response102 != null)
            {
                internalResponse.RetrievalRefNr = response102.ToString();
            }
            response102 = response.GetObjectValue(ISOFields.IsoBit41_CardAcceptorTerminalID);
            if (response102 != null)
            {
                internalResponse.CardAcceptorTerminalID = response102.ToString().Trim();
            }
            response102 = response.GetObjectValue(ISOFields.IsoBit42_CardAcceptorIDCode);
            if (response102 != null)
            {
                internalResponse.CardAcceptorIDcode = response102.ToString().Trim();
            }
            response102 = response.GetObjectValue(ISOFields.IsoBit60_AdditionalInformation);
            if (response102 != null)
            {
                // Bit 60 is stored in the B62 property, so the two numbers deliberately differ on
                // this line.
                internalResponse.B62 = Convert.ToString(response102);
            }

            response102 = response.GetObjectValue(ISOFields.IsoBit63_SettlementCode);
            if (response102 != null)
            {
                internalResponse.field63 = response102.ToString();
            }

            response102 = response.GetObjectValue(ISOFields.IsoBit17_CaptureDate);
            if (response102 != null)
            {
                internalResponse.CaptureDate = response102.ToString();
            }
            response102 = response.GetObjectValue(ISOFields.IsoBit18_MerchantType);
            if (response102 != null)
            {
                internalResponse.MerchantType = response102.ToString();
            }
            response102 = response.GetObjectValue(ISOFields.IsoBit22_POSEntryMode);
            if (response102 != null)
            {
                internalResponse.POSEntryMode = response102.ToString();
            }
            response102 = response.GetObjectValue(ISOFields.IsoBit25_POSConditionCode);
            if (response102 != null)
            {
                internalResponse.POSCondCode = response102.ToString();
            }
            response102 = response.GetObjectValue(ISOFields.IsoBit32_AcquiringInstitutionIDCode);
            if (response102 != null)
            {
                internalResponse.AcquirerCode = response102.ToString();
            }
            response102 = response.GetObjectValue(ISOFields.IsoBit43_CardAcceptorNameLocation);
            if (response102 != null)
            {
                internalResponse.MerchantName = response102.ToString();
            }
            response102 = response.GetObjectValue(ISOFields.IsoBit49_CurrencyCode);
            if (response102 != null)
            {
                internalResponse.CurrencyCode = response102.ToString();
            }
            response102 = response.GetObjectValue(ISOFields.IsoBit39_ResponseCode);
            if (response102 != null)
            {
                internalResponse.ActionCode = response102.ToString();
            }
            // Field 70 is addressed by its raw number rather than an ISOFields constant. It maps
            // to FunctionCode, mirroring the way the network builders write FunctionCode into
            // field 70.
            response102 = response.GetObjectValue(70);
            if (response102 != null)
            {
                internalResponse.FunctionCode = response102.ToString();
            }
            response102 = response.GetObjectValue(ISOFields.IsoBit61_MiscellaneousData);
            if (response102 != null)
            {
                internalResponse.POSData = response102.ToString();
            }
            response102 = response.GetObjectValue(ISOFields.IsoBit102_AccountIdentification1);
            if (response102 != null)
            {
                internalResponse.AccountIdentification1 = response102.ToString();
            }
        }

        /// <summary>
        /// Accepts every request without any terminal-to-merchant lookup.
        /// </summary>
        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq request)
        {
            return true;
        }

        /// <summary>
        /// No SMS is produced for this flow, so callers receive null and must handle it.
        /// </summary>
        public override SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
        {

            return null;
        }


        #region Helping Functions

        /// <summary>
        /// Builds the refund message on the VisaP2M layout, while every other builder uses Visa.
        /// Convert.ToInt32 reads the MTI digits as hexadecimal, so "0200" becomes 0x200, which is
        /// 512. The request's ProcessingCode, AmountTrxn, SystemTraceNr, CardAcceptorTerminalID,
        /// RetrievalRefNr and DateTimeLocalTrxn are dereferenced without null checks, so any of
        /// them being null throws.
        /// </summary>
        IsoMessage P2MRefundISO(ExecuteTransactionReq transaction, Common.Constants.MessageFormat format)
        {
            IsoMessage message = MessageFactory.Instance.NewMessage(Common.Constants.MessageFormat.VisaP2M, Convert.ToInt32(transaction.MessageTypeID, 16));
            //set fields of acquire refund request

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit02_PAN, transaction.PAN);
            // Numeric fields are left-padded with zeros to their widths, for example amount
            // "10000" becomes "000000010000". Values already longer than the width are not
            // truncated.
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit03_ProcessingCode, transaction.ProcessingCode.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit04_Amount, transaction.AmountTrxn.PadLeft(12, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit11_SystemTraceAuditNumber, transaction.SystemTraceNr.PadLeft(6, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit25_POSConditionCode, transaction.POSCondCode);
            // Alphanumeric fields are right-padded with spaces, giving 16 characters for the
            // terminal ID and 12 for the retrieval reference.
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit41_CardAcceptorTerminalID, transaction.CardAcceptorTerminalID.PadRight(16, ' '));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit37_RetrievalReferenceNumber, transaction.RetrievalRefNr.PadRight(12, ' '));
            // DateTimeLocalTrxn is expected as MMddHHmmss: bit 7 takes it whole, and the slices
            // below take its parts. A string shorter than 10 characters makes Substring throw
            // ArgumentOutOfRangeException.
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit07_TransmissionDateTime, transaction.DateTimeLocalTrxn);
            // Substring(4, 6) skips the four MMdd characters and keeps HHmmss for the local time.
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit12_TimeLocalTransaction, transaction.DateTimeLocalTrxn.Substring(4, 6));
            // Substring(0, 4) keeps the MMdd prefix, and the same value also fills the capture
            // date on the next line.
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit13_DateLocalTransaction, transaction.DateTimeLocalTrxn.Substring(0, 4));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit17_CaptureDate, transaction.DateTimeLocalTrxn.Substring(0, 4));
            // Merchant type, bit 60 and bit 63 below are fixed literals rather than values taken
            // from the request.
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit18_MerchantType, "5411");
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit22_POSEntryMode, transaction.POSEntryMode);
            // Bit 32 is filled from FunctionCode, padded to 11 digits. When FunctionCode is null,
            // eleven zeros are sent instead.
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit32_AcquiringInstitutionIDCode, transaction.FunctionCode != null ? transaction.FunctionCode.PadLeft(11, '0') : "00000000000");
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit43_CardAcceptorNameLocation, transaction.CardAcceptorNameLocation);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit49_CurrencyCode, transaction.CurrencyCodeTrxn);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit60_AdditionalInformation, "0100");
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit63_SettlementCode, "& 0000200038! 1600016 mVisa merchant  ");
            return message;
        }

        /// <summary>
        /// Builds the 0210 message. The date fields take the current local MMdd, while bit 12
        /// copies the request's own local time value as is. Most optional values use ?., so a null
        /// terminal ID, merchant ID, merchant type or action code is passed on as null instead of
        /// throwing. What the factory does with that null is decided inside SetMessageFieldValue.
        /// </summary>
        IsoMessage P2MISO(ExecuteTransactionReq transaction, Common.Constants.MessageFormat format)
        {
            var timenow = DateTime.Now;
            var time = timenow.ToString("HHmmss");
            var date = timenow.ToString("MMdd");

            IsoMessage message = MessageFactory.Instance.NewMessage(Common.Constants.MessageFormat.Visa, Convert.ToInt32(transaction.MessageTypeID, 16));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit02_PAN, transaction.PAN);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit03_ProcessingCode, transaction.ProcessingCode); //000000
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit04_Amount, transaction.AmountTrxn); //000000010000
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit07_TransmissionDateTime, transaction.DatetimeTransmission); // time
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit11_SystemTraceAuditNumber, transaction.SystemTraceNr);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit12_TimeLocalTransaction, transaction.DateTimeLocalTrxn); //time
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit13_DateLocalTransaction, date); //date
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit17_CaptureDate, date);//date
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit37_RetrievalReferenceNumber, transaction.RetrievalRefNr);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit41_CardAcceptorTerminalID, transaction.CardAcceptorTerminalID?.PadRight(16, ' '));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit42_CardAcceptorIDCode, transaction.CardAcceptorIDcode?.PadRight(15, ' '));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit18_MerchantType, transaction.MerchantType?.PadLeft(4, '0'));
            // Bit 25 is sourced from MsgReasonCode, unlike the refund builder, which uses
            // POSCondCode.
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit25_POSConditionCode, transaction.MsgReasonCode);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit32_AcquiringInstitutionIDCode, transaction.FunctionCode);


            // The approval code is set only when present and not blank, so a missing code leaves
            // bit 38 absent from the message.
            if (!string.IsNullOrWhiteSpace(transaction.ApprovalCode))
            {
                MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit38_ApprovalCode, transaction.ApprovalCode.PadLeftExact(6, '0'));
            }

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit39_ResponseCode, transaction.ActionCode?.PadLeft(2, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit43_CardAcceptorNameLocation, transaction.MerchantName);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit49_CurrencyCode, transaction.CurrencyCodeTrxn);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit63_SettlementCode, transaction.field63);
            // Settlement date, capture date and local date all share the same current MMdd value
            // computed at the top of the method.
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit15_SettlementDate, date);
            // Bit 48 is a fixed literal, also used by the advice builder. It does not depend on
            // the request.
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit48_AdditionalDataPrivate, "MVISA0050105400000159850105");
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit60_AdditionalInformation, transaction.B60);

            return message;
        }

        /// <summary>
        /// Builds the 0230 advice with the same field sources as the 0210 builder, plus POS entry
        /// mode. Unlike that builder, it pads MerchantType, ActionCode, CardAcceptorTerminalID and
        /// CardAcceptorIDcode without ?., so a null in any of them throws NullReferenceException.
        /// </summary>
        IsoMessage P2MAdviceISO(ExecuteTransactionReq transaction, Common.Constants.MessageFormat format)
        {
            var timenow = DateTime.Now;
            var time = timenow.ToString("HHmmss");
            var date = timenow.ToString("MMdd");
            IsoMessage message = MessageFactory.Instance.NewMessage(Common.Constants.MessageFormat.Visa, Convert.ToInt32(transaction.MessageTypeID, 16));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit02_PAN, transaction.PAN);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit03_ProcessingCode, transaction.ProcessingCode);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit04_Amount, transaction.AmountTrxn);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit07_TransmissionDateTime, transaction.DatetimeTransmission);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit11_SystemTraceAuditNumber, transaction.SystemTraceNr);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit12_TimeLocalTransaction, transaction.DateTimeLocalTrxn);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit13_DateLocalTransaction, date);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit15_SettlementDate, date);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit17_CaptureDate, date);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit18_MerchantType, transaction.MerchantType.PadLeft(4, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit22_POSEntryMode, transaction.POSEntryMode);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit32_AcquiringInstitutionIDCode, transaction.FunctionCode);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit37_RetrievalReferenceNumber, transaction.RetrievalRefNr);
            // The response code is left-padded to at least two characters, for example "5" becomes
            // "05".
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit39_ResponseCode, transaction.ActionCode.PadLeft(2, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit41_CardAcceptorTerminalID, transaction.CardAcceptorTerminalID.PadRight(16, ' '));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit42_CardAcceptorIDCode, transaction.CardAcceptorIDcode.PadRight(15, ' '));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit43_CardAcceptorNameLocation, transaction.MerchantName);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit48_AdditionalDataPrivate, "MVISA0050105400000159850105");
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit49_CurrencyCode, transaction.CurrencyCodeTrxn);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit60_AdditionalInformation, transaction.B60);

            return message;
        }

        /// <summary>
        /// Builds the 0430 reversal. It takes its amount, trace and reference fields straight from
        /// the request, and fills the dates from the current MMdd. It sends neither merchant type
        /// nor bit 48. As in the advice builder, ActionCode, CardAcceptorTerminalID and
        /// CardAcceptorIDcode must be non-null or the padding calls throw.
        /// </summary>
        IsoMessage P2MReversalISO(ExecuteTransactionReq transaction, Common.Constants.MessageFormat format)
        {
            var timenow = DateTime.Now;
            var time = timenow.ToString("HHmmss");
            var date = timenow.ToString("MMdd");

            IsoMessage message = MessageFactory.Instance.NewMessage(Common.Constants.MessageFormat.Visa, Convert.ToInt32(transaction.MessageTypeID, 16));

            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit02_PAN, transaction.PAN);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit03_ProcessingCode, transaction.ProcessingCode); //000000
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit04_Amount, transaction.AmountTrxn); //000000010000
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit07_TransmissionDateTime, transaction.DatetimeTransmission); // time
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit11_SystemTraceAuditNumber, transaction.SystemTraceNr);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit12_TimeLocalTransaction, transaction.DateTimeLocalTrxn); //time
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit13_DateLocalTransaction, date); //date
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit15_SettlementDate, date);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit17_CaptureDate, date);//date
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit22_POSEntryMode, transaction.POSEntryMode);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit32_AcquiringInstitutionIDCode, transaction.FunctionCode);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit37_RetrievalReferenceNumber, transaction.RetrievalRefNr);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit39_ResponseCode, transaction.ActionCode.PadLeft(2, '0'));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit41_CardAcceptorTerminalID, transaction.CardAcceptorTerminalID.PadRight(16, ' '));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit42_CardAcceptorIDCode, transaction.CardAcceptorIDcode.PadRight(15, ' '));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit43_CardAcceptorNameLocation, transaction.MerchantName);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit49_CurrencyCode, transaction.CurrencyCodeTrxn);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit60_AdditionalInformation, transaction.B60);

            return message;
        }

        /// <summary>
        /// Builds the 0800 network message, which carries only the transmission time, trace number,
        /// bit 48 and field 70. It writes the current MMddHHmmss back into the caller's request
        /// object before using it, so the caller sees the new DateTimeLocalTrxn after this call.
        /// </summary>
        IsoMessage NetworkMessageISO(ExecuteTransactionReq transaction, Common.Constants.MessageFormat format)
        {
            transaction.DateTimeLocalTrxn = DateTime.Now.ToString("MMddHHmmss");
            IsoMessage message = MessageFactory.Instance.NewMessage(Common.Constants.MessageFormat.Visa, Convert.ToInt32(transaction.MessageTypeID, 16));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit07_TransmissionDateTime, transaction.DateTimeLocalTrxn); // time
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit11_SystemTraceAuditNumber, transaction.SystemTraceNr);
            // Bit 48 is read from system configuration on every call. A missing or blank value
            // falls back to a 17-character string of zeros.
            var networkIDmVisa = SysConfigurationManager.GetConfParameterValue(Common.Constants.ConfParameterConstants.mVisaNetworkManagementData);
            if (string.IsNullOrWhiteSpace(networkIDmVisa))
            {
                networkIDmVisa = "0".PadLeft(17, '0');
            }
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit48_AdditionalDataPrivate, networkIDmVisa);
            // The network code in field 70 comes from the request's FunctionCode, which
            // ConvertFromExternalResponse reads back from the same field.
            MessageFactory.Instance.SetMessageFieldValue(message, 70, transaction.FunctionCode);
            return message;
        }

        /// <summary>
        /// Builds the 0810 reply to a network message. It mirrors the 0800 builder, including
        /// overwriting DateTimeLocalTrxn on the request, and adds bit 39 set to the fixed "00".
        /// </summary>
        IsoMessage NetworkMessageISOResponse(ExecuteTransactionReq transaction, Common.Constants.MessageFormat format)
        {
            transaction.DateTimeLocalTrxn = DateTime.Now.ToString("MMddHHmmss");
            IsoMessage message = MessageFactory.Instance.NewMessage(Common.Constants.MessageFormat.Visa, Convert.ToInt32(transaction.MessageTypeID, 16));
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit07_TransmissionDateTime, transaction.DateTimeLocalTrxn); // time
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit11_SystemTraceAuditNumber, transaction.SystemTraceNr);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit39_ResponseCode, "00");
            var networkIDmVisa = SysConfigurationManager.GetConfParameterValue(Common.Constants.ConfParameterConstants.mVisaNetworkManagementData);
            if (string.IsNullOrWhiteSpace(networkIDmVisa))
            {
                networkIDmVisa = "0".PadLeft(17, '0');
            }
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit48_AdditionalDataPrivate, networkIDmVisa);
            MessageFactory.Instance.SetMessageFieldValue(message, 70, transaction.FunctionCode);
            return message;
        }
        /// <summary>
        /// Takes the character count of the message text, formats it as uppercase hex and pads it
        /// to four digits. For example, 200 characters gives "C8", then "00C8". That value and a
        /// backslash are placed in front of the existing IsoHeader. The count is taken before the
        /// header is changed. A message over 65535 characters yields more than four hex digits,
        /// because PadLeft never shortens.
        /// </summary>
        IsoMessage calucalateLength(IsoMessage message)
        {
            var len = message.ToString().Length.ToString("X").PadLeft(4, '0');
            message.IsoHeader = HexStringToString(len) + @"\" + message.IsoHeader;
            return message;
        }

        /// <summary>
        /// Rejects null or odd-length input with ArgumentException. It then appends the string two
        /// characters at a time in order, so for any accepted input the result has the same
        /// characters as the input, for example "00C8" returns "00C8".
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

        #endregion Helping Functions
    }
}
