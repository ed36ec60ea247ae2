/*
 * Asks the PWMS wallet system whether a mobile number already has an account, and fails when it
 * does. The number and channel id are signed with a secret key and sent as an account inquiry, and
 * the reply decides between returning normally and throwing a business exception.
 */
using Common.Constants;
using Common.Message.IntegrationMessages.PWMS;
using Common.Message.MerchantMessages;
using Framework.Core;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.Security;
using SOLRANEX.Utilities;
using System.Collections.Generic;
using Common.Exceptions;

namespace SOLRANEX.MerchantManagement
{
    public class CheckWalletNumber : CheckWalletNumber<CheckWalletNumberReq, CheckWalletNumberRes>
    {
    }

    public class CheckWalletNumber<T, R> : TransformOperationBase<T, R> where T : CheckWalletNumberReq, new() where R : CheckWalletNumberRes, new()
    {
        protected override void ValidateRequest(T requestParameter)
        {
            if (string.IsNullOrWhiteSpace(requestParameter.MobileNumber))
            {
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            AccountInqReq request = new AccountInqReq { ChannelId = CubePwmsChannelId, MobileNumber = requestParameter.MobileNumber };
            // The hash covers the mobile number and the channel id under their SecureHashKeys
            // names, composed into one string before signing.
            var hashInput = new Dictionary<string, string>
            {
                { SecureHashKeys.MOBILENUMBER.ToString(), request.MobileNumber },
                { SecureHashKeys.CHANNELID.ToString(), request.ChannelId.ToString() }
            };
            var secureHashInput = SecureHashGenerator.ComposeData(hashInput);
            request.SecureHash = SecureHash.GenerateSecureHash(secureHashInput, CubePwmsSecretKey);
            var response = PWMSCommunicator.Instance.SendRequest<AccountInqRes>(request, PWMSCommunicatorActions.AccountInq, CUBELang.EN);

            // A null or unsuccessful reply throws CheckWalletNumberError. A successful reply with
            // an Id above 0 throws MobileNumberNotAvailable, and an Id of 0 or less returns with
            // the response untouched.
            if (response == null || !response.Success)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.CheckWalletNumberError);
            }
            if (response.Id > 0)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.MobileNumberNotAvailable);
            }
        }
    }
}
