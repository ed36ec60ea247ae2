/*
 * Declares no members; it relies only on TransformResponseBase.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.MoMoPayManagement
{
    [DataContract]
    public class CheckRefundUsingR2pRes : TransformResponseBase
    {
    }
}
