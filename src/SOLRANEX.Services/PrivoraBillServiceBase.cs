/*
 * Gives internal PrivoraBill services one helper that runs each request through a new operation
 * object and returns its response.
 */
using System.ServiceModel;
using System.ServiceModel.Activation;
using Framework.Definitions.PrivoraBill;
using Framework.Interfaces;

namespace SOLRANEX.Services
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, AddressFilterMode = AddressFilterMode.Any)]
    public abstract class PrivoraBillServiceBase
    {
        /// <summary>
        /// The constraints tie T and R to the PrivoraBill request and response bases, so Ext
        /// message types cannot be sent through this helper.
        /// </summary>
        protected R ExecuteOperation<O, T, R>(T request)
            where O : IOperationsBase<T, R>, new()
            where T : PrivoraBillRequestBase, new()
            where R : PrivoraBillResponseBase, new()
        {
            O op = new O();
            return op.ExecuteOperation(request);
        }
    }
}
