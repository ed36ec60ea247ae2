using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Threading;
using Framework.Core;
using Framework.Manager;
using Hangfire;

namespace SOLRANEX.SelfHost
{
    /// <summary>
    /// The start: loads configuration and caches, starts the background job server, opens a WCF ServiceHost for
    /// every service that App.config lists, prints the addresses and waits.
    /// </summary>
    public static class Program
    {
        private static BackgroundJobServer jobServer;

        public static void Main(string[] args)
        {
            StartServer();
            var hosts = OpenServiceHosts();
            foreach (var host in hosts)
                foreach (var endpoint in host.Description.Endpoints)
                    Console.WriteLine("{0} {1}", host.Description.ServiceType.Name, endpoint.Address.Uri);
            Console.WriteLine("SOLRANEX is running; Ctrl+C stops it.");

            var stopped = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopped.Set(); };
            stopped.WaitOne();
            foreach (var host in hosts)
                host.Close();
            jobServer.Dispose();
        }

        /// <summary>
        /// The work the web application's start did: configuration parameters and reference data read from the
        /// database, the host and bank lists of the server, and the server of the background jobs that operations
        /// enqueue (kept in memory).
        /// </summary>
        public static void StartServer()
        {
            if (jobServer != null)
                return;
            SysConfigurationManager.ReloadAllConfParameters();
            CacheManager.Instance.Init();
            SOLRANEX.EntityDBHelper.AutoMapperConfig.Init();
            MWServer.Instance.InitMWServer(AppDomain.CurrentDomain.BaseDirectory);
            KeepProgramConfiguration();
            GlobalConfiguration.Configuration.UseInMemoryStorage();
            jobServer = new BackgroundJobServer();
            SOLRANEX.BulkManager.BulkWorkerProcess.Init();
            if (IsMVisaListenerServer())
                SOLRANEX.mVisaManagement.MVisaManager.StartTCPListner();
        }

        /// <summary>
        /// One server keeps the connection with the mVisa switch: the one the configuration names (P2MmVisaTcpListenerIP
        /// and P2MmVisaTcpListenerPort), an address of this machine and the port of its services.
        /// </summary>
        private static bool IsMVisaListenerServer()
        {
            var listener = SysConfigurationManager.P2MmVisaTcpListener();
            IPAddress address;
            if (!IPAddress.TryParse(listener.Item1, out address)
                || !(IPAddress.IsLoopback(address) || Dns.GetHostAddresses(Dns.GetHostName()).Contains(address)))
                return false;
            var services = (ServicesSection)ConfigurationManager.GetSection("system.serviceModel/services");
            return services.Services.Cast<ServiceElement>().SelectMany(s => s.Endpoints.Cast<ServiceEndpointElement>())
                .Any(e => e.Address != null && e.Address.IsAbsoluteUri && e.Address.Port.ToString() == listener.Item2);
        }

        /// <summary>
        /// Hangfire's server looks at System.Web's hosting environment. Under Mono, the first look starts System.Web's
        /// runtime, which puts the configuration of web sites in place of the program's .config: that look is taken
        /// here, and the program's configuration is put back.
        /// </summary>
        private static void KeepProgramConfiguration()
        {
            var configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            object programConfiguration = configSystem?.GetValue(null);
            var shutdownReason = System.Web.Hosting.HostingEnvironment.ShutdownReason;
            if (programConfiguration != null)
                configSystem.SetValue(null, programConfiguration);
        }

        public static List<ServiceHost> OpenServiceHosts()
        {
            var hosts = new List<ServiceHost>();
            var services = (ServicesSection)ConfigurationManager.GetSection("system.serviceModel/services");
            foreach (ServiceElement service in services.Services)
            {
                var host = new ServiceHost(typeof(Program).Assembly.GetType(service.Name, true));
                host.Open();
                hosts.Add(host);
            }
            return hosts;
        }
    }
}
