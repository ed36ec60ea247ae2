/*
 * Has no members and no [DataContract]; it relies only on ResponseBase.
 */
using Framework.Definitions;

namespace Common.Message.MoMoPayManagement
{
    public class MomoPayCheckRefundStatusRes : ResponseBase
    {
    }
}
