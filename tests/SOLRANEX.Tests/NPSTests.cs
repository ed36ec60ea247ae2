/*
 * Checks the NPS login against an NPG switch stub that journals each message. The test turns the
 * NPG listener parameter on and reads the login status before and after NPSLogin. It then expects
 * exactly one sign-on at the switch, and the journal's first message is a 1804 with 801 in field
 * 24.
 */
using System.IO;
using System.Linq;
using Common.Message.SysPrefrencesMessages;
using Framework.Definitions;
using Newtonsoft.Json.Linq;
using SOLRANEX.Services.Transform;
using Stubs.Npg;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    /// <summary>The login to the NPS/NPG switch: a session signed on over ISO 8583, and its status.</summary>
    public class NPSTests
    {
        private readonly NPSService service = new NPSService();

        public NPSTests()
        {
            // Each test starts the test server before using the service.
            TestServer.Start();
        }

        [Fact]
        public void NPSLoginSignsOnToTheSwitchAndTheStatusReadsLoggedOutBeforeAndLoggedInAfter()
        {
            string journal = Path.GetTempFileName();
            // The listener is turned on before the login, which needs it to reach the switch.
            SetSystemParameter("NPGListnerEnabled", "true");
            // the session lasts as long as the program: so does its switch here
            var npg = NpgStandIn.Start(NpgStandIn.DefaultAddress, NpgStandIn.DefaultPort, journal);

            var before = service.GetNPSLoggedinStatus(WithSession(new GetNPSLoggedinStatusReq()));
            var login = service.NPSLogin(WithSession(new NPSLoginReq()));
            var after = service.GetNPSLoggedinStatus(WithSession(new GetNPSLoggedinStatusReq()));

            Assert.False(before.IsLoggedIn);
            Assert.Equal(SuccessEnum.Success, login.Success);
            Assert.True(after.IsConnected);
            Assert.True(after.IsLoggedIn);
            // Exactly one sign-on reached the switch.
            Assert.Equal(1, npg.SignedOn);
            // The first journal line is the sign-on. In ISO 8583 the 1804 message type is a
            // network management request, and function code 801 in field 24 is sign-on.
            var signOn = JObject.Parse(File.ReadAllLines(journal).First());
            Assert.Equal("1804", (string)signOn["Type"]);
            Assert.Equal("801", (string)signOn["Fields"]["24"]);
        }
    }
}
