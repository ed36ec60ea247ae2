/*
 * Assigns HostID from ThreeDSHostId() and only then runs the inherited ExecuteInternal, so the
 * base processing already sees that host identifier.
 */
using Common.Exceptions;

namespace SOLRANEX.CubeManagement
{
    public class Check3DS : Check3DS<Common.Message.CubeMessages.Check3DSReq, Common.Message.CubeMessages.Check3DSRes>
    {
        // The host of the merchant's 3-D Secure gateway account
        protected override void ExecuteInternal(Common.Message.CubeMessages.Check3DSReq requestParameter, Common.Message.CubeMessages.Check3DSRes responseParameter)
        {
            HostID = ThreeDSHostId();
            base.ExecuteInternal(requestParameter, responseParameter);
        }
    }
}
