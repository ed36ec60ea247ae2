/*
 * Base for cube services. Unlike the PrivoraBill and transform bases it is not abstract; its
 * helper creates one operation per request and returns that operation's response.
 */
using System.ServiceModel;
using System.ServiceModel.Activation;
using Framework.Definitions.Cube;
using Framework.Interfaces;

namespace SOLRANEX.Services
{
    /// <summary>
    /// Allowed lets the service run with or without ASP.NET compatibility mode.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, AddressFilterMode = AddressFilterMode.Any)]
    public class SOLRANEXCubeServiceBase
    {
        protected R ExecuteOperation<O, T, R>(T request)
            where O : IOperationsBase<T, R>, new()
            where T : CubeRequestBase, new()
            where R : CubeResponseBase, new()
        {
            O op = new O();
            return op.ExecuteOperation(request);
        }
    }
}
