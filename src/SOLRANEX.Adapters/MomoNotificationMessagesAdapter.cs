/*
 * Builds MoMo notification requests from the object held in AdditionalData, with TransactionTypeId
 * on the base adapter choosing the format. A value of 0 copies body, from and to into a new
 * NotificationReq. A value of 1 hands back the V2 request object itself, and any other value gives
 * null.
 */
using Common.Constants;
using Common.Message.CubeMessages;
using Common.Message.IntegrationMessages;
using Common.Message.IntegrationMessages.MOMOPay;
using Common.Message.IntegrationMessages.UPG;

namespace SOLRANEX.Adapters
{
    public class MOMOPayNotificationMessagesAdapter : HTTPMessagesAdapter
    {
        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq request)
        {
            throw new System.NotImplementedException();
        }
        public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
        {
            throw new System.NotImplementedException();
        }

        public override void ConvertFromExternalResponse(ExecuteUPGTransactionRes externalResponse, UPGRes internalResponse)
        {
            throw new System.NotImplementedException();
        }

        public override ExternalRequestBase ConvertToDCRequest(ExecuteTransactionReq internalRequest, ExternalRequestBase request)
        {
            throw new System.NotImplementedException();
        }

        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq internalRequest, MessageFormat format)
        {
            // The internal request and format are not read, so the output depends only on
            // TransactionTypeId and AdditionalData.
            if (TransactionTypeId == 0)
            {
                // AdditionalData must be a MOMOPayNotificationExternalReq, or the cast throws.
                // When it is absent, an empty instance gives a NotificationReq whose three fields
                // hold default values.
                var ext = AdditionalData != null ? (MOMOPayNotificationExternalReq)AdditionalData : new MOMOPayNotificationExternalReq();
                return new Common.Message.IntegrationMessages.MOMOPayNotification.NotificationReq
                {
                    body = ext.body,
                    @from = ext.@from,
                    to = ext.to
                };
            }
            else if (TransactionTypeId == 1)
            {
                // For type 1, the cast V2 object, or a new empty one, is returned as the external
                // request itself, with no mapping step.
                var ext = AdditionalData != null ? (MOMOPayNotificationV2ExternalReq)AdditionalData : new MOMOPayNotificationV2ExternalReq();
                return ext;
            }
            else
                return null;
        }

        public override ExternalUPGRequestBase ConvertToExternalRequest(UPGReq internalRequest, MessageFormat format)
        {
            throw new System.NotImplementedException();
        }

        public override SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
        {
            throw new System.NotImplementedException();
        }
    }
}
