/*
 * Adds nothing to ExternalRequestBase, so it carries only the base's members.
 */
namespace Common.Message.IntegrationMessages.EPG
{
    public class EPGReq : ExternalRequestBase
    {
    }
}
