/*
 * Response with no members beyond those inherited from PayLinkResponseBase.
 */
namespace Common.Message.CubeMessages.PayLink
{
    public class UpdateTokenRes : PayLinkResponseBase
    {
    }
}
