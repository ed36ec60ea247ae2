/*
 * Opens the program's WCF service hosts and calls the app version service over HTTP with a SOAP
 * 1.1 client channel, saving a version and reading it back. The finally block closes every opened
 * host even when an assertion fails, so later cases can bind the same endpoints again.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using Common.DbPropertyLayer;
using Common.Message.AppVersionMessages;
using Framework.Definitions;
using SOLRANEX.SelfHost;
using SOLRANEX.Services.Interfaces.Transform;
using Xunit;

namespace SOLRANEX.Tests
{
    public class HostTests
    {
        // Stand-ins that other tests open and close in this process leave Mono's listener resetting reused
        // connections, so each call here opens its own.
        private static Binding HttpWithoutKeepAlive()
        {
            return new CustomBinding(new TextMessageEncodingBindingElement(MessageVersion.Soap11, Encoding.UTF8), new HttpTransportBindingElement { KeepAliveEnabled = false });
        }

        [Fact]
        public void TheHostOpensItsEndpointsAndAnswersOverHttp()
        {
            TestServer.Start();
            // OpenServiceHosts returns the hosts it opened, and the finally below closes them.
            var hosts = Program.OpenServiceHosts();
            try
            {
                var factory = new ChannelFactory<IAppVersion>(HttpWithoutKeepAlive(), "http://127.0.0.1:8090/AppVersionService.svc");
                var client = factory.CreateChannel();

                // The save's returned id is cast to int because the fetch request takes an int id.
                var saved = client.Save(TestDatabase.WithSession(new SaveAppVersionReq { AppVersion = new ApplicationVersion { VersionNo = "http", VersionGuid = Guid.NewGuid(), TerminalType_Id = 101 } }));
                var fetched = client.Fetch(TestDatabase.WithSession(new FetchAppVersionReq { AppVersionId = (int)saved.AppVesionId }));

                Assert.Equal(SuccessEnum.Success, fetched.Success);
                Assert.Equal("http", fetched.AppVersion.VersionNo);
                // The version is saved with TerminalType_Id 101, and the fetch response resolves
                // that id to the terminal type name "MiniPOS".
                Assert.Equal("MiniPOS", fetched.TerminalTypeName);
                factory.Close();
            }
            finally
            {
                foreach (var host in hosts)
                    host.Close();
            }
        }
    }
}
