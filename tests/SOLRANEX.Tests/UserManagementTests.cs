using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.AppVersionMessages;
using Common.Message.UserMessages;
using Framework.Definitions;
using SOLRANEX.Services.Transform;
using Stubs.UpgSms;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    /// <summary>The portal login (password, trials, OTP by SMS, session) and the upkeep of users.</summary>
    public class UserManagementTests : IDisposable
    {
        private readonly UserManagementService service = new UserManagementService();
        private readonly string outbox = Path.GetTempFileName();
        private readonly IDisposable smsService;

        public UserManagementTests()
        {
            TestServer.Start();
            smsService = UpgSmsStandIn.Start("http://127.0.0.1:8091/SMS.svc", outbox);
        }

        public void Dispose()
        {
            smsService.Dispose();
        }

        /// <summary>The last code that the SMS service received for a mobile number.</summary>
        private string LastOtpSentTo(string mobile)
        {
            // Last throws if no line mentions the mobile number, so an SMS that never arrives
            // fails the test here. From a matching line, the regex takes the four digits after
            // "code is".
            string line = File.ReadAllLines(outbox).Last(l => l.Contains(mobile));
            return Regex.Match(line, @"code is (\d{4})").Groups[1].Value;
        }

        /// <summary>Logs a user in as the portal does: password, then the OTP that reached the SMS service.</summary>
        private ValidateOtpRes Login(string userName, string password, string mobile)
        {
            var login = service.UserLogin(new UserLoginReq { UserName = userName, Password = password, RequestIp = "127.0.0.1" });
            Assert.Equal(SuccessEnum.Success, login.Success);
            // This helper only works for users whose login asks for an OTP.
            Assert.True(login.HaveOTP);
            // The code is read only after UserLogin has returned, so it is the one this login
            // triggered. The password is sent again alongside it.
            return service.ValidateOtp(new ValidateOtpReq { UserName = userName, Password = password, HaveOTP = true, VerificationCode = LastOtpSentTo(mobile), RequestIp = "127.0.0.1" });
        }

        private RegisterUserReq NewUser(string role = "BankUser")
        {
            // The ten hex characters from a GUID make the name unique per test. The phone number
            // is "0122" plus seven random digits, and LastOtpSentTo later searches the outbox by
            // that number.
            string name = "user" + Guid.NewGuid().ToString("N").Substring(0, 10);
            return new RegisterUserReq
            {
                UserName = name, Password = "Pa55word!", ConfirmPassword = "Pa55word!", UserRole = role, FullName = "New " + name,
                Email = name + "@bank.test", Phone = "0122" + new Random().Next(1000000, 9999999), BankId = 1
            };
        }

        /// <summary>
        /// Each call runs a full administrator login, which sends another SMS to the
        /// administrator's number. It sets the session fields on the request it was given and
        /// returns that same object.
        /// </summary>
        private T AsAdmin<T>(T request) where T : Framework.Definitions.Transform.TransformRequestBase
        {
            var session = Login("admin", "Admin@12345", "01000000001");
            request.CurrentUserId = session.Profile.UserId;
            request.SessionId = session.SessionId;
            return request;
        }

        [Fact]
        public void TheAdministratorLogsInWithTheOtpAndItsSessionOpensTheOtherServices()
        {
            var session = Login("admin", "Admin@12345", "01000000001");

            Assert.Equal(SuccessEnum.Success, session.Success);
            Assert.False(string.IsNullOrEmpty(session.SessionId));
            Assert.Equal("BankAdminUser", session.UserRole);
            Assert.NotEmpty(session.UserMenu);
            // A call to a different service shows that the session id from the OTP step is
            // accepted outside the login service.
            var call = new AppVersionService().FetchAll(new FetchAllAppVersionReq { CurrentUserId = session.Profile.UserId, SessionId = session.SessionId });
            Assert.Equal(SuccessEnum.Success, call.Success);
        }

        [Fact]
        public void WrongPasswordsCountTrialsUntilTheUserIsBlocked()
        {
            var user = NewUser();
            Assert.Equal(SuccessEnum.Success, service.RegisterUser(AsAdmin(user)).Success);

            UserLoginRes last = null;
            // All three attempts use the wrong password. Only the third response is kept, and it
            // must already report the account as blocked.
            for (int i = 0; i < 3; i++)
                last = service.UserLogin(new UserLoginReq { UserName = user.UserName, Password = "wrong" });

            Assert.Equal(SuccessEnum.BusinessError, last.Success);
            Assert.Equal(UserModuleConstants.BlockedAccount, last.Errors.Single());
            // Once the account is blocked, even the right password still returns BlockedAccount.
            var withRightPassword = service.UserLogin(new UserLoginReq { UserName = user.UserName, Password = user.Password });
            Assert.Equal(UserModuleConstants.BlockedAccount, withRightPassword.Errors.Single());
        }

        [Fact]
        public void AWrongOrExpiredOtpIsRefused()
        {
            var user = NewUser();
            service.RegisterUser(AsAdmin(user));
            service.UserLogin(new UserLoginReq { UserName = user.UserName, Password = user.Password });
            string otp = LastOtpSentTo(user.Phone);

            // This picks a code that can never equal the real one: "0001" if the sent code is
            // "0000", otherwise "0000".
            var wrong = service.ValidateOtp(new ValidateOtpReq { UserName = user.UserName, Password = user.Password, HaveOTP = true, VerificationCode = otp == "0000" ? "0001" : "0000" });
            // Moving the stored verification date back one day lets the expired case be tried with
            // the correct code. The wrong-code call runs before this change.
            Execute("UPDATE LoginVerifications SET Date = DATE_SUB(Date, INTERVAL 1 DAY) WHERE UserId = (SELECT UserId FROM UserProfiles WHERE UserName = @name)", new { name = user.UserName });
            var expired = service.ValidateOtp(new ValidateOtpReq { UserName = user.UserName, Password = user.Password, HaveOTP = true, VerificationCode = otp });

            Assert.Equal(SuccessEnum.BusinessError, wrong.Success);
            Assert.Null(wrong.SessionId);
            Assert.Equal(SuccessEnum.BusinessError, expired.Success);
            Assert.Null(expired.SessionId);
        }

        [Fact]
        public void ARegisteredUserCanLogIn()
        {
            var user = NewUser();

            var registered = service.RegisterUser(AsAdmin(user));
            var session = Login(user.UserName, user.Password, user.Phone);

            Assert.Equal(SuccessEnum.Success, registered.Success);
            Assert.Equal(registered.UserId, session.Profile.UserId);
            Assert.Equal("BankUser", session.UserRole);
        }

        [Fact]
        public void RegisterRefusesATakenUserName()
        {
            var user = NewUser();
            service.RegisterUser(AsAdmin(user));

            // The identical request is sent again, with a fresh administrator session from
            // AsAdmin.
            var again = service.RegisterUser(AsAdmin(user));

            Assert.Equal(SuccessEnum.BusinessError, again.Success);
            Assert.Equal(UserModuleConstants.UserNameAlreadyExists, again.Errors.Single());
        }

        [Fact]
        public void UpdateUserChangesTheProfile()
        {
            var user = NewUser();
            int userId = service.RegisterUser(AsAdmin(user)).UserId;

            // The update carries no password. The login at the end shows that the original
            // password still works afterwards.
            var updated = service.UpdateUser(AsAdmin(new UpdateUserReq
            {
                UserId = userId, UserName = user.UserName, UserRole = "BankViewerUser", FullName = "Renamed", Email = user.Email,
                Phone = user.Phone, BankId = 1
            }));

            Assert.Equal(SuccessEnum.Success, updated.Success);
            // CONCAT checks the name and the role in one query. For example, "Renamed" and
            // "BankViewerUser" give "Renamed|BankViewerUser".
            Assert.Equal("Renamed|BankViewerUser", Scalar<string>("SELECT CONCAT(FullName, '|', UserType) FROM UserProfiles WHERE UserId = @userId", new { userId }));
            Assert.Equal(userId, Login(user.UserName, user.Password, user.Phone).Profile.UserId);
        }

        [Fact]
        public void SaveUserThenSearchUserFindsIt()
        {
            string name = "saved" + Guid.NewGuid().ToString("N").Substring(0, 8);

            var saved = service.SaveUser(AsAdmin(new SaveUserReq
            {
                User = new UserProfile { UserName = name, FullName = "Saved User", Email = name + "@bank.test", Phone = "0155", BankId = 1, UserType = "BankUser", Status = 1 }
            }));
            var found = service.SearchUser(AsAdmin(new SearchUserReq { UserName = name, BankId = 1, DisplayLength = 10 }));

            Assert.Equal(SuccessEnum.Success, saved.Success);
            // Because the administrator saves the user, it is written straight away rather than
            // held for approval.
            Assert.False(saved.IsSubmittedForApproval);
            Assert.Equal(saved.UserId, found.Users.Single().UserId);
            // The search filters on a name unique to this test, so exactly one match is expected.
            Assert.Equal(1, found.TotalCount);
        }

        [Fact]
        public void SaveUserOfAnApproverGivesTheNewUserItsApprovalModules()
        {
            string name = "approver" + Guid.NewGuid().ToString("N").Substring(0, 8);

            var saved = service.SaveUser(AsAdmin(new SaveUserReq
            {
                User = new UserProfile { UserName = name, FullName = "Saved Approver", BankId = 1, UserType = "Approver", Status = 1 },
                ApprovalModuleAccessList = new List<int> { (int)PipelineOperations.Merchant, (int)PipelineOperations.User }
            }));

            Assert.Equal(SuccessEnum.Success, saved.Success);
            Assert.Equal(2, Scalar<int>("SELECT COUNT(*) FROM ApprovalModuleAccesses WHERE UserId = @id", new { id = saved.UserId }));
        }

        [Fact]
        public void AMakerWithoutApprovalRightsSubmitsTheUserForApproval()
        {
            var maker = NewUser("BankMakerUser");
            service.RegisterUser(AsAdmin(maker));
            var makerSession = Login(maker.UserName, maker.Password, maker.Phone);
            string name = "held" + Guid.NewGuid().ToString("N").Substring(0, 8);

            // This request is built by hand with the maker's own session instead of going through
            // AsAdmin.
            var held = service.SaveUser(new SaveUserReq
            {
                CurrentUserId = makerSession.Profile.UserId, SessionId = makerSession.SessionId,
                User = new UserProfile { UserName = name, FullName = "Held", BankId = 1, UserType = "BankUser" }
            });

            Assert.Equal(SuccessEnum.Success, held.Success);
            Assert.True(held.IsSubmittedForApproval);
            // No profile row exists yet, which shows the user was only queued. The pipeline row
            // named by PipelineId holds it in Waiting status.
            Assert.Equal(0, Scalar<int>("SELECT COUNT(*) FROM UserProfiles WHERE UserName = @name", new { name }));
            Assert.Equal((int)PipelineStatus.Waiting, Scalar<int>("SELECT Status FROM ApprovalPipelines WHERE Id = @id", new { id = held.PipelineId }));
        }
    }
}
