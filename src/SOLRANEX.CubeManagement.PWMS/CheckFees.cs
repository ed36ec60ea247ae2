/*
 * Asks the PWMS host for the fees of a cash-out amount and copies its reply into the response.
 * CallPWMSHost builds a fees inquiry from the request and from terminal, channel, secret-key and
 * language values inherited from the base class. It signs the amount, MID and channel id with a
 * secure hash, sends the inquiry, and records both the request and the reply as JSON in
 * ExternalRequest and ExternalResponse. Monetary amounts arrive and leave as whole minor units,
 * while the host is given and returns decimal major units.
 */
using Common.DbPropertyLayer;
using Common.Message.CubeMessages.PWMS;
using Common.Message.IntegrationMessages.PWMS;
using SOLRANEX.Security;
using SOLRANEX.Utilities;
using System.Collections.Generic;
using Common.Constants;
using System;
using SOLRANEX.HostsCommunicatorEngine;
using Common.Exceptions;

namespace SOLRANEX.CubeManagement.PWMS
{

    public class CheckFees : CheckFees<CheckFeesReq, CheckFeesRes>
    {
        public CheckFees() : base()
        {

        }
    }

    public class CheckFees<T, R> : PWMSOperationBase<T, R>
        where T : CheckFeesReq, new()
        where R : CheckFeesRes, new()
    {
        /// <summary>
        /// Only the Amount, MID and ChannelId are put into the secure hash; TID, mobile number, PIN
        /// and TxnType travel unhashed.
        /// </summary>
        protected override void CallPWMSHost(T requestParameter, R responseParameter)
        {
            // prepare the fees inquiry request
            TerminalFeesInqReq terminalFeesInqReq = new TerminalFeesInqReq
            {
                Amount = requestParameter.Amount / 100.0M,
                MID = requestParameter.CardAcceptorIDcode,
                TID = requestTerminal.TerminalId,
                MobileNumber = requestParameter.MobileNumber,
                PIN = requestParameter.PIN,
                TxnType = (int)TransactionType.CashOut

            }; terminalFeesInqReq.ChannelId = CubePwmsChannelId;

            // prepare the SecureHash
            Dictionary<String, String> requestParameters = new Dictionary<String, String>();
            // The N2 format adds the current culture's group separator, so 1234.5 is hashed as
            // "1,234.50" under an en-US culture.
            requestParameters.Add(SecureHashKeys.Amount.ToString(), terminalFeesInqReq.Amount.ToString("N2"));
            requestParameters.Add(SecureHashKeys.MID.ToString(), terminalFeesInqReq.MID);
            requestParameters.Add(SecureHashKeys.ChannelId.ToString(), terminalFeesInqReq.ChannelId.ToString());

            string strToBeHashed = SecureHashGenerator.ComposeData(requestParameters);
            terminalFeesInqReq.SecureHash = SecureHash.GenerateSecureHash(strToBeHashed, CubePwmsSecretKey);

            ExternalRequest = Newtonsoft.Json.JsonConvert.SerializeObject(terminalFeesInqReq);

            TerminalFeesInqRes pwmsResponse = PWMSCommunicator.Instance.SendRequest<TerminalFeesInqRes>(terminalFeesInqReq, PWMSCommunicatorActions.CashOutFees,RequestLanguage);

            // A null reply is reported as a connection error before ExternalResponse is set, so no
            // response JSON is recorded in that case.
            if (object.ReferenceEquals(pwmsResponse, null))
            {
                throw new SOLRANEXSystemException(MwServerConstants.ServerConnectionError);
            }
            ExternalResponse = Newtonsoft.Json.JsonConvert.SerializeObject(pwmsResponse);

            responseParameter.Success = pwmsResponse.Success.ToString();
            responseParameter.Message = pwmsResponse.Message;

            responseParameter.HasExchangeRate = pwmsResponse.HasExchangeRate.ToString();
            // Converts back to minor units and the int cast drops any fraction, so 12.345 becomes
            // 1234.5 and then "1234". TotalAmount and TotalFeesAmount below are copied without
            // this conversion.
            responseParameter.Amount = ((int)(pwmsResponse.Amount * 100)).ToString();
            responseParameter.ConvertedAmount = ((int)(pwmsResponse.ConvertedAmount * 100)).ToString();
            responseParameter.ExchangeFeesAmount = ((int)(pwmsResponse.ExchangeFeesAmount * 100)).ToString();
            responseParameter.ExRateEquation = pwmsResponse.ExRateEquation;
            responseParameter.FeesAmount = ((int)(pwmsResponse.FeesAmount * 100)).ToString();
            responseParameter.FormatedAmount = pwmsResponse.FormatedAmount;
            responseParameter.FormatedConvertedAmount = pwmsResponse.FormatedConvertedAmount;
            responseParameter.TotalAmount = pwmsResponse.TotalAmount;
            responseParameter.TotalFeesAmount = pwmsResponse.TotalFeesAmount;

        }


    }
}
