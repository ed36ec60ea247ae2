/*
 * Declares a WCF contract with one operation, P2MRefund, which exchanges P2MRefundmVisaReq for
 * P2MRefundmVisaRes.
 */
using System.ServiceModel;
using Common.Message.mVisaMessages;
using Common.Message.SOLVETROMessages;

namespace SOLRANEX.Services.Interfaces.Transform
{
    [ServiceContract]
    public interface IMVisa
    {
        [OperationContract]
        P2MRefundmVisaRes P2MRefund(P2MRefundmVisaReq request);
    }
}
