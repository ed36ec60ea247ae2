/*
 * Adapts internal payment requests and responses to and from the messages exchanged with UPG over
 * HTTP, and adds two hex-to-byte helpers. The card overload of ConvertToExternalRequest looks up
 * the merchant by the request's acceptor code and loads its UPG account data. It then copies the
 * card and transaction fields, swaps in the UPG merchant and terminal IDs, and signs the terminal,
 * merchant and local time with the decrypted account secret. The UPGReq overload copies fields and
 * signs the same three values with a secret carried in the request itself. The response converters
 * copy fields back onto internal response objects the caller supplies; the terminal check always
 * passes and no SMS template is produced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SOLRANEX.TransactionProcess.InternalPipelines.Contracts.Adapters;
using Common.Exceptions;
using Common.Constants;
using Common.Message.IntegrationMessages.UPG;
using Common.Message.CubeMessages;
using SOLRANEX.ISOEngine;
using SOLRANEX.ISOEngine.Core;
using SOLRANEX.DBHelper;
using SOLRANEX.ISOEngine.Constants;
using SOLRANEX.Utilities;
using ISOParser = SOLRANEX.ISOEngine.Parser;
using Common.DbPropertyLayer;
using Common.Constants.Resources;
using Common.Message.IntegrationMessages;
using SOLRANEX.Security;
using Framework.Manager;
using SOLRANEX.DUKPKey;

namespace SOLRANEX.Adapters
{
    public class UPGMessagesAdapter : HTTPMessagesAdapter
    {
        /// <summary>
        /// Builds the outbound card request. The local merchant is found from the internal acceptor
        /// code, but the message sent out carries the UPG account's own merchant and terminal IDs
        /// instead.
        /// </summary>
        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq internalRequest, MessageFormat format)
        {
            ExecuteUPGCardTransactionReq upgExternalReq = new ExecuteUPGCardTransactionReq();
            // Collects the three values that are signed at the end; it is filled only after every
            // field of upgExternalReq is set.
            Dictionary<string, string> securedHashingData = new Dictionary<string, string>();

            // The internal CardAcceptorIDcode is treated as the numeric local merchant ID, so a
            // value that Convert.ToDecimal cannot convert throws here, before any lookup.
            Merchant merchant = MerchantDBHelper.GetMerchantByMerchantId(Convert.ToDecimal(internalRequest.CardAcceptorIDcode), false);
            UPGAccountData upgAccountData = null;
            if (merchant != null)
            {
                // Account data is loaded only when the merchant is flagged IsUPG and has a
                // UPGAccountId; in every other case upgAccountData stays null.
                if (merchant.IsUPG && merchant.UPGAccountId.HasValue)
                {
                    upgAccountData = UPGAccountDataDBHelper.GetUPGAccountData(merchant.UPGAccountId);
                    if (upgAccountData == null)
                    {
                        throw new SOLRANEXBusinessException("Invalid UPG Account Data ");
                    }
                }
            }
            else
            {
                // A merchant ID that matches no row stops the conversion here with a business
                // exception, so no request is built.
                throw new SOLRANEXBusinessException("Invalid Merchant Data ");
            }
            upgExternalReq.PAN = internalRequest.PAN;
            upgExternalReq.cvv2 = internalRequest.cvv2;
            upgExternalReq.AmountTrxn = internalRequest.AmountTrxn;
            upgExternalReq.DateTimeLocalTrxn = internalRequest.DateTimeLocalTrxn;
            upgExternalReq.DateExpiration = internalRequest.DateExpiration;
            upgExternalReq.ReturnURL = internalRequest.ReturnUrl;
            // Terminal and merchant IDs come from the UPG account row, not from the internal
            // request. These values feed both the signed hash and the 3-D Secure callback URL.
            upgExternalReq.TerminalId = upgAccountData.WebTerminalId;
            upgExternalReq.MerchantId = upgAccountData.UPGMerchantId.ToString();
            // SecureHash briefly holds the decrypted account secret, or an empty string when no
            // secret is stored. It is read again at the signing step and then overwritten, so the
            // secret itself is not what leaves in this field.
            upgExternalReq.SecureHash = !string.IsNullOrWhiteSpace(upgAccountData.SecretKey) ? RC4DataEncryption.DecryptData(upgAccountData.SecretKey) : string.Empty;

            upgExternalReq.CurrencyCodeTrxn = internalRequest.CurrencyCodeTrxn;
            // The callback URL is the configured LightboxURL followed by the ThreeDSChecker path
            // and a MID/TID query. For example, UPG merchant 1001 with terminal T1 gives a URL
            // ending in "/ThreeDSChecker/Process3DS?&MID=1001&TID=T1".
            upgExternalReq.ResponseURL = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.LightboxURL) + "/ThreeDSChecker/Process3DS?&MID=" + upgAccountData.UPGMerchantId.ToString() + "&TID=" + upgAccountData.WebTerminalId;

            // Both acceptor fields are set to the UPG merchant ID, so the internal acceptor code
            // used for the lookup above does not go out in the message.
            upgExternalReq.CardAcceptorTerminalID = upgAccountData.UPGMerchantId.ToString();
            upgExternalReq.CardAcceptorIDcode = upgAccountData.UPGMerchantId.ToString();

            upgExternalReq.SystemTraceNr = internalRequest.SystemTraceNr;
            upgExternalReq.FingerPrintReference = internalRequest.FingerPrintReference;
            upgExternalReq.CardHolderName = internalRequest.CardHolderName;
            upgExternalReq.email = internalRequest.email;
            upgExternalReq.IsWebRequest = true;
            upgExternalReq.MerchantReference = internalRequest.MerchantReference;//Logging the Merchant order No in UPG

            // The signed input is the terminal ID, the merchant ID and the local transaction time,
            // taken from the already-filled outbound request so that the hash matches what is
            // sent. Dictionary.Add throws if two of these constant keys were equal.
            securedHashingData.Add(Common.Constants.MwServerConstants.TerminalId, upgExternalReq.TerminalId);
            securedHashingData.Add(Common.Constants.MwServerConstants.MerchantId, upgExternalReq.MerchantId);
            securedHashingData.Add(Common.Constants.MwServerConstants.DateTimeLocalTrxn, upgExternalReq.DateTimeLocalTrxn);
            string secureString = SecureHash.ComposeData(securedHashingData);
            // Must run after the secret is placed in SecureHash. That secret is passed as the
            // second argument, and the generated result replaces it in the same field.
            upgExternalReq.SecureHash = SecureHash.GenerateSecureHash(secureString, upgExternalReq.SecureHash);
            return upgExternalReq;
        }

        public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
        {
            // The "as" cast turns a response of any other type into null, so the first field read
            // in ConvertFromExternalUPGResponse then throws NullReferenceException.
            ConvertFromExternalUPGResponse(externalResponse as ExecuteUPGCardTransactionRes, internalResponse);
        }

        /// <summary>
        /// Copies the UPG card response, including its 3-D Secure, Cardinal and CyberSource
        /// challenge data, onto the caller's internal response. Nothing is returned; only the
        /// passed object changes.
        /// </summary>
        public void ConvertFromExternalUPGResponse(ExecuteUPGCardTransactionRes externalResponse, ExecuteTransactionRes internalResponse)
        {
            internalResponse.ActionCode = externalResponse.ActionCode;
            internalResponse.Success = externalResponse.Success;
            internalResponse.Message = externalResponse.Message;
            internalResponse.SystemReference = externalResponse.SystemReference;
            internalResponse.TransactionNo = externalResponse.TransactionNo;
            internalResponse.MWActionCode = externalResponse.MWActionCode;
            internalResponse.MWMessage = externalResponse.MWMessage;
            internalResponse.NetworkReference = externalResponse.NetworkReference;
            internalResponse.ReceiptNumber = externalResponse.ReceiptNumber;
            internalResponse.RefNumber = externalResponse.RefNumber;
            internalResponse.RoutingResult = externalResponse.RoutingResult;
            // The external ThreeDSTxnId fills two internal fields, ThreeDSecureId here and
            // ThreeDSTxnId further down, so both carry the same value.
            internalResponse.ThreeDSecureId = externalResponse.ThreeDSTxnId;
            internalResponse.ChallengeRequired = externalResponse.ChallengeRequired;
            internalResponse.ThreeDSUrl = externalResponse.ThreeDSUrl;
            internalResponse.CardinalChallengeComplete = externalResponse.CardinalChallengeComplete;
            internalResponse.CardinalChallengeRequiredWithoutCardinalSDK = externalResponse.CardinalChallengeRequiredWithoutCardinalSDK;
            internalResponse.CardinalCruiseJWT = externalResponse.CardinalCruiseJWT;
            internalResponse.CardinalNotChallengeRequired = externalResponse.CardinalNotChallengeRequired;
            internalResponse.CyberSourceFingerPrintOrgId = externalResponse.CyberSourceFingerPrintOrgId;
            internalResponse.CyberSourceFingerPrintReference = externalResponse.CyberSourceFingerPrintReference;
            internalResponse.CyberSourceMerchantId = externalResponse.CyberSourceMerchantId;
            internalResponse.CyberSourceOrgUnitId = externalResponse.CyberSourceOrgUnitId;
            internalResponse.DisplayData = externalResponse.DisplayData;
            internalResponse.FingerPrintServerUrl = externalResponse.FingerPrintServerUrl;
            internalResponse.GatewayType = externalResponse.GatewayType;
            internalResponse.OrderNumber = externalResponse.OrderNumber;
            internalResponse.PaReq = externalResponse.PaReq;
            internalResponse.PreChallengeRequired = externalResponse.PreChallengeRequired;
            internalResponse.ResponseURL = externalResponse.ResponseURL;
            internalResponse.ReturnURL = externalResponse.ReturnURL;
            internalResponse.ThreeDSTxnId = externalResponse.ThreeDSTxnId;
            internalResponse._3dHostCardinalJSUrl = externalResponse._3dHostCardinalJSUrl;
            internalResponse.authenticationTransactionId = externalResponse.authenticationTransactionId;
        }

        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq request)
        {
            // Returns true unconditionally, so for this adapter no terminal-to-merchant pairing is
            // ever checked.
            return true;
        }

        public override SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
        {
            // Produces no SMS template; callers of this adapter get null.
            return null;
        }

        /// <summary>
        /// Builds the outbound request for non-card UPG operations such as QR, refund, token and
        /// 3-D Secure follow-up calls. Unlike the card overload, it does no database lookup:
        /// merchant and terminal IDs are taken straight from the request.
        /// </summary>
        public override ExternalUPGRequestBase ConvertToExternalRequest(UPGReq internalRequest, MessageFormat format)
        {

            // Any failure while copying or hashing is logged and rethrown with "throw;", which
            // keeps the original stack trace for the caller.
            try
            {
                ExecuteUPGTransactionReq upgExternalReq = new ExecuteUPGTransactionReq();

                upgExternalReq.Amount = internalRequest.Amount;
                upgExternalReq.AmountTrxn = internalRequest.AmountTrxn;
                upgExternalReq.BillNumber = internalRequest.BillNumber;
                upgExternalReq.ConsumerMobileNumber = internalRequest.ConsumerMobileNumber;
                upgExternalReq.ConvenienceFeeFixed = internalRequest.ConvenienceFeeFixed;
                upgExternalReq.ConvenienceFeePercentage = internalRequest.ConvenienceFeePercentage;
                upgExternalReq.Currency = internalRequest.Currency;
                upgExternalReq.CustomerLabel = internalRequest.CustomerLabel;
                upgExternalReq.DateTimeLocalTrxn = internalRequest.DateTimeLocalTrxn;
                upgExternalReq.LoyaltyNumber = internalRequest.LoyaltyNumber;
                upgExternalReq.MerchantId = internalRequest.MerchantId;
                // The acceptor code mirrors MerchantId here, just as CardAcceptorTerminalID
                // mirrors TerminalId below, so both naming schemes carry the same IDs.
                upgExternalReq.CardAcceptorIDcode = internalRequest.MerchantId;
                upgExternalReq.MerchantReference = internalRequest.MerchantReference;
                upgExternalReq.mVisaQR = internalRequest.mVisaQR;
                upgExternalReq.PurposeOfTransaction = internalRequest.PurposeOfTransaction;
                upgExternalReq.TahweelQR = internalRequest.TahweelQR;
                upgExternalReq.CardAcceptorTerminalID = internalRequest.TerminalId;
                upgExternalReq.TerminalId = internalRequest.TerminalId;
                upgExternalReq.Tip = internalRequest.Tip;
                upgExternalReq.Validity = internalRequest.Validity;
                upgExternalReq.TxnId = internalRequest.TxnId;
                upgExternalReq.SystemReference = internalRequest.SystemReference;
                upgExternalReq.RefNumber = internalRequest.RefNumber;
                upgExternalReq.RefundReason = internalRequest.RefundReason;
                upgExternalReq.PAN = internalRequest.PAN;
                upgExternalReq.DateExpiration = internalRequest.DateExpiration;
                upgExternalReq.CVV2 = internalRequest.CVV2;
                upgExternalReq.NetworkReference = internalRequest.NetworkReference;
                upgExternalReq.CardHolderName = internalRequest.CardHolderName;

                upgExternalReq.ClientId = internalRequest.ClientId;
                upgExternalReq.IsMobileSDK = internalRequest.IsMobileSDK;
                upgExternalReq.Latitude = internalRequest.Latitude;
                upgExternalReq.Longitude = internalRequest.Longitude;
                upgExternalReq.SessionId = internalRequest.SessionId;
                upgExternalReq.AuditLogSessionId = internalRequest.AuditLogSessionId;
                upgExternalReq.RequestIp = internalRequest.RequestIp;
                upgExternalReq.PipelineParentId = internalRequest.PipelineParentId;
                upgExternalReq.CurrentUserId = internalRequest.CurrentUserId;
                upgExternalReq.CurrentUserBankId = internalRequest.CurrentUserBankId;
                upgExternalReq.IsForExport = internalRequest.IsForExport;
                upgExternalReq.IsForPDFExport = internalRequest.IsForPDFExport;
                upgExternalReq.TransactionId = internalRequest.TransactionId;
                upgExternalReq.UserName = internalRequest.UserName;
                upgExternalReq.UserPassword = internalRequest.UserPassword;
                upgExternalReq.ExpiryDate = internalRequest.ExpiryDate;
                upgExternalReq.HasToken = internalRequest.HasToken;
                upgExternalReq.ThreeDSTxnGuid = internalRequest.ThreeDSTxnGuid;
                upgExternalReq.ThreeDSResponseData = internalRequest.ThreeDSResponseData;
                upgExternalReq.ThreeDSTxnId = internalRequest.ThreeDSTxnId;
                upgExternalReq.MaxNumberOfPayment = internalRequest.MaxNumberOfPayment;
                upgExternalReq.MobileNumber = internalRequest.MobileNumber;
                upgExternalReq.ISOQR = internalRequest.ISOQR;

                upgExternalReq.IsWebRequest = true;

                // Signs the same three values as the card overload: terminal ID, merchant ID and
                // local transaction time, read from the outbound request.
                Dictionary<string, string> securedHashingData = new Dictionary<string, string>();
                securedHashingData.Add(Common.Constants.MwServerConstants.TerminalId, upgExternalReq.TerminalId);
                securedHashingData.Add(Common.Constants.MwServerConstants.MerchantId, upgExternalReq.MerchantId);
                securedHashingData.Add(Common.Constants.MwServerConstants.DateTimeLocalTrxn, upgExternalReq.DateTimeLocalTrxn);
                string secureString = SecureHash.ComposeData(securedHashingData);
                // The second argument is the SecureHash that arrived on the internal request, used
                // as given without decryption. The outbound SecureHash then holds only the
                // generated result.
                upgExternalReq.SecureHash = SecureHash.GenerateSecureHash(secureString, internalRequest.SecureHash);

                return upgExternalReq;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Copies the UPG operation result onto the caller's UPGRes. Several fields, such as
        /// Message, TxnDate and SystemReference, are assigned twice from the same source, so the
        /// final values match the external response.
        /// </summary>
        public override void ConvertFromExternalResponse(ExecuteUPGTransactionRes externalResponse, UPGRes internalResponse)
        {
            internalResponse.IsmVisaQR = externalResponse.IsmVisaQR;
            internalResponse.ISOQR = externalResponse.ISOQR;
            internalResponse.IsTahweelQR = externalResponse.IsTahweelQR;
            internalResponse.MerchantReference = externalResponse.MerchantReference;
            internalResponse.Message = externalResponse.Message;
            internalResponse.MName = externalResponse.MName;
            internalResponse.ReceiverCountryId = externalResponse.ReceiverCountryId;
            internalResponse.ResCode = externalResponse.ResCode;
            internalResponse.RoutingResult = externalResponse.RoutingResult;
            internalResponse.Success = externalResponse.Success;
            internalResponse.SystemReference = externalResponse.SystemReference;
            internalResponse.TxnDate = externalResponse.TxnDate;
            internalResponse.TxnId = externalResponse.TxnId;
            internalResponse.Validity = externalResponse.Validity;
            internalResponse.ActionCode = externalResponse.ActionCode;
            internalResponse.AuthCode = externalResponse.AuthCode;
            internalResponse.ExternalTxnId = externalResponse.ExternalTxnId;
            internalResponse.IsEnableRefund = externalResponse.IsEnableRefund;
            internalResponse.MerchantReference = externalResponse.MerchantReference;
            internalResponse.Message = externalResponse.Message;
            internalResponse.NetworkReference = externalResponse.NetworkReference;
            internalResponse.ReceiptNumber = externalResponse.ReceiptNumber;
            internalResponse.ReceiverAccountNumber = externalResponse.ReceiverAccountNumber;
            internalResponse.ReceiverName = externalResponse.ReceiverName;
            internalResponse.ReceiverScheme = externalResponse.ReceiverScheme;
            internalResponse.RefNumber = externalResponse.RefNumber;
            internalResponse.SystemReference = externalResponse.SystemReference;
            internalResponse.SystemTxnId = externalResponse.SystemTxnId;
            internalResponse.TxnDate = externalResponse.TxnDate;
            internalResponse.ThreeDSTrxn = externalResponse.ThreeDSTrxn;
        }


        /// <summary>
        /// Reads two characters at a time as one base-16 byte, so "0A1F" gives {0x0A, 0x1F}. An odd
        /// length makes Substring throw on the last lone character, and a non-hex character makes
        /// Convert.ToByte throw FormatException.
        /// </summary>
        public static byte[] HexStringToByteArray(String hex)
        {
            int numChars = hex.Length;
            byte[] bytes = new byte[numChars / 2];
            for (int i = 0; i < numChars; i += 2)
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            return bytes;
        }

        /// <summary>
        /// Converts a hex-string to byte array.
        /// </summary>
        /// <remarks>
        /// Dashes are removed first; a trailing odd character is ignored.
        /// A string of 16 chars will be converted to a byte array of 8, etc.
        /// </remarks>
        /// <param name="inputHex">The hex input.</param>
        /// <returns>The byte array.</returns>
        public static byte[] ConvertFromStringToHex(string inputHex)
        {
            //removing - from input
            inputHex = inputHex.Replace("-", "");

            // The output size is half the cleaned length, rounded down. The loop below is bounded
            // by this size, so it never reads a lone final character.
            byte[] resultantArray = new byte[inputHex.Length / 2];
            for (int i = 0; i < resultantArray.Length; i++)
            {
                // Byte i comes from characters 2i and 2i+1 of the dash-free string. For example,
                // "0A-1F" becomes "0A1F", so i = 1 reads "1F" and gives 31.
                resultantArray[i] = Convert.ToByte(inputHex.Substring(i * 2, 2), 16);
            }
            return resultantArray;
        }
    }
}
