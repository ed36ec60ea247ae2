/*
 * Sends a deposit from a sender mobile number to a receiver mobile number to the PWMS host and
 * returns the host's transaction id. The generic class checks both numbers and maps the request
 * into a DepositExReq. It signs the request with CubePwmsSecretKey and sends it through the
 * PWMSCommunicator singleton.
 */
using Common.Constants;
using Common.Exceptions;
using Common.Message.IntegrationMessages.PWMS;
using Common.Message.TahweelMessages;
using Framework.Core;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.Security;
using SOLRANEX.Utilities;
using System.Collections.Generic;

namespace SOLRANEX.TahweelManagement
{
    public class DepositService : DepositService<DepositReq, DepositRes>
    {
    }

    public class DepositService<T, R> : TransformOperationBase<T, R>
        where T : DepositReq, new()
        where R : DepositRes, new()
    {
        protected override void ValidateRequest(T requestParameter)
        {
            // Whitespace-only numbers are rejected as well as null or empty ones, and this is
            // raised as a system exception rather than a business one.
            if (string.IsNullOrWhiteSpace(requestParameter.SenderMobileNumber) || string.IsNullOrWhiteSpace(requestParameter.ReceiverMobileNumber))
            {
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            //Deposit Request
            DepositExReq depositReq = new DepositExReq
            {
                From = requestParameter.SenderMobileNumber,
                To = requestParameter.ReceiverMobileNumber,
                Amount = requestParameter.Amount,
                ChannelId = CubePwmsChannelId
            };

            // The hash input is composed from a single entry, the channel id keyed by its
            // SecureHashKeys name, and the resulting hash is set on the request before it is sent.
            Dictionary<string, string> secureHashKeyValuePairs = new Dictionary<string, string>()
            {
                { SecureHashKeys.ChannelId.ToString(),depositReq.ChannelId.ToString() }

            };

            string secureHashStr = SecureHashGenerator.ComposeData(secureHashKeyValuePairs);
            depositReq.SecureHash = SecureHash.GenerateSecureHash(secureHashStr, this.CubePwmsSecretKey);
            //Deposit Response
            DepositExRes depositRes = PWMSCommunicator.Instance.SendRequest<DepositExRes>(depositReq, PWMSCommunicatorActions.DepositEx);
            // A null reply is reported as a server connection error, while a reply with Success
            // false has its own message passed on.
            if (depositRes == null)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.ServerConnectionError);
            }
            if (!depositRes.Success)
            {
                throw new SOLRANEXBusinessException(depositRes.Message);
            }
            // TxnId is set only once both checks have passed.
            responseParameter.TxnId = depositRes.TxnId;
        }
    }
}
