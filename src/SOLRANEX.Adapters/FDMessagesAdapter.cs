/*
 * Builds FD-format ISO messages from internal transaction requests and maps FD responses back onto
 * internal response objects. ConvertToExternalRequest lays out the fields according to the message
 * type ID and, for financial messages, the POS entry mode. SendBatch drives it, sending either one
 * message per record in B60 or one for the whole transaction through the inherited Host
 * communicator. When chip data carries an online PIN and a PIN key is set, EncryptPIN gets keys
 * from the host through the base class, decrypts them with the PIN key and re-encrypts the PIN
 * block. Settlement messages are built directly, and several members either refuse with
 * NotSupportedException or return fixed values.
 */
namespace SOLRANEX.Adapters
{
    using Common.Constants;
    using Common.Exceptions;
    using Common.Message.CubeMessages;
    using Common.Message.IntegrationMessages;
    using Common.Message.IntegrationMessages.UPG;
    using Framework.Manager;
    using SOLRANEX.ISOEngine;
    using ISOFields = SOLRANEX.ISOEngine.ISOFields;
    using SOLRANEX.TLVParser;
    using System;
    using System.Linq;

    /// <summary>
    /// FD message adapter
    /// </summary>
    public class FDMessagesAdapter : ISOMessagesAdapter
    {
        /// <summary>
        /// Converts to dc request.
        /// </summary>
        /// <param name="internalRequest">The internal request.</param>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        /// <exception cref="System.NotSupportedException"></exception>
        public override ExternalRequestBase ConvertToDCRequest(ExecuteTransactionReq internalRequest, ExternalRequestBase request)
        {
            // FD requests are built only through ConvertToExternalRequest; this conversion is
            // refused.
            throw new NotSupportedException();
        }


        /// <summary>
        /// Sends the batch.
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        /// <param name="format">format</param>
        /// <returns>iso</returns>
        public override IsoMessage SendBatch(ExecuteTransactionReq transaction, MessageFormat format)
        {
            // Result for the B60 path: an empty message if nothing is assigned, otherwise the last
            // approved response.
            IsoMessage response = new IsoMessage();
            var communicator = this.Host;

            // Batch Upload, B60 = Terminal Batch
            if (!string.IsNullOrWhiteSpace(transaction.B60))
            {
                // B60 holds records separated by '|', with a trailing '|' allowed, and each record
                // holds comma-separated values. For example, "a,b,...|c,d,...|" gives two records.
                // A non-blank B60 always gives at least one record.
                string[] strTrxns = transaction.B60.TrimEnd('|').Split('|');
                foreach (string strTrxn in strTrxns)
                {
                    //B60 Structure                    
                    ExecuteTransactionReq req = transaction;
                    // req is the same object as transaction, so each record overwrites the
                    // caller's fields, and the values of the last record sent remain on it. Each
                    // record needs at least 15 values because index 14 is read; a shorter record
                    // throws IndexOutOfRangeException. Index 0 and index 12 are never read.
                    string[] r60 = strTrxn.TrimEnd(',').Split(',');
                    req.PAN = r60[1];
                    req.ProcessingCode = r60[2];
                    // The amount is left-padded to 12 digits, so "1500" becomes "000000001500".
                    req.AmountTrxn = r60[3].PadLeft(12, '0');
                    req.SystemTraceNr = r60[4];
                    req.DateTimeLocalTrxn = r60[5];
                    req.DateExpiration = r60[6];
                    // The entry mode is padded to 3 digits, for example "51" becomes "051",
                    // matching the padding ConvertToExternalRequest applies before it reads the
                    // first two digits.
                    req.POSEntryMode = r60[7].PadLeft(3, '0');
                    req.MsgReasonCode = r60[8];
                    req.RetrievalRefNr = r60[9];
                    req.ApprovalCode = r60[10];
                    req.ActionCode = r60[11];
                    req.cvv2 = r60[13];
                    req.DateEffective = r60[14];

                    // Each record goes through the same request builder as a single transaction,
                    // so the record must carry a POS entry mode the builder accepts, or an
                    // exception stops the batch.
                    ExternalRequestBase extReq = this.ConvertToExternalRequest(req, format);
                    IsoMessage res = (IsoMessage)communicator.SendMessage(extReq);
                    // The upload stops at the first response whose field 39 is present and not
                    // "00", and that rejecting response is returned. A response without field 39
                    // counts as accepted and the loop goes on.
                    if (res.GetField(39) != null && res.GetField(39).Value.ToString() != "00")
                    {
                        return res;
                    }
                    else
                    {
                        // Only the most recent accepted response is kept, so earlier responses are
                        // discarded.
                        response = res;
                    }
                }
            }
            else
            {
                // Swipe Batch Upload
                ExecuteTransactionReq req = transaction;
                // Without B60 the transaction itself is sent once, as it stands.
                ExternalRequestBase extReq = this.ConvertToExternalRequest(req, format);
                IsoMessage res = (IsoMessage)communicator.SendMessage(extReq);
                // This branch disconnects the host after its single send; the B60 loop leaves the
                // connection as it is.
                communicator.Disconnect();
                return res;
            }

            return response;
        }

        /// <summary>
        /// Converts to external request.
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        /// <param name="format">The format.</param>
        /// <returns>tr</returns>
        /// <exception cref="Common.Exceptions.SOLRANEXSystemException">Transaction Data Not Set</exception>
        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq transaction, MessageFormat format)
        {
            // The message type ID is parsed as hexadecimal, so "0200" and "200" both give 0x200
            // (512) for the factory.
            IsoMessage request = MessageFactory.Instance.NewMessage(MessageFormat.FD, Convert.ToInt32(transaction.MessageTypeID, 16), false);
            // Padding to four characters lets the string comparisons below match IDs given without
            // leading zeros, for example "200" becomes "0200". The padded value is written back
            // onto the transaction.
            transaction.MessageTypeID = transaction.MessageTypeID.PadLeft(4, '0');

            // Financial, reversal and advice types share one layout. All of them require an amount
            // and a supported POS entry mode, otherwise an exception is thrown.
            if (transaction.MessageTypeID == "0200" || transaction.MessageTypeID == "0400" || transaction.MessageTypeID == "0320" || transaction.MessageTypeID == "0220")
            {
                if (string.IsNullOrEmpty(transaction.AmountTrxn))
                {
                    throw new SOLRANEXSystemException("Transaction Data Not Set");
                }

                string emvEntryMode = string.Empty;
                // Only the first two digits of the padded entry mode select the branch. For
                // example, "051" gives "05" and "21" becomes "021", giving "02". A null
                // POSEntryMode throws NullReferenceException here.
                string posEntryMode = transaction.POSEntryMode.PadLeft(3, '0').Substring(0, 2);
                switch (posEntryMode)
                {
                    // Manual
                    case "01":
                        MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field2, transaction.PAN, false);
                        MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field14, transaction.DateExpiration, false);

                        //VISA Purchase
                        if (transaction.MessageTypeID != "0320")
                        {
                            emvEntryMode = "000816";
                            // A 3-character CVV2 sets both indicators and is right-aligned in a
                            // 4-character slot, so "123" appends "10 123". Any other non-empty
                            // length is marked as present but unreadable, and an empty value as
                            // not readable. Both of those cases append "0" and four spaces
                            // instead.
                            if (transaction.cvv2.Length == 3)
                            {
                                emvEntryMode += "1";//"characteristics of CVV/iCVV data support" => present
                                emvEntryMode += "0";//"Value of CVV/iCVV data included" => present
                                emvEntryMode += transaction.cvv2.PadLeft(4, ' ');//"Card Security code (CSC) field"
                            }
                            else
                            {
                                if (transaction.cvv2.Length == 0)
                                    emvEntryMode += "0";//"characteristics of CVV/iCVV data support" => Indicates inability to read CVV/iCVV data. 
                                else
                                    emvEntryMode += "2";//"characteristics of CVV/iCVV data support" => Illegible data.Terminal is capable of reading CVV/iCVV data, but the data is present and illegible or garbled. May be considered as an attempt to defraud the system.
                                emvEntryMode += "0";//"Value of CVV/iCVV data included" => not present
                                emvEntryMode += "    ";
                            }

                            // Field 63 ends with a segment carrying the batch ID padded to six
                            // digits, for example "42" becomes "000042". Type 0320 skips field 63
                            // entirely in the manual branch.
                            emvEntryMode += "000837" + transaction.BatchID.PadLeft(6, '0') + "00043803000396C";
                            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field63, emvEntryMode, false);
                        }
                        break;
                    case "02":
                    case "80":
                        // For track entry the PAN is taken from Track 2 up to the first '='. With
                        // no '=', the whole track becomes the PAN.
                        transaction.PAN = transaction.Track2Data.Split('=')[0];
                        MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field35, transaction.Track2Data, false);
                        // emvEntryMode is still empty here, so field 63 holds only the batch
                        // segment.
                        emvEntryMode += "000837" + transaction.BatchID.PadLeft(6, '0') + "00043803000396C";
                        MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field63, emvEntryMode, false);
                        break;
                    case "05":
                        emvEntryMode += "000837" + transaction.BatchID.PadLeft(6, '0') + "00043803000396C";
                        MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field63, emvEntryMode, false);

                        if (!string.IsNullOrWhiteSpace(transaction.DateExpiration))
                        {
                            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field14, transaction.DateExpiration, false);
                        }

                        // Chip entry decodes the raw ICC data once and reuses it for the
                        // cardholder fields, the field 125 subfields, Track 2 and the PIN block.
                        EMVInfoWrapper swipeEmvData = new EMVInfoPlainWrapper();
                        swipeEmvData.LoadData(transaction.ICCardSystemRelatedData);

                        // These card details are copied back onto the transaction, so the caller
                        // sees the values read from the chip.
                        transaction.CardHolderName = swipeEmvData.CardHolderName;
                        transaction.ApplicationID = swipeEmvData.ApplicationID;
                        transaction.ApplicationName = swipeEmvData.ApplicationName;
                        transaction.ApplicationLabel = swipeEmvData.ApplicationLabel;
                        transaction.SignatureRequired = swipeEmvData.SignatureRequired;

                        // The extracted TLV tags are mapped into the subfield string that feeds
                        // field 125 and the subfield parsing below.
                        string strEmvData = EMVSubFeildsMapper.MapEMVTagsTOSubFields(swipeEmvData.ExtractedTLVList);
                        // Chip data goes into field 125 only for processing codes "000000" and
                        // "200000", and never on a reversal (0400).
                        if ((transaction.ProcessingCode == "000000" || transaction.ProcessingCode == "200000") && transaction.MessageTypeID != "0400")
                        {
                            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field125, strEmvData, false);
                        }

                        // Track 2 from the chip data replaces any Track 2 the transaction already
                        // had. When the chip has none, the transaction's own Track 2 is kept for
                        // field 35.
                        if(swipeEmvData.Track2Data !=null)
                        {
                            transaction.Track2Data = swipeEmvData.Track2Data;
                        }

                        if (transaction.Track2Data != null && transaction.Track2Data != "")
                        {
                            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field35, transaction.Track2Data, false);
                        }

                        // Encrypt PIN block Area
                        if (swipeEmvData.OnlinePinBlock != null && swipeEmvData.OnlinePinBlock != "")
                        {
                            // If a PIN key is set, the chip's online PIN block is re-encrypted and
                            // upper-cased before it goes into field 52. Without a key it is sent
                            // as read.
                            if (transaction.PINKey != null && transaction.PINKey != "")
                            {
                                string pinblock = this.EncryptPIN(transaction, swipeEmvData).ToUpper();
                                MessageFactory.Instance.SetMessageFieldValue(request, 52, pinblock, false);
                            }
                            else
                            {
                                MessageFactory.Instance.SetMessageFieldValue(request, 52, swipeEmvData.OnlinePinBlock, false);
                            }
                        }
                        else if (!string.IsNullOrWhiteSpace(transaction.PinBlock))
                        {
                            // If the chip data holds no online PIN, a PIN block supplied on the
                            // transaction is used instead.
                            MessageFactory.Instance.SetMessageFieldValue(request, 52, transaction.PinBlock, false);
                        }

                        var subField = MessageFactory.Instance.ParseSubFieldList(strEmvData);
                        var list = subField.ConvertAll(x => new EMVTagSubField(x));
                        break;
                    default:
                        // Entry modes outside "01", "02", "80" and "05" stop the build with this
                        // exception.
                        throw new SOLRANEXSystemException("Unkown POS Entry Mode " + transaction.POSEntryMode);
                }

                MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field3, transaction.ProcessingCode, false);
                MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field4, transaction.AmountTrxn, false);
                MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field11, transaction.SystemTraceNr, false);
                // Track entry ("02" or "80") always sends "011" in field 22. Every other mode
                // sends the transaction's entry mode as given, without the padding used for the
                // branch choice.
                if (posEntryMode == "02" || posEntryMode == "80")
                {
                    MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field22, "011", false);
                }
                else
                {
                    MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field22, transaction.POSEntryMode, false);
                }

                MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field24, transaction.FunctionCode, false);
                MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field25, transaction.MsgReasonCode, false);
                MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field41, transaction.CardAcceptorTerminalID, false);
                // Field 42 comes from the merchant's acquirer ID in the base class, not from the
                // transaction.
                MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field42, this.MerchantAcquirerID, false);
                MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field49, transaction.CurrencyCodeTrxn, false);

                // Only a 0200 whose processing code starts with "02" or "22" gets local time,
                // effective date and retrieval reference. Any 0200 needs a processing code of at
                // least two characters, or Substring throws.
                if (transaction.MessageTypeID == "0200")
                {
                    string processingCode = transaction.ProcessingCode.Substring(0, 2);
                    if (processingCode == "02" || processingCode == "22")
                    {
                        MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field12, transaction.DateTimeLocalTrxn.PadLeft(6, '0'), false);
                        MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field13, transaction.DateEffective.PadLeft(4, '0'), false);
                        MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field37, transaction.RetrievalRefNr.PadLeft(12, '0'), false);
                    }
                }
                else if (transaction.MessageTypeID == "0320")
                {
                    MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field12, transaction.DateTimeLocalTrxn.PadLeft(6, '0'), false);
                    MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field13, transaction.DateEffective.PadLeft(4, '0'), false);
                    MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field37, transaction.RetrievalRefNr.PadLeft(12, '0'), false);
                    //approvalcode && Action Code is from PreAuth original response in case of Completion
                    if (transaction.ApprovalCode == null) transaction.ApprovalCode = string.Empty;
                    // A missing approval code is replaced by an empty string first, so the padding
                    // yields "000000" rather than failing.
                    MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field38, transaction.ApprovalCode.PadLeft(6, '0'), false);
                    // ActionCode has no such guard, so a null value throws here.
                    MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field39, transaction.ActionCode.PadLeft(2, '0'), false);
                }
            }
            else if (transaction.MessageTypeID == "0500")
            {
                //ProcessingCode
                MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field3, transaction.ProcessingCode.PadLeft(6, '0'), false);
                MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field11, transaction.SystemTraceNr.PadLeft(6, '0'), false);
                MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field24, transaction.FunctionCode.PadLeft(3, '0'), false);
                MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field41, transaction.CardAcceptorTerminalID.PadLeft(8, '0'), false);
                MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field42, this.MerchantAcquirerID.PadLeft(15, '0'), false);
                MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field60, transaction.BatchID.PadLeft(6, '0'), false);
                // B63 is right-padded to 105 characters, the same minimum length
                // ConvertSettlementModelToISO requires of its batch totals.
                MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field63, transaction.B63.PadRight(105, '0'), false);
            }
            else if (transaction.MessageTypeID == "0800")
            {
                // A 0800 carries only processing code, function code, terminal ID and merchant ID.
                // Any other type ID outside the listed ones leaves the message with no fields set.
                MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field3, transaction.ProcessingCode.PadLeft(6, '0'), false);
                MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field24, transaction.FunctionCode.PadLeft(3, '0'), false);
                MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field41, transaction.CardAcceptorTerminalID.PadLeft(8, '0'), false);
                MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field42, this.MerchantAcquirerID.PadLeft(15, '0'), false);
            }

            // This runs after the fields are set, so the upper-casing and removal of trailing 'F'
            // padding change only the transaction's PAN, not the message. For example,
            // "4111111111111111F" becomes "4111111111111111".
            if (transaction.PAN != null)
            {
                transaction.PAN = transaction.PAN.ToUpper().TrimEnd('F');
            }

            // The message is handed back both as text and as its byte buffer, in the same wrapper
            // type the key request uses for binary sends.
            IsoMessageReq isoMessageReq = new IsoMessageReq();
            isoMessageReq.ISO = request.ToString();
            isoMessageReq.MessageBuffer = request.GetBytes();

            return isoMessageReq;
        }


        /// <summary>
        /// Encrypts the online PIN block with the working key obtained from the host.
        /// </summary>
        private string EncryptPIN(ExecuteTransactionReq transaction, EMVInfoWrapper swipeEmvData)
        {
            try
            {
                // Get Encryption Keys from HOST
                string keys = this.GetEncryptionKeysFromHost(transaction);
                // The host keys are decrypted with the transaction's PIN key, and the resulting
                // key encrypts the chip's online PIN block. Any failure, including from the host
                // request, is logged before it is rethrown.
                string decryptedKeys = SOLRANEX.DUKPKey.DUKPTDecrypter.Dcrypt3DES(keys, transaction.PINKey);
                LogManager.LogMessage("set online PIN", Common.DbPropertyLayer.LogLevel.Error);
                string encryptedPin = SOLRANEX.DUKPKey.DUKPTDecrypter.Encrypt3DES(swipeEmvData.OnlinePinBlock, decryptedKeys);
                return encryptedPin;
            }
            catch (Exception ex)
            {
                this.LogException(ex);
                throw ex;
            }
        }


        public override IsoMessage ConvertSettlementModelToISO(SettlementModel settlement, MessageFormat format)
        {
            // Batch totals must be at least 105 characters; a null or shorter value stops the
            // build before any message is created.
            if (settlement.BatchTotals == null || settlement.BatchTotals.Length < 105)
            {
                throw new SOLRANEXSystemException("Invalid Settlement Totals Length");
            }

            // As in ConvertToExternalRequest, the type ID is read as hexadecimal. Field 24 takes
            // the acquirer value padded to three digits, and the message is returned without the
            // request wrapper.
            IsoMessage request = MessageFactory.Instance.NewMessage(MessageFormat.FD, Convert.ToInt32(settlement.MessageTypeID, 16), false);
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field3, settlement.ProcessingCode.PadLeft(6, '0'), false);
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field11, settlement.STAN.PadLeft(6, '0'), false);
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field24, settlement.Acquirer.PadLeft(3, '0'), false);
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field41, settlement.TerminalID.PadLeft(8, '0'), false);
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field42, settlement.MerchantID.PadLeft(15, '0'), false);
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field60, settlement.BatchID.PadLeft(6, '0'), false);
            MessageFactory.Instance.SetMessageFieldValue(request, ISOFields.Field63, settlement.BatchTotals, false);

            return request;
        }



        /// <summary>
        /// Converts from external response.
        /// </summary>
        /// <param name="externalResponse">The external response or message response either processor response or acquirer response.</param>
        /// <param name="internalResponse">The internal response.</param>
        public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
        {
            // The response must be an IsoMessage, or the cast throws InvalidCastException. Fields
            // 3, 12 and 13 are always copied, even when absent, while most other fields are copied
            // only when present.
            IsoMessage response = (IsoMessage)externalResponse;
            internalResponse.MessageTypeID = response.TypeStr;
            internalResponse.ProcessingCode = Convert.ToString(response.GetObjectValue(ISOFields.Field3));
            if (response.GetObjectValue(ISOFields.Field38) != null)
                internalResponse.ApprovalCode = Convert.ToString(response.GetObjectValue(ISOFields.Field38));
            if (response.GetObjectValue(ISOFields.Field39) != null)
            {
                internalResponse.ActionCode = Convert.ToString(response.GetObjectValue(ISOFields.Field39));
                try
                {
                    // The action code is matched numerically against the cached response list, so
                    // "05" matches code 5. A non-numeric code or no match leaves an empty message.
                    // Errors in the lookup are logged, not thrown.
                    var prop = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => int.TryParse(internalResponse.ActionCode, out int code) && t.Code == code);
                    internalResponse.Message = (prop == null ? "" : prop.Description);
                }
                catch (Exception ex)
                {
                    LogException(ex);
                }
            }
            //Handle implicit Internal Response Message Type ID
            else if (internalResponse.MessageTypeID == "0810")
            {
                // A network response (0810) without field 39 is treated as approved.
                internalResponse.ActionCode = "00";
            }
            if (response.GetObjectValue(ISOFields.Field11) != null)
                internalResponse.SystemTraceNr = Convert.ToString(response.GetObjectValue(ISOFields.Field11));
            if (response.GetObjectValue(ISOFields.Field37) != null)
                internalResponse.RetrievalRefNr = Convert.ToString(response.GetObjectValue(ISOFields.Field37));
            internalResponse.DateTimeLocalTrxn = Convert.ToString(response.GetObjectValue(ISOFields.Field12));
            internalResponse.DateEffective = Convert.ToString(response.GetObjectValue(ISOFields.Field13));
            try
            {
                // Effective date (MMdd) followed by local time (HHmmss) gives the "MMddHHmmss"
                // pattern, for example "0315" plus "143000". Missing or malformed fields make
                // parsing fail, and the error is logged with DateTime left unchanged.
                internalResponse.DateTime = DateTime.ParseExact(internalResponse.DateEffective + internalResponse.DateTimeLocalTrxn, "MMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }

            if (response.GetObjectValue(ISOFields.Field60) != null)
            {
                // Field 60 of the response is stored in B62.
                internalResponse.B62 = Convert.ToString(response.GetObjectValue(ISOFields.Field60));
            }

            if (response.GetObjectValue(ISOFields.Field125) != null)
            {
                // Field 125 is split into subfields, wrapped as EMV tag entries and joined back
                // into a string for the internal ICC data.
                var subFields = MessageFactory.Instance.ParseSubFieldList(Convert.ToString(response.GetObjectValue(ISOFields.Field125)));
                var list = subFields.ConvertAll(x => new EMVTagSubField(x));
                internalResponse.ICCardSystemRelatedData = EMVSubFeildsMapper.EMVListToString(list);
            }
        }


        /// <summary>
        /// Sends the batch data.
        /// </summary>
        /// <param name="batchModel">The batch model.</param>
        /// <returns></returns>
        /// <exception cref="System.NotSupportedException"></exception>
        public override BatchResponseModel SendBatchData(BatchUploadModel batchModel)
        {
            // Batch uploads for FD go through SendBatch; this entry point is refused.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Checks the terminal merchant.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq request)
        {
            // Every terminal and merchant pair is accepted for FD.
            return true;
        }

        /// <summary>
        /// Generates the SMS template.
        /// </summary>
        /// <param name="inRequest">The in request.</param>
        /// <param name="inResponse">The in response.</param>
        /// <param name="exRequest">The ex request.</param>
        /// <param name="exResponse">The ex response.</param>
        /// <param name="bankId">The bank id.</param>
        /// <returns></returns>
        public override SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
        {
            // No SMS is produced for FD transactions.
            return new SMSModel() { IsSendSMS = false };
        }

        public override void ConvertFromExternalResponse(ExecuteUPGTransactionRes externalResponse, Common.Message.IntegrationMessages.UPG.UPGRes internalResponse)
        {
            // UPG responses cannot be converted by this adapter.
            throw new NotSupportedException();
        }
    }
}
