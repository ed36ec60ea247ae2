/*
 * Exposes one refund method that forwards its request to the inherited ExecuteOperation, run by
 * the P2MRefundService operation class found through the imported namespaces.
 */
using Common.Message.mVisaMessages;
using Common.Message.SOLVETROMessages;
using SOLRANEX.mVisaManagement;
using SOLRANEX.Services.Interfaces.Transform;

namespace SOLRANEX.Services.Transform
{
    public class MVisaService : SOLRANEXTransformServiceBase, IMVisa
    {
        public P2MRefundmVisaRes P2MRefund(P2MRefundmVisaReq request)
        {
            return ExecuteOperation<P2MRefundService, P2MRefundmVisaReq, P2MRefundmVisaRes>(request);
        }
    }
}
