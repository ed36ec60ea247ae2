using Common.Message.BEEMessages;

namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>The BEE biller host: the list of its services, as last loaded.</summary>
    public class BEEHostsCommunicator : HostsCommunicatorWithVariables
    {
        public static BEEServicesListRes.Data ServiceList { get; set; }
    }
}
