using System.Collections.Generic;
using System.Linq;
using SOLRANEX.DBHelper;
using SOLRANEX.HostsCommunicatorEngine;

namespace Framework.Core
{
    /// <summary>The hosts of the Hosts table, loaded by MWServer.InitMWServer.</summary>
    public class HostsFactory
    {
        public HostsFactory()
        {
            HostsList = HostsDBHelper.GetAllHosts().Select(h => new HostsCommunicator(h)).ToList();
        }

        public List<HostsCommunicator> HostsList { get; private set; }

        /// <summary>The host with this HostID, for one call; null where there is none.</summary>
        public HostsCommunicatorWithVariables GetHost(int hostId)
        {
            HostsCommunicator host = HostsList.FirstOrDefault(h => h.HostID == hostId);
            return host == null ? null : new HostsCommunicatorWithVariables(host.Host);
        }
    }
}
