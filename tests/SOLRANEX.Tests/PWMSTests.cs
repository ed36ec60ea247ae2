using System;
using System.IO;
using System.Linq;
using Common.Message.PWMSMessages;
using Common.Message.UserMessages;
using Framework.Definitions;
using Newtonsoft.Json.Linq;
using SOLRANEX.Services.PWMS;
using Stubs.Push;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    /// <summary>The calls of the PWMS wallet host: wallet transactions, merchant limits, unregistering, notices, passwords.</summary>
    public class PWMSTests
    {
        private const string Success = "0";
        private const string Fail = "1";

        private readonly PWMSService service = new PWMSService();

        public PWMSTests()
        {
            TestServer.Start();
        }

        /// <summary>A merchant of bank 1 with a wallet account and a primary terminal (SaveMerchant is not in the build yet).</summary>
        private static (decimal MerchantId, int MerchantRefId, decimal TerminalId) NewWalletMerchant(long? transactionLimitId = null)
        {
            long walletAccountId = Scalar<long>("INSERT INTO WalletAccounts (MobileNumber) VALUES ('01011112222'); SELECT LAST_INSERT_ID();");
            decimal merchantId = Scalar<decimal>("SELECT FLOOR(RAND() * 900000000) + 100000000");
            int merchantRefId = Scalar<int>("INSERT INTO Merchants (MerchantId, MerchantName, BankId, WalletAccountId, IsTahweel, TransactionLimitId) VALUES (@merchantId, @name, 1, @walletAccountId, 1, @transactionLimitId); SELECT LAST_INSERT_ID();",
                new { merchantId, name = Unique("wallet merchant "), walletAccountId, transactionLimitId });
            int node = NewTerminal(1);
            Execute("INSERT INTO TerminalMerchants (MerchantRefId, NodeId, IsPrimary) VALUES (@merchantRefId, @node, 1)", new { merchantRefId, node });
            return (merchantId, merchantRefId, Scalar<decimal>("SELECT TerminalId FROM Terminals WHERE NodeId = @node", new { node }));
        }

        private WalletTrxnRes Wallet((decimal MerchantId, int MerchantRefId, decimal TerminalId) merchant, string serviceCode, int amount)
        {
            return service.ExecuteWallet(new WalletTrxnReq
            {
                ServiceCode = serviceCode, CardAcceptorIDcode = merchant.MerchantId, CardAcceptorTerminalID = merchant.TerminalId,
                DateTimeLocalTrxn = Guid.NewGuid().ToString("N"), ReferenceNumber = Unique("R"), AmountTrxn = amount,
                CurrencyCodeTrxn = "818", SenderMobileNumber = "01099998888", SenderName = "Sender", PWMSTxnId = 4711
            });
        }

        private static decimal Balance(int merchantRefId)
        {
            return Scalar<decimal>("SELECT CurrentBalance FROM ShadowBalances WHERE MerchantRefId = @merchantRefId", new { merchantRefId });
        }

        [Fact]
        public void ExecuteWalletStoresTheTransactionPostsTheShadowBalanceAndLogsTheCall()
        {
            var merchant = NewWalletMerchant();

            var response = Wallet(merchant, "04", 1500);

            Assert.Equal(Success, response.MWActionCode);
            var stored = Scalar<string>("SELECT CONCAT_WS('|', CAST(Amount AS SIGNED), MerchantRefId, TxnTypeId, ResponseCode, Mobile, CurrencyId) FROM Transactions WHERE ID = @id", new { id = response.ReferenceNumber });
            Assert.Equal($"1500|{merchant.MerchantRefId}|8|0|01099998888|818", stored);
            Assert.Equal(1500m, Balance(merchant.MerchantRefId));
            Assert.Equal(1, Scalar<int>("SELECT COUNT(*) FROM CommunicationLogs WHERE TransactionLogId = @id AND MerchantRefId = @merchantRefId", new { id = response.ReferenceNumber, merchant.MerchantRefId }));
        }

        [Fact]
        public void AWalletTransactionForAnUnknownMerchantOrTerminalIsRefused()
        {
            var merchant = NewWalletMerchant();
            var other = NewWalletMerchant();

            var unknownMerchant = Wallet((merchant.MerchantId + 1000000000m, 0, merchant.TerminalId), "04", 100);
            var notItsTerminal = Wallet((merchant.MerchantId, 0, other.TerminalId), "04", 100);

            Assert.Equal(Fail, unknownMerchant.MWActionCode);
            Assert.Equal(Fail, notItsTerminal.MWActionCode);
            Assert.Equal(0, Scalar<int>("SELECT COUNT(*) FROM Transactions WHERE MerchantRefId = @merchantRefId", new { merchant.MerchantRefId }));
        }

        [Fact]
        public void AWalletDebitTakesOffTheBalanceAndIsRefusedPastIt()
        {
            var merchant = NewWalletMerchant();
            Wallet(merchant, "04", 500);

            var send = Wallet(merchant, "06", 200);
            var pastBalance = Wallet(merchant, "06", 400);

            Assert.Equal(Success, send.MWActionCode);
            Assert.Equal(Fail, pastBalance.MWActionCode);
            Assert.Contains("InsufficientBalance", pastBalance.MWMessage);
            Assert.Equal(300m, Balance(merchant.MerchantRefId));
            Assert.Equal(2, Scalar<int>("SELECT COUNT(*) FROM Transactions WHERE MerchantRefId = @merchantRefId", new { merchant.MerchantRefId }));
        }

        [Fact]
        public void UnregisterMerchantClosesTheMerchantsWalletAccount()
        {
            var merchant = NewWalletMerchant();
            var request = new UnregisterWalletMerchantReq { MerchantId = merchant.MerchantId, TerminalId = merchant.TerminalId, DateTimeLocalTrxn = DateTime.Now.ToString("o") };

            var response = service.UnregisterMerchant(request);
            var again = service.UnregisterMerchant(request);

            Assert.Equal(Success, response.MWActionCode);
            Assert.True(Scalar<bool>("SELECT wa.IsDeleted FROM WalletAccounts wa JOIN Merchants m ON m.WalletAccountId = wa.Id WHERE m.MerchantRefId = @merchantRefId", new { merchant.MerchantRefId }));
            Assert.Equal(Fail, again.MWActionCode);
        }

        [Fact]
        public void CheckMerchantLimitCountsWhatTheMerchantTookTodayAgainstItsDailyLimit()
        {
            long limitId = Scalar<long>("INSERT INTO TransactionLimits (MaxTxnLimit, DailyLimitAmount) VALUES (800, 1000); SELECT LAST_INSERT_ID();");
            var merchant = NewWalletMerchant(limitId);
            Wallet(merchant, "04", 600);
            Func<decimal, CheckMerchantLimitRes> check = amount => service.CheckMerchantLimit(new CheckMerchantLimitReq
            {
                MerchantId = merchant.MerchantId, TerminalId = (long)merchant.TerminalId, AmountTrxn = amount, DateTimeLocalTrxn = DateTime.Now.ToString("o")
            });

            var within = check(300);
            var pastDailyLimit = check(500);
            var pastTransactionLimit = check(900);

            Assert.Equal(SuccessEnum.Success, within.Success);
            Assert.True(within.IsValidTransactionLimit);
            Assert.Equal(SuccessEnum.BusinessError, pastDailyLimit.Success);
            Assert.False(pastDailyLimit.IsValidTransactionLimit);
            Assert.Equal((int)Common.Constants.TransactionLimitStatus.ExceedsDailyLimit, pastDailyLimit.TransactionLimitStatus);
            Assert.Equal((int)Common.Constants.TransactionLimitStatus.ExceedsTransactionLimit, pastTransactionLimit.TransactionLimitStatus);
        }

        [Fact]
        public void PushNotificationKeepsTheNoticeAndPushesItToTheMerchantUsersDevices()
        {
            var merchant = NewWalletMerchant();
            string token = Unique("device-");
            Execute("INSERT INTO UserProfiles (UserName, BankId, Status, MerchantRefId, FBToken, Lang) VALUES (@name, 1, 1, @merchantRefId, @token, 'ar')",
                new { name = Unique("merchant user "), merchant.MerchantRefId, token });
            string outbox = Path.GetTempFileName();

            PushNotificationRes response;
            using (PushStandIn.Start(PushStandIn.DefaultPrefix, outbox))
            {
                response = service.PushNotification(new PushNotificationReq
                {
                    MerchantId = merchant.MerchantId, AmountTrxn = 2500, FormatAmount = "EGP 25.00", FormatAmount_Ar = "25.00 جنيه",
                    From = "01099998888", FromName = "Sender", PWMSTxnId = 9001, NotificationType = 2, DateTimeLocalTrxn = DateTime.Now.ToString("o")
                });
            }

            Assert.Equal(Success, response.MWActionCode);
            var push = JObject.Parse(File.ReadAllLines(outbox).Single());
            Assert.Equal(token, (string)push["To"]);
            Assert.Contains("25.00 جنيه", (string)push["Notification"]["body"]);
            Assert.Equal("9001", (string)push["Data"]["transactionId"]);
            Assert.Equal((long)push["Data"]["notificationId"], Scalar<long>("SELECT Id FROM UserNotifications WHERE PWMSTransId = 9001 AND MerchantRefId = @merchantRefId", new { merchant.MerchantRefId }));
        }

        [Fact]
        public void ValidatePasswordTakesTheMerchantUsersPasswordAndRefusesAnother()
        {
            var merchant = NewWalletMerchant();
            string userName = Unique("merchantuser");
            var registered = new SOLRANEX.UserManagement.RegisterUser { IsBackgroundTask = true }.ExecuteOperation(new RegisterUserReq
            {
                UserName = userName, Password = "Wa11et!pass", ConfirmPassword = "Wa11et!pass", UserRole = "MerchantAdmin", BankId = 1,
                MerchantRefId = merchant.MerchantRefId
            });
            Assert.Equal(SuccessEnum.Success, registered.Success);

            var right = service.ValidatePassword(new ValidatePasswordReq { MerchantId = merchant.MerchantId, Password = "Wa11et!pass", DateTimeLocalTrxn = DateTime.Now.ToString("o") });
            var wrong = service.ValidatePassword(new ValidatePasswordReq { MerchantId = merchant.MerchantId, Password = "wrong", DateTimeLocalTrxn = DateTime.Now.ToString("o") });

            Assert.Equal(SuccessEnum.Success, right.Success);
            Assert.Equal(SuccessEnum.BusinessError, wrong.Success);
            Assert.Equal(Fail, wrong.MWActionCode);
        }
    }
}
