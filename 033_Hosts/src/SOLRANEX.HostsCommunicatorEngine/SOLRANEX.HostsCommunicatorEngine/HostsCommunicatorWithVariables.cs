using Common.DbPropertyLayer;

namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>
    /// A host as one call uses it: the host's settings with the call's communication log and merchant.
    /// </summary>
    public class HostsCommunicatorWithVariables : HostsCommunicator
    {
        public HostsCommunicatorWithVariables()
        {
        }

        public HostsCommunicatorWithVariables(Host host)
            : base(host)
        {
        }

        public long CommunicationLogId { get; set; }
        public decimal MerchantId { get; set; }
    }
}
