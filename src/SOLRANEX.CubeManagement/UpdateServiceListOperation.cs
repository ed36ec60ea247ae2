using Common.Message.BEEMessages;

namespace SOLRANEX.CubeManagement
{
    /// <summary>
    /// This Class is Used in Getting the Active Services in the Cube 
    /// </summary>
    public class UpdateServiceList : UpdateServiceList<BEEServicesListReq, BEEServicesListRes>
    {
    }
}
