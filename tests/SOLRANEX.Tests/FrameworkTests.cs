using System;
using System.IO;
using System.Linq;
using Common.Constants;
using Common.Message.AppVersionMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.Services.Transform;
using Stubs.SmtpReceiver;
using Stubs.UpgSms;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    /// <summary>The rules of the operation bases that every job runs through.</summary>
    public class FrameworkTests
    {
        private readonly AppVersionService service = new AppVersionService();

        public FrameworkTests()
        {
            TestServer.Start();
        }

        [Fact]
        public void ACallNeedsTheSessionOfALoggedInUser()
        {
            // Three refusals: no session at all, a random session id, and a session whose user is
            // then marked offline in UserProfiles. A fresh session still succeeds.
            var withoutSession = service.FetchAll(new FetchAllAppVersionReq());
            var otherSession = WithSession(new FetchAllAppVersionReq());
            otherSession.SessionId = Guid.NewGuid().ToString();
            var refused = service.FetchAll(otherSession);
            var loggedOut = WithSession(new FetchAllAppVersionReq());
            Execute("UPDATE UserProfiles SET IsOnline = 0 WHERE UserId = @id", new { id = loggedOut.CurrentUserId });

            Assert.Equal(SuccessEnum.NotAuthorized, withoutSession.Success);
            Assert.Equal(SuccessEnum.NotAuthorized, refused.Success);
            Assert.Equal(SuccessEnum.NotAuthorized, service.FetchAll(loggedOut).Success);
            Assert.Equal(SuccessEnum.Success, service.FetchAll(WithSession(new FetchAllAppVersionReq())).Success);
        }

        [Fact]
        public void MaintenanceModeRefusesACall()
        {
            // The finally block turns maintenance off again even when an assertion fails, and the
            // last call checks that calls go through once more.
            SetSystemParameter(ConfParameterConstants.MaintenanceMode, "true");
            try
            {
                var response = service.FetchAll(WithSession(new FetchAllAppVersionReq()));

                Assert.Equal(SuccessEnum.BusinessError, response.Success);
                Assert.Equal("The system is in maintenance mode, please try again later.", response.Errors.Single());
            }
            finally
            {
                SetSystemParameter(ConfParameterConstants.MaintenanceMode, "false");
            }
            Assert.Equal(SuccessEnum.Success, service.FetchAll(WithSession(new FetchAllAppVersionReq())).Success);
        }

        [Fact]
        public void AnSmsGoesToTheSmsServiceAndIntoTheSmsLog()
        {
            string outbox = Path.GetTempFileName();
            // A random number lets the SMSLogs query find only this test's row.
            string mobile = "0100" + new Random().Next(1000000, 9999999);
            using (UpgSmsStandIn.Start("http://127.0.0.1:8091/SMS.svc", outbox))
            {
                bool isSent = SOLRANEXOperationBase<FetchAppVersionReq, FetchAppVersionRes>.SendSms(mobile, "Your code is 4821", "Your code is ****", 0, null, null);

                Assert.True(isSent);
            }
            string line = File.ReadAllLines(outbox).Single();
            Assert.Contains(mobile, line);
            Assert.Contains("Your code is 4821", line);
            Assert.Contains("SOLRANEX", line);
            Assert.Equal("Your code is ****|SUBMITTED|UPGSMS", Scalar<string>("SELECT CONCAT(SMS, '|', Status, '|', API) FROM SMSLogs WHERE ToMobileNumber = @mobile", new { mobile }));
        }

        [Fact]
        public void AnSmsThatTheServiceDoesNotTakeIsLoggedAsFailed()
        {
            string mobile = "0111" + new Random().Next(1000000, 9999999);

            bool isSent = SOLRANEXOperationBase<FetchAppVersionReq, FetchAppVersionRes>.SendSms(mobile, "Nobody listens", "Nobody listens", 0, null, null);

            Assert.False(isSent);
            Assert.Equal("FAILED_TO_SUBMIT", Scalar<string>("SELECT Status FROM SMSLogs WHERE ToMobileNumber = @mobile", new { mobile }));
        }

        [Fact]
        public void AnEmailGoesToTheMailServer()
        {
            // A new folder per run lets Single find exactly this mail.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            using (SmtpReceiverStandIn.Start("127.0.0.1", 2525, folder))
            {
                Assert.True(SOLRANEXOperationBase<FetchAppVersionReq, FetchAppVersionRes>.SendEmail("user@bank.test", "Your code", "<b>4821</b>", true));
            }
            string mail = File.ReadAllText(Directory.GetFiles(folder, "*.eml").Single());
            Assert.Contains("X-Envelope-To: user@bank.test", mail);
            Assert.Contains("From: noreply@solranex.local", mail);
            Assert.Contains("Subject: Your code", mail);
        }
    }
}
