// Stands in for the card host: starts it on a TCP port, in code only (no configuration).
namespace Stubs.CardHost
{
    public static class CardHostStandIn
    {
        public const string DefaultAddress = "127.0.0.1";
        public const int DefaultPort = 8100;
        /// <summary>The open-to-buy limit of every card, in the smallest unit of the currency (10,000.00).</summary>
        public const long DefaultCardLimit = 1000000;

        /// <summary>
        /// Listens on <paramref name="address"/>:<paramref name="port"/> (0 for any free port) for ISO 8583 messages,
        /// each with its length in two bytes in front (four digits where <paramref name="asciiLength"/>). Dispose the
        /// returned server to stop it.
        /// </summary>
        public static CardHostServer Start(string address = DefaultAddress, int port = DefaultPort, bool asciiLength = false, long cardLimit = DefaultCardLimit)
        {
            var server = new CardHostServer(address, port, asciiLength, cardLimit);
            server.Start();
            return server;
        }
    }
}
