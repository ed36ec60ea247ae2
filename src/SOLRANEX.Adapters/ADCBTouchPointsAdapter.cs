/*
 * Adapts internal transaction messages to and from the ADCB touch-points HTTP host, which
 * HTTPMessagesAdapter.CreateAdapter returns for the ADCB format. ConvertToExternalRequest reads
 * base-class state that must be set beforehand (TransactionTypeId, TransactionTerminal, StoreId,
 * AdditionalData). It encrypts the card number and expiry through an external Java library via
 * EncryptText, then builds one of four request objects. ConvertFromExternalResponse parses the
 * host's JSON for redemption or reversal replies into the internal response and falls back to a
 * generic error message. The UPG and DC conversions throw NotSupportedException, the terminal
 * check always passes, and no SMS is ever requested.
 */
using Common.Constants;
using Common.Constants.Resources;
using Common.DbPropertyLayer;
using Common.Message;
using Common.Message.CubeMessages;
using Common.Message.IntegrationMessages;
using Common.Message.IntegrationMessages.ADCBTouchPoints;
using Framework.Manager;
using Newtonsoft.Json;
using SOLRANEX.Security;
using System;
using System.IO;
using System.Linq;
using System.Web.Hosting;

namespace SOLRANEX.Adapters
{
    public class ADCBTouchPointsAdapter : HTTPMessagesAdapter
    {
        /// <summary>
        /// Shared by all instances, and Random is not thread-safe, so every draw goes through the
        /// lock in NextReqIdNumber.
        /// </summary>
        private static readonly Random _reqIdRandom = new Random();

        /// <summary>
        /// Returns 0 to 9998, because Next's upper bound is exclusive. ConvertToExternalRequest
        /// pads the result to four digits as the tail of each request id, e.g. 7 becomes "0007".
        /// </summary>
        private static int NextReqIdNumber()
        {
            lock (_reqIdRandom)
            {
                return _reqIdRandom.Next(0, 9999);
            }
        }

        /// <summary>
        /// No terminal-to-merchant check is done for this host, so every request passes.
        /// </summary>
        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq request)
        {
            return true;
        }

        public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
        {
            // The double cast means the response must be a SharedRes<object> at run time; any
            // other type throws InvalidCastException.
            var adcbExternalResponse = (SharedRes<object>)(object)externalResponse;
            // A blank ResponseStr skips all parsing and leaves the message to the fallback at the
            // end of the method.
            if (!string.IsNullOrWhiteSpace(adcbExternalResponse.ResponseStr))
            {
                // Only Redemption and Reversal replies are parsed; any other TrasnactionType value
                // leaves the internal response as it was.
                if (adcbExternalResponse.TrasnactionType == ADCBTouchPointConstants.TrasnactionType.Redemption)
                {
                    var adcbRedemptionResponse = JsonConvert.DeserializeObject<RedemptionRes>(adcbExternalResponse.ResponseStr);
                    if (adcbRedemptionResponse != null && adcbRedemptionResponse.response != null)
                    {
                        // TransactionNo takes the host's requestId whether or not the redemption
                        // was approved.
                        internalResponse.TransactionNo = adcbRedemptionResponse.response.requestId;
                        // A non-blank approvalCode is the only success signal, and both
                        // TxnResponseCode and ActionCode then get MiGSConstants.SuccessActionCode.
                        if (!string.IsNullOrWhiteSpace(adcbRedemptionResponse.response.approvalCode))
                        {
                            internalResponse.TxnResponseCode = MiGSConstants.SuccessActionCode;
                            internalResponse.ActionCode = MiGSConstants.SuccessActionCode;
                            internalResponse.ApprovalCode = adcbRedemptionResponse.response.approvalCode;
                            // Message and RedeemedTouchPoints are set only when the cached
                            // response list holds an APPROVAL entry. Without that entry, the
                            // message falls through to the generic error at the end.
                            var result = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => t.Code == (int)ResponseCode.APPROVAL);
                            if (result != null)
                            {
                                internalResponse.Message = result.Description;
                                internalResponse.RedeemedTouchPoints = adcbRedemptionResponse.response.redeemedTouchPoints;
                            }                            
                        }
                        else if (!string.IsNullOrWhiteSpace(adcbRedemptionResponse.response.errorDesc))
                        {
                            // Declines carry only errorDesc; TxnResponseCode and ActionCode stay
                            // as they were.
                            internalResponse.Message = adcbRedemptionResponse.response.errorDesc;
                        }
                    }
                }
                else if (adcbExternalResponse.TrasnactionType == ADCBTouchPointConstants.TrasnactionType.Reversal)
                {
                    // Reversal replies follow the same approval-code rule as redemptions but carry
                    // no touch-point count.
                    var adcbReversalResponse = JsonConvert.DeserializeObject<PaymentReversalRes>(adcbExternalResponse.ResponseStr);
                    if (adcbReversalResponse != null && adcbReversalResponse.response != null)
                    {
                        internalResponse.TransactionNo = adcbReversalResponse.response.requestId;
                        if (!string.IsNullOrWhiteSpace(adcbReversalResponse.response.approvalCode))
                        {
                            internalResponse.TxnResponseCode = MiGSConstants.SuccessActionCode;
                            internalResponse.ActionCode = MiGSConstants.SuccessActionCode;
                            internalResponse.ApprovalCode = adcbReversalResponse.response.approvalCode;
                            var result = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => t.Code == (int)ResponseCode.APPROVAL);
                            if (result != null)
                            {
                                internalResponse.Message = result.Description;
                            }
                        }
                        else if (!string.IsNullOrWhiteSpace(adcbReversalResponse.response.errorDesc))
                        {
                            internalResponse.Message = adcbReversalResponse.response.errorDesc;
                        }
                    }
                }
            }

            // Covers every path that set no message: blank ResponseStr, another transaction type,
            // JSON that deserialized to null, or a reply with neither approvalCode nor errorDesc.
            if (string.IsNullOrWhiteSpace(internalResponse.Message))
            {
                internalResponse.Message = MwServerConstants.ResponseCodeError;
            }
        }

        public override void ConvertFromExternalResponse(ExecuteUPGTransactionRes externalResponse, Common.Message.IntegrationMessages.UPG.UPGRes internalResponse)
        {
            throw new NotSupportedException();
        }

        public override ExternalRequestBase ConvertToDCRequest(ExecuteTransactionReq internalRequest, ExternalRequestBase request)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Runs EncryptionAESGCMNoPadding.jar from the application's ExternalLib folder, using the
        /// JDK folder from configuration. Card number, expiry and key are passed as three
        /// arguments. The output must split on CRLF into exactly two parts, read as encrypted card
        /// number then encrypted expiry, e.g. "A\r\nB" gives ("A", "B"). A missing JDK setting,
        /// blank output or any other part count returns (null, null), and the caller puts those
        /// nulls into the request unchanged.
        /// </summary>
        private (string encCardNumber, string encCardExpiryDate) EncryptText(string plainText, string exipryDate, string key)
        {
            string librayLocation = Path.Combine(HostingEnvironment.ApplicationPhysicalPath, "ExternalLib", "EncryptionAESGCMNoPadding.jar");
            string jdkFolderPath = Framework.Manager.SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.JavaJDKFolderPath);
            if (!string.IsNullOrWhiteSpace(jdkFolderPath))
            {
                string cardInfo = EncryptionHelperExternalLib.EncryptionByExternalLib(librayLocation, jdkFolderPath, new string[] { plainText, exipryDate, key });
                if (!string.IsNullOrWhiteSpace(cardInfo))
                {
                    string[] strSeparator = new string[] { "\r\n" };
                    var cardInfoParts = cardInfo.Split(strSeparator, StringSplitOptions.None);
                    if (cardInfoParts.Length == 2)
                    {
                        return (cardInfoParts[0], cardInfoParts[1]);
                    }
                }
            }

            return (null, null);
        }

        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq internalRequest, MessageFormat format)
        {
            // When AdditionalData is set it must be a SharedReq, or the cast throws. When it is
            // null, an empty SharedReq leaves every merchant and sub-merchant field at its
            // default.
            var otherData = AdditionalData != null ?  (SharedReq)AdditionalData : new SharedReq();
            // The request id is the terminal's NodeId, then local time as twelve digits (two-digit
            // year through seconds), then the four-digit random suffix. Two requests from one node
            // in the same second collide only if they draw the same suffix.
            string reqId = TransactionTerminal.NodeId + DateTime.Now.ToString("yyMMddHHmmss") + NextReqIdNumber().ToString("D4");
            // Right after this, the card number and expiry are encrypted with StoreId as the key.
            // This happens for every transaction type, so a failed encryption leaves null card
            // fields in whichever request is built below.
            string cardHolderName = internalRequest.CardHolderName;
            (string encCardNumber, string encCardExpiryDate) = EncryptText(internalRequest.PAN, internalRequest.DateExpiration, StoreId);

            //calculate transaction amount including tip
            long totalAmount = 0;
            // Unlike GetTotalAmountPiasters, FeeAmount is not added, and non-numeric text in
            // either amount makes long.Parse throw FormatException. For example, AmountTrxn "1000"
            // and TipAmount "250" give 1250, which ConvertFromPiaster receives with 2 as its
            // second argument.
            if (!string.IsNullOrWhiteSpace(internalRequest.AmountTrxn))
            {
                totalAmount = totalAmount + long.Parse(internalRequest.AmountTrxn);
            }
            if (!string.IsNullOrWhiteSpace(internalRequest.TipAmount))
            {
                totalAmount = totalAmount + long.Parse(internalRequest.TipAmount);
            }
            string transactionAmountString = Utilities.AmountConverter.ConvertFromPiaster(totalAmount, 2).ToString();

            //request data shared between balance and redemption
            if (TransactionTypeId == (int)TransactionType.Balance)
            {
                // Balance enquiries carry no amount.
                var adcbBalanceReq = new BalanceReq()
                {
                    cardNumber = encCardNumber,
                    customerName = cardHolderName,
                    expiryDate = encCardExpiryDate,
                    requestId = reqId,
                    merchantId = otherData.merchantId,
                    merchantName = otherData.merchantName,
                    subMerchantId = otherData.subMerchantId,
                    subMerchantName = otherData.subMerchantName
                };

                return adcbBalanceReq;
            }
            else if (TransactionTypeId == (int)TransactionType.PaymentInitialization)
            {
                // Payment initiation sends the combined amount but no OTP fields.
                var adcbPaymentInitiationReq = new PaymentInitiationReq()
                {
                    cardNumber = encCardNumber,
                    expiryDate = encCardExpiryDate,
                    customerName = cardHolderName,
                    transactionAmount = transactionAmountString,
                    requestId = reqId,
                    merchantId = otherData.merchantId,
                    merchantName = otherData.merchantName,
                    subMerchantId = otherData.subMerchantId,
                    subMerchantName = otherData.subMerchantName
                };

                return adcbPaymentInitiationReq;
            }
            else if (TransactionTypeId == (int)TransactionType.Redemption)
            {
                //otp flags
                bool isPaymentOtp = !string.IsNullOrWhiteSpace(internalRequest.OtpPoint);
                // With an OTP, flag "F" is sent along with the OTP, its reference number, and the
                // caller's OTPRequestId as requestId, so the generated reqId is not used. Without
                // an OTP, both OTP fields are "0", the flag is "P", and the generated reqId is
                // sent.
                var adcbPaymentReversalReq = new RedemptionReq()
                {
                    cardNumber = encCardNumber,
                    expiryDate = encCardExpiryDate,
                    otp = isPaymentOtp ? internalRequest.OtpPoint : "0",
                    otpReferenceNbr = isPaymentOtp ? internalRequest.OtpPointReferenceNumber : "0",
                    tpRedemptionFlag = isPaymentOtp ? "F" : "P",
                    transactionAmount = transactionAmountString,
                    customerName = cardHolderName,
                    requestId = isPaymentOtp ? internalRequest.OTPRequestId : reqId,
                    merchantId = otherData.merchantId,
                    merchantName = otherData.merchantName,
                    subMerchantId = otherData.subMerchantId,
                    subMerchantName = otherData.subMerchantName
                };

                return adcbPaymentReversalReq;
            }
            else if (TransactionTypeId == (int)TransactionType.PaymentReversal)
            {
                // Reversals send tranType "R", the internal request's TransactionNo as the
                // original transaction number, and the same combined amount.
                var adcbPaymentReversalReq = new PaymentReversalReq()
                {
                    cardNumber = encCardNumber,
                    customerName = cardHolderName,
                    expiryDate = encCardExpiryDate,
                    requestId = reqId,
                    merchantId = otherData.merchantId,
                    merchantName = otherData.merchantName,
                    subMerchantId = otherData.subMerchantId,
                    subMerchantName = otherData.subMerchantName,
                    transactionAmount = transactionAmountString,
                    tranType = "R",
                    originalTransactionNumber = internalRequest.TransactionNo
                };

                return adcbPaymentReversalReq;
            }

            // Any TransactionTypeId not matched above yields null rather than an exception.
            return null;
        }

        public override ExternalUPGRequestBase ConvertToExternalRequest(Common.Message.IntegrationMessages.UPG.UPGReq internalRequest, MessageFormat format)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns a model with IsSendSMS false, so this host never triggers an SMS.
        /// </summary>
        public override SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
        {
            SMSModel model = new SMSModel();
            model.IsSendSMS = false;
            return model;
        }

    }
}
