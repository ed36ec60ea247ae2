/*
 * Response contract that adds no members and exposes only what TransformResponseBase declares.
 */
using System.Runtime.Serialization;
using Framework.Definitions.Transform;

namespace Common.Message.CubeMessages
{
    [DataContract]
    public class ReloadCachinResponse : TransformResponseBase
    {

    }
}
