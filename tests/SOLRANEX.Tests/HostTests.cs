using System;
using System.ServiceModel;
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
        [Fact]
        public void TheHostOpensItsEndpointsAndAnswersOverHttp()
        {
            TestServer.Start();
            var hosts = Program.OpenServiceHosts();
            try
            {
                var factory = new ChannelFactory<IAppVersion>(new BasicHttpBinding(), "http://127.0.0.1:8090/AppVersionService.svc");
                var client = factory.CreateChannel();

                var saved = client.Save(TestDatabase.WithSession(new SaveAppVersionReq { AppVersion = new ApplicationVersion { VersionNo = "http", VersionGuid = Guid.NewGuid(), TerminalType_Id = 101 } }));
                var fetched = client.Fetch(TestDatabase.WithSession(new FetchAppVersionReq { AppVersionId = (int)saved.AppVesionId }));

                Assert.Equal(SuccessEnum.Success, fetched.Success);
                Assert.Equal("http", fetched.AppVersion.VersionNo);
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
