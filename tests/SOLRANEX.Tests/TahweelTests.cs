/*
 * Tests TahweelService deposits, forced advices and mobile unregistering against a PWMS host that
 * keeps wallet balances and logs each request as a JSON line in a temp journal. Each test gets
 * fresh sender and receiver numbers with wallets opened at 1000 and 0, so balances start at known
 * values. The host is started in the constructor and stopped in Dispose, once per test.
 */
using System;
using System.IO;
using System.Linq;
using Common.Message.TahweelMessages;
using Framework.Definitions;
using Newtonsoft.Json.Linq;
using SOLRANEX.Services.Transform;
using Stubs.Pwms;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    /// <summary>The Tahweel jobs: deposits between mobile wallets, advices and unregistering a mobile at the PWMS host.</summary>
    public class TahweelTests : IDisposable
    {
        private readonly TahweelService service = new TahweelService();
        private readonly string journal = Path.GetTempFileName();
        private readonly PwmsHost pwms;
        /// <summary>
        /// Unique gives the prefix plus ten hex digits of a new Guid, so each test uses wallets no
        /// other test opened.
        /// </summary>
        private readonly string sender = Unique("010");
        private readonly string receiver = Unique("011");

        public TahweelTests()
        {
            TestServer.Start();
            // Started per test because xUnit makes a new instance for each; Dispose stops it.
            pwms = PwmsStandIn.Start(PwmsStandIn.DefaultPrefix, journal);
            pwms.Wallets.Open(sender, 1000m);
            pwms.Wallets.Open(receiver, 0m);
        }

        public void Dispose()
        {
            pwms.Dispose();
        }

        private UnregisterMobileRes Unregister(string mobile)
        {
            // Inserts a scheme row for bank 1 and passes the new row id as TahweelSchemeId; the
            // unregister test expects the host to receive that row's scheme id 3 and TahweelBankId
            // TB01.
            long schemeId = Scalar<long>("INSERT INTO TahweelSchemes (CubeBankId, TahweelBankId, TahweelSchemeId, TahweelSchemeName) VALUES (1, 'TB01', 3, 'Scheme 3'); SELECT LAST_INSERT_ID();");
            return service.UnregisterMobile(WithSession(new UnregisterMobileReq { MobileNumber = mobile, TahweelSchemeId = schemeId, BankId = 1 }, 1));
        }

        [Fact]
        public void DepositMovesTheAmountFromTheSendersWalletToTheReceivers()
        {
            var response = service.Deposit(WithSession(new DepositReq { SenderMobileNumber = sender, ReceiverMobileNumber = receiver, Amount = 250m }, 1));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.True(response.TxnId > 0);
            // 250 moved: the sender goes from 1000 to 750 and the receiver from 0 to 250.
            Assert.Equal(750m, pwms.Wallets.Balance(sender));
            Assert.Equal(250m, pwms.Wallets.Balance(receiver));
        }

        [Fact]
        public void ForceAdviceTellsTheHostOfAnAdviceForItsDeposit()
        {
            int txnId = service.Deposit(WithSession(new DepositReq { SenderMobileNumber = sender, ReceiverMobileNumber = receiver, Amount = 10m }, 1)).TxnId;

            var response = service.ForceAdvice(WithSession(new ForceAdviceReq { OriginalTransactionId = txnId.ToString(), AdviceId = "A1", Amount = 10m, TransactionTypeID = 9 }, 1));

            Assert.Equal(SuccessEnum.Success, response.Success);
            // The advice is the last journal line, written after the deposit's own entry; its
            // TransactionType names the deposit send.
            var advice = File.ReadAllLines(journal).Select(JObject.Parse).Last();
            Assert.Equal("ForceAdvice", (string)advice["Action"]);
            Assert.Equal("DepositSend", (string)advice["Request"]["TransactionType"]);
        }

        [Fact]
        public void UnregisterMobileForgetsTheWalletAtTheHostUnderTheBanksScheme()
        {
            var response = Unregister(receiver);

            Assert.Equal(SuccessEnum.Success, response.Success);
            // A null balance means the host no longer holds the wallet.
            Assert.Null(pwms.Wallets.Balance(receiver));
            var request = File.ReadAllLines(journal).Select(JObject.Parse).Last()["Request"];
            Assert.Equal(3, (int)request["TahweelSchemeID"]);
            Assert.Equal("TB01", (string)request["TahweelBankId"]);
        }

        [Fact]
        public void ADepositToAnUnregisteredMobileIsRefused()
        {
            Unregister(receiver);

            var response = service.Deposit(WithSession(new DepositReq { SenderMobileNumber = sender, ReceiverMobileNumber = receiver, Amount = 100m }, 1));

            Assert.Equal(SuccessEnum.BusinessError, response.Success);
            Assert.Contains(receiver, response.Errors.Single());
            // The refused deposit leaves the sender at its opening 1000, and the error text names
            // the receiver.
            Assert.Equal(1000m, pwms.Wallets.Balance(sender));
        }
    }
}
