/*
 * Runs the StartMerchantTransfer PWMS call for an OTP transfer. The generic class maps the
 * validated request into a StartMerchantTransferReq, signs it, sends it through PWMSCommunicator,
 * and copies the result into the response. It relies on requestTerminal having been set by the
 * base class's terminal validation.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Common.Message.CubeMessages.PWMS;
using Common.Constants;
using Newtonsoft.Json;
using Framework.Manager;
using SOLRANEX.Utilities;
using Common.Message.IntegrationMessages.PWMS;
using SOLRANEX.Security;
using SOLRANEX.HostsCommunicatorEngine;
using Common.Exceptions;
using Common.DbPropertyLayer;

namespace SOLRANEX.CubeManagement.PWMS
{
    public class StartOTPTransfer : StartOTPTransfer<StartOTPTransferReq, StartOTPTransferRes>
    {
    }
    public class StartOTPTransfer<T, R> : PWMSOperationBase<T, R>
    where T : StartOTPTransferReq, new()
    where R : StartOTPTransferRes, new()        
    {
        protected override void CallPWMSHost(T requestParameter, R responseParameter)
        {
            // requestTerminal is non-null here because Execute calls this only after validation
            // found the terminal. Format "0" gives the terminal id with no decimals. Amounts
            // arrive in minor units and are divided by 100, so 1050 becomes 10.50.
            StartMerchantTransferReq pwmsReq = new StartMerchantTransferReq()
            {
                ChannelId = CubePwmsChannelId,
                OrderId = requestParameter.OrderId,
                TID = requestTerminal.TerminalId.ToString("0"),
                From = requestParameter.MobileNumber,
                ConsumerMobileNumber = requestParameter.ConsumerMobileNumber,
                StoreLabel = requestParameter.StoreLabel,
                LoyaltyNumber = requestParameter.LoyaltyNumber,
                CustomerLabel = requestParameter.CustomerLabel,
                PurposeOfTransaction = requestParameter.PurposeOfTransaction,
                PIN = requestParameter.PIN,
                MID = requestParameter.CardAcceptorIDcode,
                Amount = ((decimal)requestParameter.Amount / 100.0m),
                ConvertedAmount = ((decimal)requestParameter.ConvertedAmount / 100.0m),
                ExchangeFeesAmount = ((decimal)requestParameter.ExchangeFeesAmount / 100.0m),
                FeesAmount = ((decimal)requestParameter.FeesAmount / 100.0m),
                IsPos = true,
                IsQR = false
            };
            Dictionary<string, String> requestParams = new Dictionary<string, String>();

            requestParams.Add(SecureHashKeys.ChannelId.ToString(), pwmsReq.ChannelId.ToString());
            // "N2" uses the current culture with group separators, so 1234.5 becomes "1,234.50"
            // under en-US; the value signed must be formatted the same way the host formats it.
            requestParams.Add(SecureHashKeys.Amount.ToString(), pwmsReq.Amount.ToString("N2"));
            requestParams.Add(SecureHashKeys.MerchantId.ToString(), pwmsReq.MID);
            // Uses SecureHashGenerator.ComposeData and the PWMS secret key, not the base class's
            // private ComposeData or terminal key.
            string dataBeforeHash = SecureHashGenerator.ComposeData(requestParams);
            pwmsReq.SecureHash = SecureHash.GenerateSecureHash(dataBeforeHash, CubePwmsSecretKey);

            ExternalRequest = JsonConvert.SerializeObject(pwmsReq);
            StartMerchantTransferRes outResponse = PWMSCommunicator.Instance.SendRequest<StartMerchantTransferRes>(
                pwmsReq, PWMSCommunicatorActions.StartMerchantTransfer, RequestLanguage);
            // A null reply becomes ServerConnectionError, which Execute reports as a server
            // connection problem.
            if (outResponse == null)
            {
                throw new SOLRANEXSystemException(MwServerConstants.ServerConnectionError);
            }
            ExternalResponse = JsonConvert.SerializeObject(outResponse);

            responseParameter.Success = outResponse.Success.ToString();
            responseParameter.Message = outResponse.Message;
            responseParameter.TxnId = outResponse.TxnId.ToString();
        }
    }
}
