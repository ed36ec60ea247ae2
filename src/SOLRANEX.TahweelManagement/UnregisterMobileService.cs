/*
 * Unregisters a mobile number from a Tahweel scheme at the PWMS host. The scheme record is fetched
 * from the database by id and supplies the scheme and Tahweel bank ids, while the request's bank
 * id is sent as the Cube bank id. The request is signed with a secure hash over the mobile number
 * and channel id and then sent through PWMSCommunicator. A null or failed reply becomes a business
 * exception, and on success the response is left untouched.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.IntegrationMessages.PWMS;
using Common.Message.TahweelMessages;
using Framework.Core;
using SOLRANEX.DBHelper;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.Security;
using SOLRANEX.Utilities;
using System.Collections.Generic;

namespace SOLRANEX.TahweelManagement
{
    public class UnregisterMobileService : UnregisterMobileService<UnregisterMobileReq, UnregisterMobileRes>
    {
    }

    public class UnregisterMobileService<T, R> : TransformOperationBase<T, R>
        where T : UnregisterMobileReq, new()
        where R : UnregisterMobileRes, new()
    {
        protected override void ValidateRequest(T requestParameter)
        {
            // Bank and scheme ids must be positive, so 0 or negative values fail with a system
            // exception, just as a blank mobile number does.
            if (string.IsNullOrWhiteSpace(requestParameter.MobileNumber) || requestParameter.BankId <= 0 || requestParameter.TahweelSchemeId <= 0)
            {
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            // The scheme ids sent to the host come from this stored record, not from the request.
            TahweelScheme tahweelScheme = TahweelSchemeDBHelper.GetTahweelScheme(requestParameter.TahweelSchemeId);
            UnRegisterMobileReq unregisterMobileReq = new UnRegisterMobileReq
            {
                TahweelSchemeID = tahweelScheme.TahweelSchemeId,
                TahweelBankId = tahweelScheme.TahweelBankId,
                CubeBankId = requestParameter.BankId.GetValueOrDefault(),
                MobileNumber = requestParameter.MobileNumber,
                ChannelId = CubePwmsChannelId,
            };

            // Two entries feed the hash, first the mobile number and then the channel id, each
            // keyed by its SecureHashKeys name.
            Dictionary<string, string> secureHashKeyValuePairs = new Dictionary<string, string>()
            {
                { SecureHashKeys.MobileNumber.ToString(),unregisterMobileReq.MobileNumber },
                { SecureHashKeys.ChannelId.ToString(),unregisterMobileReq.ChannelId.ToString() }
            };

            string secureHashStr = SecureHashGenerator.ComposeData(secureHashKeyValuePairs);
            unregisterMobileReq.SecureHash = SecureHash.GenerateSecureHash(secureHashStr, this.CubePwmsSecretKey);

            UnRegisterMobileRes unregisterMobileRes = PWMSCommunicator.Instance.SendRequest<UnRegisterMobileRes>(unregisterMobileReq, PWMSCommunicatorActions.UnregisterMobile);
            // A null reply is treated as a connection failure, which is kept separate from a reply
            // the host marks unsuccessful.
            if (unregisterMobileRes == null)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.ServerConnectionError);
            }
            if (!unregisterMobileRes.Success)
            {
                throw new SOLRANEXBusinessException(unregisterMobileRes.Message);
            }
        }
    }
}
