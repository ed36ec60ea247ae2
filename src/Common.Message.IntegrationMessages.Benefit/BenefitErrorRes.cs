/*
 * A data-contract response with no members of its own beyond TransformResponseBase.
 */
using System.Runtime.Serialization;
using Framework.Definitions.Transform;

namespace Common.Message.IntegrationMessages.Benefit
{
    [DataContract]
    public class BenefitErrorRes : TransformResponseBase
    {
    }
}
