/*
 * Confirms an OTP-verified merchant transfer with the PWMS host. It maps the request into a
 * ConfirmMerchantTransferReq, signs selected fields with a secure hash, sends it through
 * PWMSCommunicator and maps the reply back. The serialized request and response are stored on the
 * base class as ExternalRequest and ExternalResponse.
 */
using Common.Constants;
using Common.Exceptions;
using Common.Message.CubeMessages.PWMS;
using Common.Message.IntegrationMessages.PWMS;
using SOLRANEX.HostsCommunicatorEngine;
using Newtonsoft.Json;
using SOLRANEX.Security;
using SOLRANEX.Utilities;
using System.Collections.Generic;

namespace SOLRANEX.CubeManagement.PWMS
{
    public class ConfirmOTPTransfer : ConfirmOTPTransfer<ConfirmOTPTransferReq, ConfirmOTPTransferRes> { }

    public class ConfirmOTPTransfer<T, R> : PWMSOperationBase<T, R>
        where T : ConfirmOTPTransferReq, new()
        where R : ConfirmOTPTransferRes, new()
    {
        protected override void CallPWMSHost(T requestParameter, R responseParameter)
        {
            // Incoming amounts are in hundredths and are divided by 100m, so 12345 becomes 123.45.
            // The MID comes from CardAcceptorIDcode, while the TID comes from the resolved
            // terminal.
            ConfirmMerchantTransferReq hostRequestParameter = new ConfirmMerchantTransferReq
            {
                From = requestParameter.MobileNumber,
                MID = requestParameter.CardAcceptorIDcode,
                TID = this.requestTerminal.TerminalId,                
                OrderId = requestParameter.OrderId,                
                Amount = requestParameter.Amount / 100m,
                IsQR = false,
                TxnId = requestParameter.TxnId,
                VerificationCode = requestParameter.VerificationCode,
                ConvertedAmount = requestParameter.ConvertedAmount / 100m,
                ExchangeFeesAmount = requestParameter.ExchangeFeesAmount / 100m,
                FeesAmount = requestParameter.FeesAmount / 100m,
            };
            // ChannelId must be set before the hash is built, because it is one of the hashed
            // fields.
            hostRequestParameter.ChannelId = base.CubePwmsChannelId;

            Dictionary<string, string> dataDictionary = new Dictionary<string, string>();
            // The amount is hashed as its N2 text under the current culture, so 1234.5 becomes
            // "1,234.50" with an en-US culture, and the hash depends on that exact text.
            dataDictionary.Add(SecureHashKeys.Amount.ToString(), hostRequestParameter.Amount.ToString("N2"));
            dataDictionary.Add(SecureHashKeys.MID.ToString(), hostRequestParameter.MID);
            dataDictionary.Add(SecureHashKeys.TxnId.ToString(), hostRequestParameter.TxnId.ToString());
            dataDictionary.Add(SecureHashKeys.ChannelId.ToString(), hostRequestParameter.ChannelId.ToString());

            string dataString = SecureHashGenerator.ComposeData(dataDictionary);
            hostRequestParameter.SecureHash = SecureHash.GenerateSecureHash(dataString, base.CubePwmsSecretKey);

            // The request is serialized only after SecureHash is assigned, so the stored request
            // includes the hash.
            base.ExternalRequest = JsonConvert.SerializeObject(hostRequestParameter);
            ConfirmMerchantTransferRes hostResponseParameter = PWMSCommunicator.Instance.SendRequest<ConfirmMerchantTransferRes>(hostRequestParameter, PWMSCommunicatorActions.ConfirmMerchantTransfer, base.RequestLanguage);
            // A null reply is treated as a connection failure and raises an exception instead of
            // returning an empty response.
            if (hostResponseParameter == null)
            {
                throw new SOLRANEXSystemException(MwServerConstants.ServerConnectionError);
            }
            else
            {
                base.ExternalResponse = JsonConvert.SerializeObject(hostResponseParameter);
                responseParameter.Success = hostResponseParameter.Success.ToString();
                responseParameter.Message = hostResponseParameter.Message;
                responseParameter.TxnId = hostResponseParameter.TxnId.ToString();
                responseParameter.TxnDate = hostResponseParameter.TxnDate;
                
            }
        }

    }

}
