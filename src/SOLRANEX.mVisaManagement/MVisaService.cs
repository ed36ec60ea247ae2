/*
 * Declares the mVisa refund service as a closed form of the generic P2MRefundService, fixing its
 * request and response message types; all behaviour comes from the base class.
 */
using Framework.Core;
using Common.Message.MessengerInterfaceMessages;
using Common.Operation.IntegrationOperations;
using Common.Exceptions;
using Common.Resources;
using SOLRANEX.DBHelper;
using Common.Operation.TRXOperations;
using Common.Constants;
using Common.Message.TRXMessages;
using Common.Message.mVisaMessages;
using Common.Message.MessengerInterfaceMessages.mVisaMessages;
using Common.Message.CubeMessages;
using Common.DbPropertyLayer.MessengerInterface;
using Common.Enumerations.General;
using Common.Message.mVisaMessages.TransactionMessages;
using SOLRANEX.HostsCommunicatorEngine;
using Framework.Manager;
using Common.Entity.MessengerInterface;
using SOLRANEX.Utilities;
using Common.Message.IntegrationMessages;
using Common.Message;
using Common.ZetaPosIntegrationOperations.SOLVETROMessages;
using Common.Enumerations.ePayment;

namespace SOLRANEX.mVisaManagement
{
    /// <summary>
    /// Binds P2MRefundmVisaReq as the request type and the SOLVETROMessages P2MRefundmVisaRes as
    /// the response type.
    /// </summary>
    public class P2MRefundService : P2MRefundService<Common.Message.mVisaMessages.P2MRefundmVisaReq, Common.Message.SOLVETROMessages.P2MRefundmVisaRes>
    {
    }
}
