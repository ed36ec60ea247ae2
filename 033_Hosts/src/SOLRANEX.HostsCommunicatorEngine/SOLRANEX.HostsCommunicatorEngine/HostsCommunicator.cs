using Common.Constants;
using Common.DbPropertyLayer;

namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>
    /// A host the middleware talks to (bank switch, gateway, wallet host), as the Hosts table defines it.
    /// </summary>
    public class HostsCommunicator
    {
        public HostsCommunicator()
        {
        }

        public HostsCommunicator(Host host)
        {
            Host = host;
            HostID = host.HostId ?? 0;
            HostRefId = host.HostRefId;
            HostName = host.HostName;
            ServerIP = host.ServerIp1;
            ServerPort = host.ServerPort1 ?? 0;
            IsSSLEnabled = host.IsSslEnabled;
            MessageFormat = (MessageFormat)(host.CommunicationMessageFormatId ?? 0);
            MessageType = host.CommuncationMessageTypeId ?? 0;
            BankId = host.BankId;
        }

        /// <summary>The host's row, with every setting of its connection.</summary>
        public Host Host { get; set; }
        public int HostID { get; set; }
        public int HostRefId { get; set; }
        public string HostName { get; set; }
        public string ServerIP { get; set; }
        public int ServerPort { get; set; }
        public bool IsSSLEnabled { get; set; }
        public MessageFormat MessageFormat { get; set; }
        public int MessageType { get; set; }
        public long? BankId { get; set; }
    }
}
