using Common.Exceptions;

namespace SOLRANEX.CubeManagement
{
    public class Check3DS : Check3DS<Common.Message.CubeMessages.Check3DSReq, Common.Message.CubeMessages.Check3DSRes>
    {
    }
}
