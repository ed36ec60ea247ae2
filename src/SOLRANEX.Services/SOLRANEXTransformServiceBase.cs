/*
 * Base for transform services such as AppVersionService, NPSService and SurveyService. Its helper
 * builds the named operation and returns that operation's result.
 */
using System.ServiceModel;
using System.ServiceModel.Activation;
using Framework.Definitions.Transform;
using Framework.Interfaces;
using SOLRANEX.Services.Transform;

namespace SOLRANEX.Services
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, AddressFilterMode = AddressFilterMode.Any)]
    public abstract class SOLRANEXTransformServiceBase
    {
        /// <summary>
        /// The class is abstract, so only its subclasses are hosted. T and R must derive from the
        /// transform request and response bases, and O needs a parameterless constructor for new
        /// O().
        /// </summary>
        protected R ExecuteOperation<O, T, R>(T request)
            where O : IOperationsBase<T, R>, new()
            where T : TransformRequestBase, new()
            where R : TransformResponseBase, new()
        {
            O op = new O();
            return op.ExecuteOperation(request);
        }
    }
}
