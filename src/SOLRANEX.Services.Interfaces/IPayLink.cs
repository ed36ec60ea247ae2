using System.ServiceModel;
using Common.Message.CubeMessages;

namespace SOLRANEX.Services.Interfaces
{
    /// <summary>The payment-link service: 3-D Secure check and process of a card payment.</summary>
    [ServiceContract]
    public interface IPayLink
    {
        [OperationContract]
        Check3DSRes Check3DS(Check3DSReq request);

        [OperationContract]
        Process3DSRes Process3DS(Process3DSReq request);
    }
}
