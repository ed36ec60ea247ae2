using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.MerchantMessages;
using Framework.Definitions;
using Newtonsoft.Json;
using SOLRANEX.Services.Transform;
using Stubs.BraroniaTokenization;
using Stubs.Pwms;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    /// <summary>The merchant jobs of part 019 through MerchantManagementService, against the PWMS and Braronia stand-ins.</summary>
    public class MerchantManagementTests : IDisposable
    {
        private const long BankId = 1;
        private readonly MerchantManagementService service = new MerchantManagementService();
        private readonly PwmsHost pwms;
        private readonly BraroniaHost braronia;
        private readonly string pwmsJournal = Path.GetTempFileName();

        public MerchantManagementTests()
        {
            TestServer.Start();
            pwms = PwmsStandIn.Start(PwmsStandIn.DefaultPrefix, pwmsJournal);
            braronia = BraroniaHost.Start();
        }

        public void Dispose()
        {
            pwms.Dispose();
            braronia.Dispose();
            File.Delete(pwmsJournal);
        }

        /// <summary>A logged-in bank user who may approve merchant requests.</summary>
        private static T AsMerchantApprover<T>(T request) where T : Framework.Definitions.Transform.TransformRequestBase
        {
            WithSession(request, BankId);
            Execute("INSERT INTO ApprovalModuleAccesses (PipelineOperation, UserId) VALUES (@operation, @userId)",
                new { operation = (int)PipelineOperations.Merchant, userId = request.CurrentUserId });
            return request;
        }

        private static decimal NewMerchantId()
        {
            return 100000000 + new Random().Next(99999999);
        }

        /// <summary>A new pay-link merchant of the first bank, with a Meeza Digital wallet when a mobile number is given.</summary>
        private static SaveMerchantReq NewMerchant(string walletMobile = null)
        {
            var request = new SaveMerchantReq
            {
                Merchant = new Merchant
                {
                    MerchantId = NewMerchantId(),
                    MerchantName = Unique("Merchant "),
                    BankId = BankId,
                    CategoryCodeId = 5411,
                    CountryId = 818,
                    StateId = 1,
                    Address1 = "1 Nile Street",
                    ContactPersonPhone = "01000000002",
                    IsPayLink = true,
                    IsTahweel = walletMobile != null,
                    IsTerminalsActive = true
                },
                MerchantUserName = Unique("merchant"),
                MerchantUserFullName = "Merchant user",
                MerchantSettlementData = new MerchantSettlement { SettCurrency = "818", SettDuration = 1, SettlementAccountType = (int)SettlementAccountType.IBAN },
                MerchantTransactionLimit = new TransactionLimit { MinTxnAmount = 1, MaxTxnLimit = 10000, DailyLimitAmount = 50000, MonthlyLimitAmount = 500000, MaxTxnCountDay = 100 },
                MerchantMDRListData = new List<MerchantMDR> { new MerchantMDR { MDRType = (int)MDRTypes.PercentageMDR, MDRValue = 1.5m, TerminalTypeId = (int)TerminalTypes.Web } },
                MerchantMDRExpTemplate = new List<MerchantMDRExpTemplate>()
            };
            if (walletMobile != null)
                request.MerchantWalletAccount = new WalletAccount { MobileNumber = walletMobile, IdentificationType = 1, IdentificationNumber = "29001011234567", NationalId = "29001011234567", IsParent = true };
            return request;
        }

        private static string NewMobile()
        {
            return "010" + new Random().Next(10000000, 99999999);
        }

        private static void WaitFor(Func<bool> condition, string what)
        {
            var until = DateTime.Now.AddSeconds(30);
            while (!condition())
            {
                if (DateTime.Now > until)
                    throw new TimeoutException("Waited in vain for " + what);
                Thread.Sleep(200);
            }
        }

        [Fact]
        public void SaveMerchantCreatesAMerchantWithTwoTerminalsAndAWalletThenUpdatesAndDeletesIt()
        {
            string mobile = NewMobile();
            var request = AsMerchantApprover(NewMerchant(mobile));

            var saved = service.SaveMerchant(request);

            Assert.True(saved.Success == SuccessEnum.Success, string.Join(",", saved.Errors ?? new List<string>()));
            var merchant = SOLRANEX.DBHelper.MerchantDBHelper.GetMerchant(saved.MerchantRefId);
            Assert.Equal(request.Merchant.MerchantName, merchant.MerchantName);
            var terminals = SOLRANEX.DBHelper.TerminalDBHelper.GetAllTerminalsByMerchantRefId(saved.MerchantRefId);
            Assert.Equal(new[] { (int)TerminalTypes.Web, (int)TerminalTypes.TerminalQR }, terminals.Select(t => t.TerminalTypeId.GetValueOrDefault()).OrderBy(t => t));
            var wallet = SOLRANEX.DBHelper.WalletAccountDBHelper.GetWalletAccountById(merchant.WalletAccountId.Value);
            Assert.Equal(mobile, wallet.MobileNumber);
            Assert.False(string.IsNullOrEmpty(wallet.MerchantIdTahweel));
            Assert.Equal(MwServerConstants.MobileNumberNotAvailable,
                service.CheckWalletNumber(AsMerchantApprover(new CheckWalletNumberReq { MobileNumber = mobile })).Errors.Single());
            WaitFor(() => Scalar<int>("SELECT COUNT(*) FROM UserProfiles WHERE UserName = @name AND MerchantRefId = @id",
                new { name = request.MerchantUserName, id = saved.MerchantRefId }) == 1, "the merchant's portal user");
            WaitFor(() => SOLRANEX.DBHelper.AMSBalanceDBHelper.GetMerchantAMSBalance(saved.MerchantRefId) != null, "the merchant's balance account");

            var update = AsMerchantApprover(NewMerchant(mobile));
            update.Merchant = merchant;
            update.Merchant.MerchantName = Unique("Renamed ");
            update.MerchantWalletAccount = wallet;
            update.MerchantSettlementData = SOLRANEX.DBHelper.MerchantSettlementDBHelper.GetMerchantSettlement(merchant.SettlementId.Value);
            update.MerchantTransactionLimit = SOLRANEX.DBHelper.TransactionLimitDBHelper.GetTransactionLimit(merchant.TransactionLimitId.Value);
            update.MerchantUserName = null;
            var updated = service.SaveMerchant(update);
            Assert.True(updated.Success == SuccessEnum.Success, string.Join(",", updated.Errors ?? new List<string>()));
            Assert.Equal(update.Merchant.MerchantName, SOLRANEX.DBHelper.MerchantDBHelper.GetMerchant(saved.MerchantRefId).MerchantName);

            var delete = AsMerchantApprover(new SaveMerchantReq { Merchant = SOLRANEX.DBHelper.MerchantDBHelper.GetMerchant(saved.MerchantRefId) });
            delete.Merchant.IsDeleted = true;
            var deleted = service.SaveMerchant(delete);
            Assert.True(deleted.Success == SuccessEnum.Success, string.Join(",", deleted.Errors ?? new List<string>()));
            Assert.Null(SOLRANEX.DBHelper.MerchantDBHelper.GetMerchant(saved.MerchantRefId));
            Assert.Equal(0, Scalar<int>("SELECT COUNT(*) FROM Terminals t JOIN TerminalMerchants tm ON tm.NodeId = t.NodeId WHERE tm.MerchantRefId = @id AND t.IsDeleted = 0", new { id = saved.MerchantRefId }));
            Assert.Null(service.CheckWalletNumber(AsMerchantApprover(new CheckWalletNumberReq { MobileNumber = mobile })).Errors);
        }

        [Fact]
        public void AMerchantWithoutANameIsRefused()
        {
            var request = AsMerchantApprover(NewMerchant());
            request.Merchant.MerchantName = " ";

            var response = service.SaveMerchant(request);

            Assert.Equal(SuccessEnum.BusinessError, response.Success);
            Assert.Equal(MwServerConstants.InvalidMerchantName, response.Errors.Single());
        }

        [Fact]
        public void AMakerWithoutApprovalRightsIsHeldInTheApprovalPipeline()
        {
            var request = WithSession(NewMerchant(), BankId);

            var response = service.SaveMerchant(request);

            Assert.True(response.IsSubmittedForApproval);
            Assert.Equal((int)PipelineOperations.Merchant, Scalar<int>("SELECT OperationType FROM ApprovalPipelines WHERE Id = @id", new { id = response.PipelineId }));
            Assert.Null(SOLRANEX.DBHelper.MerchantDBHelper.GetMerchantByMerchantName(request.Merchant.MerchantName, BankId));
        }
    }
}
