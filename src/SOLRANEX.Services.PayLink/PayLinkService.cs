/*
 * Exposes the payment-link contract by handing each 3-D Secure request to the inherited
 * ExecuteOperation, with the CubeManagement operation class as the first type argument.
 */
using Common.Message.CubeMessages;
using SOLRANEX.Services.Interfaces;

namespace SOLRANEX.Services.PayLink
{
    public class PayLinkService : SOLRANEXServiceBase, IPayLink
    {
        public Check3DSRes Check3DS(Check3DSReq request)
        {
            // The global:: prefix starts name lookup at the root namespace, so SOLRANEX resolves
            // to the top-level namespace.
            return ExecuteOperation<global::SOLRANEX.CubeManagement.Check3DS, Check3DSReq, Check3DSRes>(request);
        }

        public Process3DSRes Process3DS(Process3DSReq request)
        {
            return ExecuteOperation<global::SOLRANEX.CubeManagement.Process3DS, Process3DSReq, Process3DSRes>(request);
        }
    }
}
