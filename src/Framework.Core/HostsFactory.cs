using System.Collections.Generic;
using System.Linq;
using Common.Constants;
using Common.DbPropertyLayer;
using SOLRANEX.DBHelper;
using SOLRANEX.HostsCommunicatorEngine;

namespace Framework.Core
{
    /// <summary>The hosts of the Hosts table, each with the communicator of its message format; loaded by MWServer.InitMWServer.</summary>
    public class HostsFactory
    {
        public HostsFactory()
        {
            HostsList = HostsDBHelper.GetAllHosts().Select(Create).ToList<HostsCommunicator>();
        }

        public List<HostsCommunicator> HostsList { get; private set; }

        /// <summary>The host with this HostID, a communicator of its own for one call; null where there is none.</summary>
        public HostsCommunicatorWithVariables GetHost(int hostId)
        {
            HostsCommunicator host = HostsList.FirstOrDefault(h => h.HostID == hostId);
            return host == null ? null : Create(host.Host);
        }

        private static HostsCommunicatorWithVariables Create(Host host)
        {
            HostsCommunicatorWithVariables communicator;
            switch ((MessageFormat)(host.CommunicationMessageFormatId ?? 0))
            {
                case MessageFormat.MPGSHTTPPackagingScheme:
                    communicator = new MPGSHostsCommunicator();
                    break;
                case MessageFormat.MOMOPayMessageFormatScheme:
                case MessageFormat.MOMOPayNotificationMessageFormatScheme:
                    communicator = new MOMOPayCommunicator();
                    break;
                default:
                    communicator = new HostsCommunicatorWithVariables();
                    break;
            }
            communicator.Load(host);
            return communicator;
        }
    }
}
