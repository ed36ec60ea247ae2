/*
 * These tests drive the Entity Framework unit of work against the live test database. The first
 * test builds a wallet account, a merchant and a terminal linked to that merchant, commits them
 * together and reads them back through the separate DB helper classes. It then opens a fresh unit
 * of work to update the merchant and delete the terminal. The second test checks that a merchant
 * without a name fails at commit as a SOLRANEXSystemException naming that column.
 */
using System;
using System.Threading.Tasks;
using Common.Exceptions;
using SOLRANEX.DBHelper;
using SOLRANEX.EntityDBHelper;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    /// <summary>
    /// The Entity Framework unit of work that SaveMerchant writes merchants through (Cube2_2Entities over MariaDB).
    /// </summary>
    public class UnitOfWorkTests
    {
        [Fact]
        public async Task ACommitInsertsAMerchantWithItsTerminalAndWalletAccountThenUpdatesAndDeletes()
        {
            // The merchant and the terminal share this bank id.
            var bankId = NewBank();
            var uow = new UnitOfWork();
            // The nine-digit random MerchantID makes clashes with rows left by earlier runs
            // unlikely, though not impossible.
            var merchant = new Merchant
            {
                MerchantID = new Random().Next(100000000, 999999999),
                MerchantName = Unique("EF merchant "),
                BankId = bankId,
                CreationDate = DateTime.Now,
                WalletAccount = new WalletAccount { MobileNumber = "01011112222", IdentificationType = 1 }
            };
            var terminal = new Terminal { TerminalId = new Random().Next(10000000, 99999999), Name = "EF terminal", BankId = bankId, Status = 1 };
            // The link refers to the merchant object rather than to a key, so Entity Framework can
            // fill in the merchant's key during the same commit.
            terminal.TerminalMerchants.Add(new TerminalMerchant { Merchant = merchant, IsPrimary = true });
            uow.WalletAccount.Insert(merchant.WalletAccount);
            uow.Merchant.Insert(merchant);
            uow.Terminal.Insert(terminal);
            await uow.Commit();

            // MerchantRefID and WalletAccount.Id are only read after Commit, so the test depends
            // on the commit writing the generated keys back onto these objects.
            var savedMerchant = MerchantDBHelper.GetMerchant(merchant.MerchantRefID);
            Assert.Equal(merchant.MerchantName, savedMerchant.MerchantName);
            Assert.True(merchant.WalletAccount.Id > 0);
            Assert.Equal(merchant.WalletAccount.Id, savedMerchant.WalletAccountId);
            Assert.Equal("01011112222", Scalar<string>("SELECT MobileNumber FROM WalletAccounts WHERE Id = @Id", new { merchant.WalletAccount.Id }));
            Assert.Equal(terminal.TerminalId, TerminalDBHelper.GetTerminal(terminal.NodeId).TerminalId);
            Assert.True(TerminalMerchantDBHelper.GetTerminalMerchantByNodeId(terminal.NodeId, merchant.MerchantRefID).IsPrimary);

            // A later operation: its own unit of work, with the merchant as it maps it from a request.
            var next = new UnitOfWork();
            // This is a new detached Merchant carrying only the fields a request would map, not
            // the tracked instance from the first unit of work.
            next.Merchant.Update(new Merchant { MerchantRefID = merchant.MerchantRefID, MerchantID = merchant.MerchantID, MerchantName = "EF merchant renamed", BankId = bankId, WalletAccountId = merchant.WalletAccount.Id });
            next.Terminal.Delete(terminal.NodeId);
            await next.Commit();

            Assert.Equal("EF merchant renamed", MerchantDBHelper.GetMerchant(merchant.MerchantRefID).MerchantName);
            Assert.Null(TerminalDBHelper.GetTerminal(terminal.NodeId));
        }

        [Fact]
        public async Task ACommitOfAMerchantWithoutNameFailsAsASystemException()
        {
            var uow = new UnitOfWork();
            uow.Merchant.Insert(new Merchant { MerchantID = new Random().Next(100000000, 999999999), BankId = NewBank() });

            // Assert.ThrowsAsync needs exactly this exception type, so a subclass or a raw
            // database exception fails the test.
            var error = await Assert.ThrowsAsync<SOLRANEXSystemException>(() => uow.Commit());
            Assert.Contains("MerchantName", error.Message);
        }
    }
}
