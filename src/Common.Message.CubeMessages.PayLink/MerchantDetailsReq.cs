/*
 * Adds nothing to PayLinkRequestBase, so the inherited fields alone form this request.
 */
using Framework.Definitions.Cube;
using System.Runtime.Serialization;
using Common.Constants;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class MerchantDetailsReq : PayLinkRequestBase
    {
    }
}
