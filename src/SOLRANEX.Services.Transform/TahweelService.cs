/*
 * Exposes three calls: deposit, force advice and unregistering a mobile. Each sends its request
 * through ExecuteOperation to an operation class whose name ends in Service and returns its
 * response.
 */
using Common.Message.TahweelMessages;
using SOLRANEX.Services.Interfaces.Transform;
using SOLRANEX.TahweelManagement;

namespace SOLRANEX.Services.Transform
{
    public class TahweelService : SOLRANEXTransformServiceBase, ITahweel
    {
        public DepositRes Deposit(DepositReq request)
        {
            return ExecuteOperation<DepositService, DepositReq, DepositRes>(request);
        }

        public ForceAdviceRes ForceAdvice(ForceAdviceReq request)
        {
            return ExecuteOperation<ForceAdviceService, ForceAdviceReq, ForceAdviceRes>(request);
        }

        public UnregisterMobileRes UnregisterMobile(UnregisterMobileReq request)
        {
            return ExecuteOperation<UnregisterMobileService, UnregisterMobileReq, UnregisterMobileRes>(request);
        }
    }
}
