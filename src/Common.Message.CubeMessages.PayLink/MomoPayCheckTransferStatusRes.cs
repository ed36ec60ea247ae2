/*
 * Empty subclass of PayLinkResponseBase, so only the inherited fields reach the caller.
 */
#region Dependencies
using Framework.Definitions.Cube;
using Common.Constants;
#endregion Dependencies

namespace Common.Message.CubeMessages.PayLink
{
    public class MomoPayCheckTransferStatusRes: PayLinkResponseBase
    {
    }
}
