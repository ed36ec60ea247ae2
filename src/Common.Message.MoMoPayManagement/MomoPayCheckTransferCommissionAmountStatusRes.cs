/*
 * Declares no members; it relies only on TransformResponseBase.
 */
using Framework.Definitions.Transform;

namespace Common.Message.MoMoPayManagement
{
    public class MomoPayCheckTransferCommissionAmountStatusRes : TransformResponseBase { }
}
