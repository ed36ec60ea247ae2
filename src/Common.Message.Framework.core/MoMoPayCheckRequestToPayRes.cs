/*
 * Has no members and no [DataContract]; whatever it carries comes from ResponseBase.
 */
using Framework.Definitions;

namespace Common.Message.Framework.core
{
    public class MoMoPayCheckRequestToPayRes : ResponseBase
    {
    }
}
