/*
 * Sends a force advice for an earlier transaction to the PWMS host. Most request fields are copied
 * across unchanged, but the numeric transaction type id is turned into a PWMSTranastionTypes name.
 * The message is signed with a secure hash over the original transaction id and sent through
 * PWMSCommunicator. A successful reply fills in nothing on the response, and a null or failed
 * reply throws a business exception.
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
    public class ForceAdviceService : ForceAdviceService<ForceAdviceReq, ForceAdviceRes>
    {
    }

    public class ForceAdviceService<T, R> : TransformOperationBase<T, R>
        where T : ForceAdviceReq, new()
        where R : ForceAdviceRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            //Force Advice Request
            PWMSForceAdviceReq fa = new PWMSForceAdviceReq
            {
                OriginalTransactionId = requestParameter.OriginalTransactionId,
                AdviceId = requestParameter.AdviceId,
                Amount = requestParameter.Amount,
                ConvenienceFee = requestParameter.ConvenienceFee,
                Tips = requestParameter.Tips,
                TransactionType = ((PWMSTranastionTypes)requestParameter.TransactionTypeID.Value).ToString(),
                ReceiverMerchantId = requestParameter.ReceiverMerchantId,
                SenderMerchantId = requestParameter.SenderMerchantId,
                ReceiverName = requestParameter.ReceiverName,
                QRcode = requestParameter.QRcode
            };

            Dictionary<string, string> secureHashKeyValuePairs = new Dictionary<string, string>()
            {
                { SecureHashKeys.OriginalTransactionId.ToString(),fa.OriginalTransactionId }
            };

            string secureHashStr = SecureHashGenerator.ComposeData(secureHashKeyValuePairs);
            fa.SecureHash = SecureHash.GenerateSecureHash(secureHashStr, this.CubePwmsSecretKey);

            PWMSForceAdviceRes faRes = PWMSCommunicator.Instance.SendRequest<PWMSForceAdviceRes>(fa, PWMSCommunicatorActions.ForceAdvice);
            // A null reply is reported as a connection error, whereas a reply marked unsuccessful
            // raises the host's own message.
            if (faRes == null)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.ServerConnectionError);
            }
            if (!faRes.Success)
            {
                throw new SOLRANEXBusinessException(faRes.Message);
            }
        }
    }
}
