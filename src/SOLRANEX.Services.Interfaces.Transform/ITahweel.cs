/*
 * Declares a WCF contract with deposit, force-advice and mobile-unregister operations, each
 * exchanging its own TahweelMessages request and response.
 */
using System.ServiceModel;
using Common.Message.TahweelMessages;

namespace SOLRANEX.Services.Interfaces.Transform
{
    [ServiceContract]
    public interface ITahweel
    {
        [OperationContract]
        DepositRes Deposit(DepositReq request);

        [OperationContract]
        ForceAdviceRes ForceAdvice(ForceAdviceReq request);

        [OperationContract]
        UnregisterMobileRes UnregisterMobile(UnregisterMobileReq request);
    }
}
