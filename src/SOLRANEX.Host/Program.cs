using System;
using System.Collections.Generic;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Threading;

namespace SOLRANEX.Host
{
    /// <summary>
    /// The start: opens a WCF ServiceHost for every service that App.config lists, prints the addresses and waits.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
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
