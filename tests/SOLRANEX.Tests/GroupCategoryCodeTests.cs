/*
 * These xUnit tests drive GroupCategoryCodeService through its requests and check both the
 * responses and, in places, the database rows directly through Scalar. Every test creates its own
 * bank with NewBank, so data left by other tests cannot match its filters. The SaveGroup and
 * SaveCodes helpers wrap requests in WithSession. NewCategoryCodes inserts the reference codes
 * that the code-group tests need and reloads the cache so the service sees them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.GroupCategoryCodeMessages;
using Framework.Definitions;
using Framework.Manager;
using SOLRANEX.Services.Transform;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    /// <summary>A bank's groups of merchant category codes, with the codes and the gateway accounts of each group.</summary>
    public class GroupCategoryCodeTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so each test gets its own
        /// service object.
        /// </summary>
        private readonly GroupCategoryCodeService service = new GroupCategoryCodeService();

        public GroupCategoryCodeTests()
        {
            // Runs in the constructor, so it is called once before every test.
            TestServer.Start();
        }

        /// <summary>Merchant category codes are reference data that the program reads into its cache.</summary>
        private static int[] NewCategoryCodes(int count)
        {
            // Each of the count inserts gets a random six-character name and reads back its new
            // key with LAST_INSERT_ID; for example, count 4 gives four rows and four ids.
            var ids = Enumerable.Range(0, count)
                .Select(i => Scalar<int>("INSERT INTO MerchantCategoryCodes (CatName) VALUES (@name); SELECT LAST_INSERT_ID();", new { name = "Category " + Guid.NewGuid().ToString("N").Substring(0, 6) }))
                .ToArray();
            // ToArray has already run the lazy Select, so all inserts are done before the cache
            // reloads and the reloaded cache holds the new codes.
            CacheManager.Instance.Init();
            return ids;
        }

        /// <summary>
        /// The default name carries a random suffix, so a test can save several groups in one bank
        /// without hitting the duplicate-name refusal. The asserts stop the test at setup if the
        /// save fails.
        /// </summary>
        private long SaveGroup(long bankId, string name = null, int autoSettlementDays = 2)
        {
            var response = service.SaveGroup(WithSession(new SaveGroupReq { BankId = bankId, GroupName = name ?? "Group " + Guid.NewGuid().ToString("N").Substring(0, 8), AutoSettlementDays = autoSettlementDays }));
            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.True(response.Id > 0);
            return response.Id;
        }

        private SaveGroupCodesRes SaveCodes(long bankId, long groupId, params int[] codes)
        {
            // The response is returned unchecked, so callers can assert on a refusal as well as a
            // success.
            return service.SaveGroupCodes(WithSession(new SaveGroupCodesReq { BankId = bankId, GroupId = groupId, GroupCodesIds = codes.ToList() }));
        }

        [Fact]
        public void SaveGroupThenFetchGroupDataReturnsTheGroup()
        {
            long bankId = NewBank();
            long id = SaveGroup(bankId, "Restaurants", 3);

            var response = service.FetchGroupData(WithSession(new FetchGroupDataReq { BankId = bankId, GroupId = id }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Equal(new object[] { "Restaurants", 3, bankId }, new object[] { response.GroupName, response.AutoSettlementDays, response.BankId });
        }

        [Fact]
        public void SaveGroupWithAnIdRenamesTheGroup()
        {
            long bankId = NewBank();
            long id = SaveGroup(bankId, "Before");

            // Setting GroupId makes this save an update; the test then expects the same Id back
            // and the new name and days.
            var response = service.SaveGroup(WithSession(new SaveGroupReq { GroupId = id, BankId = bankId, GroupName = "After", AutoSettlementDays = 5 }));

            Assert.Equal(id, response.Id);
            var group = service.FetchGroupData(WithSession(new FetchGroupDataReq { BankId = bankId, GroupId = id }));
            Assert.Equal("After", group.GroupName);
            Assert.Equal(5, group.AutoSettlementDays);
        }

        [Fact]
        public void FetchBankGroupsReturnsTheGroupsOfTheBankOnly()
        {
            long bankId = NewBank();
            long first = SaveGroup(bankId, "Alpha");
            long second = SaveGroup(bankId, "Beta");
            // Another bank gets a group with the same name, which is accepted because name clashes
            // are checked per bank. The fetch below must leave that group out.
            SaveGroup(NewBank(), "Alpha");

            var response = service.FetchBankGroups(WithSession(new FetchBankGroupsReq { BankId = bankId }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            // The expected ids are in the order the groups were saved.
            Assert.Equal(new[] { first, second }, response.BankGroups.Select(g => g.Id).ToArray());
        }

        [Fact]
        public void SaveGroupRefusesANameTheBankAlreadyUses()
        {
            long bankId = NewBank();
            SaveGroup(bankId, "Fuel");

            var again = service.SaveGroup(WithSession(new SaveGroupReq { BankId = bankId, GroupName = "Fuel" }));

            Assert.Equal(SuccessEnum.BusinessError, again.Success);
            Assert.Equal(MwServerConstants.GroupNameAlreadyExist, again.Errors.Single());
            // One row for the bank shows the refused name added no row.
            Assert.Equal(1, Scalar<int>("SELECT COUNT(*) FROM GroupCategoryCodes WHERE BankId = @bankId", new { bankId }));
        }

        [Fact]
        public void FetchGroupDataRefusesAGroupOfAnotherBank()
        {
            long id = SaveGroup(NewBank());

            // A fresh bank, so the group exists but belongs to a different bank.
            var response = service.FetchGroupData(WithSession(new FetchGroupDataReq { BankId = NewBank(), GroupId = id }));

            Assert.Equal(SuccessEnum.BusinessError, response.Success);
            Assert.Equal(MwServerConstants.GroupNotExistInBank, response.Errors.Single());
        }

        [Fact]
        public void SaveGroupAccountsThenFetchGroupAccountsReturnsTheAccountAndSettings()
        {
            long bankId = NewBank();
            long groupId = SaveGroup(bankId);

            // Only the MiGS account is filled in, so the fetch should return null for the MPGS and
            // CyberSource accounts.
            var saved = service.SaveGroupAccounts(WithSession(new SaveGroupAccountsReq
            {
                BankId = bankId, GroupId = groupId, PayLinkEnabled = true, EnForce3DS = true, SettlementCurrency = 818, NotifyURL = "http://127.0.0.1/notify",
                MiGSAccount = new MiGSAccount { AMAMerchantId = "MIGS-1", AMAUser = "migs-user", AMAAccessCode = "code" }
            }));
            // This request names the bank through CurrentUserBankId, not BankId.
            var fetched = service.FetchGroupAccounts(WithSession(new FetchGroupAccountsReq { GroupId = groupId, CurrentUserBankId = bankId }));

            Assert.Equal(SuccessEnum.Success, saved.Success);
            Assert.Equal(SuccessEnum.Success, fetched.Success);
            Assert.Equal(saved.Id, fetched.Id);
            // MomopayEnable is expected false because the save never set it.
            Assert.Equal(new object[] { true, true, false, 818, "http://127.0.0.1/notify" },
                new object[] { fetched.PayLinkEnabled, fetched.EnForce3DS, fetched.MomopayEnable, fetched.SettlementCurrency, fetched.NotifyURL });
            Assert.Equal("MIGS-1", fetched.MiGSAccount.AMAMerchantId);
            Assert.Null(fetched.MPGSAccount);
            Assert.Null(fetched.CyberSourceAccount);
        }

        [Fact]
        public void SaveGroupAccountsAgainWithoutTheIdUpdatesTheGroupsRecord()
        {
            long bankId = NewBank();
            long groupId = SaveGroup(bankId);

            var first = service.SaveGroupAccounts(WithSession(new SaveGroupAccountsReq { BankId = bankId, GroupId = groupId, NotifyURL = "http://127.0.0.1/first" }));
            // The second save carries no record Id, yet the service must find the group's existing
            // record: the Ids match and the row count stays at one.
            var second = service.SaveGroupAccounts(WithSession(new SaveGroupAccountsReq { BankId = bankId, GroupId = groupId, NotifyURL = "http://127.0.0.1/second" }));

            Assert.Equal(SuccessEnum.Success, second.Success);
            Assert.Equal(first.Id, second.Id);
            Assert.Equal(1, Scalar<int>("SELECT COUNT(*) FROM GroupCategoryCodeAccounts WHERE GroupId = @groupId", new { groupId }));
        }

        [Fact]
        public void SaveGroupCodesThenFetchGroupCodesSplitsTheGroupsCodesFromTheFreeOnes()
        {
            long bankId = NewBank();
            long groupId = SaveGroup(bankId);
            long otherGroupId = SaveGroup(bankId);
            int[] codes = NewCategoryCodes(4);
            // codes[3] belongs to another group of the same bank, so it must be missing from both
            // lists fetched below.
            SaveCodes(bankId, otherGroupId, codes[3]);

            var first = SaveCodes(bankId, groupId, codes[0], codes[1]);
            // This save swaps codes[0] for codes[2] and keeps codes[1]; the test expects two Ids
            // from the first save and one from this one.
            var changed = SaveCodes(bankId, groupId, codes[1], codes[2]);
            var fetched = service.FetchGroupCodes(WithSession(new FetchGroupCodesReq { BankId = bankId, GroupId = groupId }));

            Assert.Equal(SuccessEnum.Success, first.Success);
            Assert.Equal(2, first.Ids.Count);
            Assert.Single(changed.Ids);
            // Sorted before comparing because the test does not rely on the order the service
            // returns.
            Assert.Equal(new[] { codes[1], codes[2] }, fetched.BankGroupCategoryCodes.Select(c => c.Id).OrderBy(c => c).ToArray());
            // The free list should include codes[0], released by the second save, and leave out
            // codes[1] (this group's) and codes[3] (the other group's).
            var free = fetched.MerchantCategoryCodes.Select(c => c.Id).ToList();
            Assert.Contains(codes[0], free);
            Assert.DoesNotContain(codes[1], free);
            Assert.DoesNotContain(codes[3], free);
        }

        [Fact]
        public void SaveGroupCodesRefusesACodeThatAnotherGroupOfTheBankHolds()
        {
            long bankId = NewBank();
            long groupId = SaveGroup(bankId);
            long otherGroupId = SaveGroup(bankId);
            int[] codes = NewCategoryCodes(2);
            SaveCodes(bankId, otherGroupId, codes[0]);

            // codes[1] is free and listed first, yet the count of zero below shows the whole
            // request was refused and none of it was saved.
            var refused = SaveCodes(bankId, groupId, codes[1], codes[0]);

            Assert.Equal(SuccessEnum.BusinessError, refused.Success);
            Assert.Equal(MwServerConstants.CategoryCodesMustNotDuplicated, refused.Errors.Single());
            Assert.Equal(0, Scalar<int>("SELECT COUNT(*) FROM GroupCategoryCodeRelations WHERE GroupId = @groupId", new { groupId }));
        }
    }
}
