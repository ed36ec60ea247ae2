/*
 * Calls PWMSService the way the PWMS wallet host would, checking the results in the database. Each
 * test gets a new service, a PWMS stub writing to a temp journal and a Braronia host, both
 * disposed after the test. Merchants are saved through SaveMerchant by NewWalletMerchant, and
 * wallet transactions go through Wallet. Checks read rows from Transactions, ShadowBalances,
 * CommunicationLogs, WalletAccounts and UserNotifications. Wallet calls answer with an
 * MWActionCode string, while other calls also answer with a SuccessEnum.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.PWMSMessages;
using Common.Message.UserMessages;
using Framework.Definitions;
using Newtonsoft.Json.Linq;
using SOLRANEX.DBHelper;
using SOLRANEX.Services.PWMS;
using SOLRANEX.Services.Transform;
using Stubs.BraroniaTokenization;
using Stubs.Push;
using Stubs.Pwms;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    /// <summary>The calls of the PWMS wallet host: wallet transactions, merchant limits, unregistering, notices, passwords.</summary>
    public class PWMSTests : IDisposable
    {
        /// <summary>
        /// MWActionCode values: "0" for an accepted call and "1" for a refused one.
        /// </summary>
        private const string Success = "0";
        private const string Fail = "1";

        private readonly PWMSService service = new PWMSService();
        private readonly string pwmsJournal = Path.GetTempFileName();
        private readonly PwmsHost pwms;
        private readonly BraroniaHost braronia;

        public PWMSTests()
        {
            TestServer.Start();
            pwms = PwmsStandIn.Start(PwmsStandIn.DefaultPrefix, pwmsJournal);
            braronia = BraroniaHost.Start();
        }

        public void Dispose()
        {
            pwms.Dispose();
            braronia.Dispose();
        }

        /// <summary>A merchant of bank 1 with a wallet, saved through SaveMerchant; its digital QR terminal is its primary one.</summary>
        private static (decimal MerchantId, int MerchantRefId, decimal TerminalId) NewWalletMerchant(TransactionLimit limit = null)
        {
            // NewMobile gives each merchant its own mobile, so merchants don't collide.
            var request = AsMerchantApprover(NewMerchant(NewMobile()));
            // With no limit given, the limit that NewMerchant set stays.
            request.MerchantTransactionLimit = limit ?? request.MerchantTransactionLimit;
            var saved = new MerchantManagementService().SaveMerchant(request);
            // The assertion message lists the errors, and is empty when there are none.
            Assert.True(saved.Success == SuccessEnum.Success, string.Join(",", saved.Errors ?? new List<string>()));
            // Single requires the saved merchant to have exactly one digital QR terminal.
            var terminal = TerminalDBHelper.GetAllTerminalsByMerchantRefId(saved.MerchantRefId).Single(t => t.TerminalTypeId == (int)TerminalTypes.TerminalQR);
            return (request.Merchant.MerchantId, saved.MerchantRefId, terminal.TerminalId);
        }

        private WalletTrxnRes Wallet((decimal MerchantId, int MerchantRefId, decimal TerminalId) merchant, string serviceCode, int amount)
        {
            // Only MerchantId and TerminalId of the tuple are sent, so callers may pass 0 as
            // MerchantRefId.
            return service.ExecuteWallet(new WalletTrxnReq
            {
                ServiceCode = serviceCode, CardAcceptorIDcode = merchant.MerchantId, CardAcceptorTerminalID = merchant.TerminalId,
                DateTimeLocalTrxn = Guid.NewGuid().ToString("N"), ReferenceNumber = Unique("R"), AmountTrxn = amount,
                CurrencyCodeTrxn = "818", SenderMobileNumber = "01099998888", SenderName = "Sender", PWMSTxnId = 4711
            });
        }

        private static decimal Balance(int merchantRefId)
        {
            // Reads one CurrentBalance with no sum, so it expects the merchant to have a single
            // row.
            return Scalar<decimal>("SELECT CurrentBalance FROM ShadowBalances WHERE MerchantRefId = @merchantRefId", new { merchantRefId });
        }

        [Fact]
        public void ExecuteWalletStoresTheTransactionPostsTheShadowBalanceAndLogsTheCall()
        {
            var merchant = NewWalletMerchant();

            // Service code 04 credits the merchant: the 1500 shows up as its balance.
            var response = Wallet(merchant, "04", 1500);

            Assert.Equal(Success, response.MWActionCode);
            // CONCAT_WS joins six columns with '|', so one string compare checks them all. The
            // response's ReferenceNumber is the stored transaction's ID.
            var stored = Scalar<string>("SELECT CONCAT_WS('|', CAST(Amount AS SIGNED), MerchantRefId, TxnTypeId, ResponseCode, Mobile, CurrencyId) FROM Transactions WHERE ID = @id", new { id = response.ReferenceNumber });
            Assert.Equal($"1500|{merchant.MerchantRefId}|8|0|01099998888|818", stored);
            Assert.Equal(1500m, Balance(merchant.MerchantRefId));
            // Exactly one communication log row is tied to the call and the merchant.
            Assert.Equal(1, Scalar<int>("SELECT COUNT(*) FROM CommunicationLogs WHERE TransactionLogId = @id AND MerchantRefId = @merchantRefId", new { id = response.ReferenceNumber, merchant.MerchantRefId }));
        }

        [Fact]
        public void AWalletTransactionForAnUnknownMerchantOrTerminalIsRefused()
        {
            var merchant = NewWalletMerchant();
            var other = NewWalletMerchant();

            // Adding 1000000000 to the ID names no saved merchant.
            var unknownMerchant = Wallet((merchant.MerchantId + 1000000000m, 0, merchant.TerminalId), "04", 100);
            // A real merchant paired with a terminal that belongs to another merchant.
            var notItsTerminal = Wallet((merchant.MerchantId, 0, other.TerminalId), "04", 100);

            Assert.Equal(Fail, unknownMerchant.MWActionCode);
            Assert.Equal(Fail, notItsTerminal.MWActionCode);
            // Neither refused call stored a transaction.
            Assert.Equal(0, Scalar<int>("SELECT COUNT(*) FROM Transactions WHERE MerchantRefId = @merchantRefId", new { merchant.MerchantRefId }));
        }

        [Fact]
        public void AWalletDebitTakesOffTheBalanceAndIsRefusedPastIt()
        {
            var merchant = NewWalletMerchant();
            Wallet(merchant, "04", 500);

            // Service code 06 debits: 200 comes off the 500 credited above.
            var send = Wallet(merchant, "06", 200);
            // 400 is more than the 300 left, so the debit is refused.
            var pastBalance = Wallet(merchant, "06", 400);

            Assert.Equal(Success, send.MWActionCode);
            Assert.Equal(Fail, pastBalance.MWActionCode);
            Assert.Contains("InsufficientBalance", pastBalance.MWMessage);
            Assert.Equal(300m, Balance(merchant.MerchantRefId));
            // The credit and the accepted debit are stored, and the refused debit is not.
            Assert.Equal(2, Scalar<int>("SELECT COUNT(*) FROM Transactions WHERE MerchantRefId = @merchantRefId", new { merchant.MerchantRefId }));
        }

        [Fact]
        public void UnregisterMerchantClosesTheMerchantsWalletAccount()
        {
            var merchant = NewWalletMerchant();
            var request = new UnregisterWalletMerchantReq { MerchantId = merchant.MerchantId, TerminalId = merchant.TerminalId, DateTimeLocalTrxn = DateTime.Now.ToString("o") };

            var response = service.UnregisterMerchant(request);
            // The same request sent again is refused, since the wallet account is already closed.
            var again = service.UnregisterMerchant(request);

            Assert.Equal(Success, response.MWActionCode);
            Assert.True(Scalar<bool>("SELECT wa.IsDeleted FROM WalletAccounts wa JOIN Merchants m ON m.WalletAccountId = wa.Id WHERE m.MerchantRefId = @merchantRefId", new { merchant.MerchantRefId }));
            Assert.Equal(Fail, again.MWActionCode);
        }

        [Fact]
        public void CheckMerchantLimitCountsWhatTheMerchantTookTodayAgainstItsDailyLimit()
        {
            // A limit of 800 per transaction and 1000 per day, of which 600 is taken here.
            var merchant = NewWalletMerchant(new TransactionLimit { MaxTxnLimit = 800, DailyLimitAmount = 1000 });
            Wallet(merchant, "04", 600);
            Func<decimal, CheckMerchantLimitRes> check = amount => service.CheckMerchantLimit(new CheckMerchantLimitReq
            {
                MerchantId = merchant.MerchantId, TerminalId = (long)merchant.TerminalId, AmountTrxn = amount, DateTimeLocalTrxn = DateTime.Now.ToString("o")
            });

            // 600 + 300 = 900 stays within the daily 1000.
            var within = check(300);
            // 600 + 500 = 1100 is past the daily 1000.
            var pastDailyLimit = check(500);
            // 900 is past both limits, and the check reports the per-transaction limit.
            var pastTransactionLimit = check(900);

            Assert.Equal(SuccessEnum.Success, within.Success);
            Assert.True(within.IsValidTransactionLimit);
            Assert.Equal(SuccessEnum.BusinessError, pastDailyLimit.Success);
            Assert.False(pastDailyLimit.IsValidTransactionLimit);
            Assert.Equal((int)TransactionLimitStatus.ExceedsDailyLimit, pastDailyLimit.TransactionLimitStatus);
            Assert.Equal((int)TransactionLimitStatus.ExceedsTransactionLimit, pastTransactionLimit.TransactionLimitStatus);
        }

        [Fact]
        public void PushNotificationKeepsTheNoticeAndPushesItToTheMerchantUsersDevices()
        {
            var merchant = NewWalletMerchant();
            string token = Unique("device-");
            // A user of the merchant with a device token and the Arabic language, so the push
            // should go to this token with the Arabic amount.
            Execute("INSERT INTO UserProfiles (UserName, BankId, Status, MerchantRefId, FBToken, Lang) VALUES (@name, 1, 1, @merchantRefId, @token, 'ar')",
                new { name = Unique("merchant user "), merchant.MerchantRefId, token });
            string outbox = Path.GetTempFileName();

            PushNotificationRes response;
            // The push stub runs only for this call, and writes the pushes it gets into the outbox
            // file.
            using (PushStandIn.Start(PushStandIn.DefaultPrefix, outbox))
            {
                response = service.PushNotification(new PushNotificationReq
                {
                    MerchantId = merchant.MerchantId, AmountTrxn = 2500, FormatAmount = "EGP 25.00", FormatAmount_Ar = "25.00 جنيه",
                    From = "01099998888", FromName = "Sender", PWMSTxnId = 9001, NotificationType = 2, DateTimeLocalTrxn = DateTime.Now.ToString("o")
                });
            }

            Assert.Equal(Success, response.MWActionCode);
            // Single requires exactly one push for the notice.
            var push = JObject.Parse(File.ReadAllLines(outbox).Single());
            Assert.Equal(token, (string)push["To"]);
            Assert.Contains("25.00 جنيه", (string)push["Notification"]["body"]);
            Assert.Equal("9001", (string)push["Data"]["transactionId"]);
            // The push carries the ID of the notice row kept for PWMS transaction 9001 and this
            // merchant.
            Assert.Equal((long)push["Data"]["notificationId"], Scalar<long>("SELECT Id FROM UserNotifications WHERE PWMSTransId = 9001 AND MerchantRefId = @merchantRefId", new { merchant.MerchantRefId }));
        }

        [Fact]
        public void ValidatePasswordTakesTheMerchantUsersPasswordAndRefusesAnother()
        {
            var merchant = NewWalletMerchant();
            string userName = Unique("merchantuser");
            // The user is registered for the merchant, so ValidatePassword, given only the
            // merchant ID, checks this user's password.
            var registered = new SOLRANEX.UserManagement.RegisterUser { IsBackgroundTask = true }.ExecuteOperation(new RegisterUserReq
            {
                UserName = userName, Password = "Wa11et!pass", ConfirmPassword = "Wa11et!pass", UserRole = "MerchantAdmin", BankId = 1,
                MerchantRefId = merchant.MerchantRefId
            });
            Assert.Equal(SuccessEnum.Success, registered.Success);

            var right = service.ValidatePassword(new ValidatePasswordReq { MerchantId = merchant.MerchantId, Password = "Wa11et!pass", DateTimeLocalTrxn = DateTime.Now.ToString("o") });
            var wrong = service.ValidatePassword(new ValidatePasswordReq { MerchantId = merchant.MerchantId, Password = "wrong", DateTimeLocalTrxn = DateTime.Now.ToString("o") });

            Assert.Equal(SuccessEnum.Success, right.Success);
            // A wrong password is a BusinessError with the refusal action code.
            Assert.Equal(SuccessEnum.BusinessError, wrong.Success);
            Assert.Equal(Fail, wrong.MWActionCode);
        }
    }
}
