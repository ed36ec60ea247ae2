using SOLRANEX.SelfHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SOLRANEX.Tests
{
    /// <summary>
    /// Runs the host's start-up work once for the tests: configuration, caches, host lists, background jobs.
    /// </summary>
    public static class TestServer
    {
        /// <summary>
        /// Parallelization is off for the assembly because every test shares one database and this
        /// host.
        /// </summary>
        public static void Start()
        {
            Program.StartServer();
        }
    }
}
