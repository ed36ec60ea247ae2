namespace Framework.Core
{
    /// <summary>
    /// The middleware server's state: the hosts and banks it works with, loaded from the database at start and
    /// again when they change.
    /// </summary>
    public class MWServer
    {
        private static readonly object Lock = new object();
        private HostsFactory hostsFactory;
        private BankFactory bankFactory;

        public static MWServer Instance { get; } = new MWServer();

        private MWServer()
        {
        }

        /// <summary>The folder the server runs from.</summary>
        public string ApplicationPath { get; private set; }

        public HostsFactory HostsFactory
        {
            get { return hostsFactory ?? (hostsFactory = new HostsFactory()); }
        }

        public BankFactory BankFactory
        {
            get { return bankFactory ?? (bankFactory = new BankFactory()); }
        }

        /// <summary>Loads the hosts and banks anew.</summary>
        public void InitMWServer(string applicationPath)
        {
            lock (Lock)
            {
                ApplicationPath = applicationPath;
                hostsFactory = new HostsFactory();
                bankFactory = new BankFactory();
            }
        }
    }
}
