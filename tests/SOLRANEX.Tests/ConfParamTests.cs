/*
 * Drives ConfParamService against the test database: saving, fetching by id or by key, listing,
 * paged search and reloading the server's cached configuration. Each result is checked in the
 * service's answer and also in the raw ConfParameters rows or in SysConfigurationManager. xUnit
 * runs the constructor once per test, so the shared test server is started before every test.
 * NewKey makes each key unique, so rows left by other tests or earlier runs do not match the ones
 * a test asserts on. Save, SaveNew and Fetch wrap every request in a session with WithSession
 * before the service sees it.
 */
using System;
using System.Linq;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.ConfParamaterMessages;
using Common.Message.CubeMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using SOLRANEX.Services.Transform;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    public class ConfParamTests
    {
        private readonly ConfParamService service = new ConfParamService();

        public ConfParamTests()
        {
            TestServer.Start();
        }

        private static string NewKey()
        {
            // A GUID in N form is 32 hex digits; keeping the first 12 gives keys such as TestParam
            // followed by 12 hex digits.
            return "TestParam" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        private static long NewBankId()
        {
            // Picks a bank id from 600000 to 699999, a range that does not include bank 1, which
            // the search test uses.
            return 600000 + new Random().Next(100000);
        }

        private SaveConfParamRes Save(ConfParameter parameter, bool isFromTemplate = false)
        {
            return service.Save(WithSession(new SaveConfParamReq { ConfParameter = parameter, IsFromTemplate = isFromTemplate }));
        }

        private long SaveNew(string key, string value, long? bankId = null, bool isEncrypted = false)
        {
            var response = Save(new ConfParameter { BankId = bankId, ParamKey = key, ParamValue = value, IsEncrypted = isEncrypted, Description = "test" });
            // SaveNew fails the test at once if the save is not a success or returns no id, so
            // callers can rely on the id it returns.
            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.True(response.Id > 0);
            return response.Id;
        }

        private ConfParameter Fetch(long id)
        {
            return service.Fetch(WithSession(new FetchConfParamReq { Id = id })).ConfParam;
        }

        [Fact]
        public void SaveThenFetchReturnsTheParameterAndTheConfigurationReadsIt()
        {
            string key = NewKey();
            long bankId = NewBankId();

            var id = SaveNew(key, "value-1", bankId);
            var response = service.Fetch(WithSession(new FetchConfParamReq { Id = id }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Equal(key, response.ConfParam.ParamKey);
            Assert.Equal("value-1", response.ConfParam.ParamValue);
            Assert.Equal(bankId, response.ConfParam.BankId);
            // Right after the save, the configuration manager returns the new value for this key
            // and bank, with no reload.
            Assert.Equal("value-1", SysConfigurationManager.GetConfParameterValue(key, bankId));
        }

        [Fact]
        public void AnEncryptedParameterIsStoredEncryptedAndShownMasked()
        {
            string key = NewKey();

            var id = SaveNew(key, "secret-value", isEncrypted: true);

            // The raw column is read with SQL, bypassing the service's masking, to show that the
            // stored value differs from the plain text.
            Assert.NotEqual("secret-value", Scalar<string>("SELECT ParamValue FROM ConfParameters WHERE Id = @id", new { id }));
            // The service returns the mask in place of the value by id, by key and in the full
            // list alike.
            Assert.Equal(MaskData.DefaultMask, Fetch(id).ParamValue);
            Assert.Equal(MaskData.DefaultMask, service.Fetch(WithSession(new FetchConfParamReq { ParamKey = key })).ConfParam.ParamValue);
            Assert.Equal(MaskData.DefaultMask, service.FetchAll(WithSession(new FetchAllConfParamReq())).ConfParameters.Single(p => p.Id == id).ParamValue);
            // Unlike the service, SysConfigurationManager returns the plain value.
            Assert.Equal("secret-value", SysConfigurationManager.GetConfParameterValue(key));
        }

        [Fact]
        public void SavingAnExistingKeyUpdatesItWithItsIdOrFromATemplateAndIsRefusedOtherwise()
        {
            string key = NewKey();
            long bankId = NewBankId();
            var id = SaveNew(key, "first", bankId);

            // The same key and bank without an Id count as a duplicate: the answer is a business
            // error and the stored value stays first.
            var duplicate = Save(new ConfParameter { BankId = bankId, ParamKey = key, ParamValue = "duplicate" });
            Assert.Equal(SuccessEnum.BusinessError, duplicate.Success);
            Assert.Equal("This param is already exist.", duplicate.Errors.Single());
            Assert.Equal("first", Fetch(id).ParamValue);

            // With its Id given, the save updates that row and returns the same id.
            Assert.Equal(id, Save(new ConfParameter { Id = id, BankId = bankId, ParamKey = key, ParamValue = "second", Description = "changed" }).Id);
            Assert.Equal("second", Fetch(id).ParamValue);
            Assert.Equal("changed", Fetch(id).Description);

            // From a template, the same key and bank without an Id update the existing row instead
            // of being refused; the count of 1 shows no second row was added.
            Assert.Equal(id, Save(new ConfParameter { BankId = bankId, ParamKey = key, ParamValue = "template" }, isFromTemplate: true).Id);
            Assert.Equal("template", Fetch(id).ParamValue);
            Assert.Equal(1, Scalar<int>("SELECT COUNT(*) FROM ConfParameters WHERE ParamKey = @key", new { key }));
        }

        [Fact]
        public void SaveRefusesTheSystemModeKeysAndARequestWithoutParameter()
        {
            // Joins the count and the values, in id order, into one string, so any insert into or
            // change to the two mode rows alters it.
            const string modeRows = "SELECT CONCAT(COUNT(*), ':', GROUP_CONCAT(ParamValue ORDER BY Id)) FROM ConfParameters WHERE ParamKey IN ('MaintenanceMode', 'IsSettlementMode')";
            string modesBefore = Scalar<string>(modeRows);

            foreach (var key in new[] { ConfParameterConstants.MaintenanceMode, ConfParameterConstants.IsSettlementMode })
            {
                var refused = Save(new ConfParameter { ParamKey = key, ParamValue = "true" });
                Assert.Equal(SuccessEnum.BusinessError, refused.Success);
                Assert.Equal(MwServerConstants.InvalidUpdateSystemMode, refused.Errors.Single());
            }
            // A request with no ConfParameter is a system exception, not a business error.
            var empty = service.Save(WithSession(new SaveConfParamReq()));

            Assert.Equal(SuccessEnum.SystemException, empty.Success);
            Assert.Equal(MwServerConstants.InvalidRequest, empty.Errors.Single());
            // Compared after all the refusals, to show neither mode key was written.
            Assert.Equal(modesBefore, Scalar<string>(modeRows));
        }

        [Fact]
        public void FetchAllReturnsEveryParameter()
        {
            var id = SaveNew(NewKey(), "in-all");

            var response = service.FetchAll(WithSession(new FetchAllConfParamReq()));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Equal("in-all", response.ConfParameters.Single(p => p.Id == id).ParamValue);
            // A seeded parameter with no bank is in the list as well, so FetchAll also returns
            // parameters that belong to no bank.
            Assert.Contains(response.ConfParameters, p => p.ParamKey == ConfParameterConstants.PWMSUrl && p.BankId == null);
        }

        [Fact]
        public void FetchByKeyReturnsTheSystemParameterOfThatKey()
        {
            string key = NewKey();
            var id = SaveNew(key, "by-key");

            // No bank id is given, so the key matches the parameter that SaveNew stored without
            // one.
            var response = service.Fetch(WithSession(new FetchConfParamReq { ParamKey = key }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Equal(id, response.ConfParam.Id);
            Assert.Equal("by-key", response.ConfParam.ParamValue);
        }

        [Fact]
        public void FetchWithoutIdOrKeyIsRefused()
        {
            var response = service.Fetch(WithSession(new FetchConfParamReq()));

            Assert.Equal(SuccessEnum.SystemException, response.Success);
            Assert.Equal(BusinessExceptionConstants.InvalidRequest, response.Errors.Single());
        }

        [Fact]
        public void SearchFindsTheParametersOfABankByKeyPagedAndMasked()
        {
            string prefix = NewKey();
            SaveNew(prefix + "A", "a", 1);
            SaveNew(prefix + "B", "b", 1, isEncrypted: true);
            SaveNew(prefix + "C", "c", 1);
            SaveNew(prefix + "D", "d", NewBankId());

            // Three of the four keys have bank 1 and the prefix; D has another bank. Sorted
            // descending they are C, B, A. Starting at index 1 with length 2 gives B, A, while
            // TotalCount still counts all 3.
            var response = service.Search(WithSession(new SearchConfParamReq { BankId = 1, ParamKey = prefix, SortCol = "ParamKey", SortDir = "desc", DisplayStart = 1, DisplayLength = 2 }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Equal(3, response.TotalCount);
            Assert.Equal(new[] { prefix + "B", prefix + "A" }, response.ConfParams.Select(p => p.ParamKey).ToArray());
            // B was saved encrypted, so the search masks its value too.
            Assert.Equal(new[] { MaskData.DefaultMask, "a" }, response.ConfParams.Select(p => p.ParamValue).ToArray());
            // The name comes from the row of bank 1.
            Assert.All(response.ConfParams, p => Assert.Equal("SOLRANEX Bank", p.BankName));
        }

        [Fact]
        public void ReloadCachingMakesTheServerReadChangedParametersAndBanks()
        {
            string key = NewKey();
            SaveNew(key, "before");
            // The update goes straight to the table, past the service, and the new bank is added
            // through NewBank. The next assert shows the old value still served from the cache.
            Execute("UPDATE ConfParameters SET ParamValue = 'after' WHERE ParamKey = @key", new { key });
            long bankId = NewBank("Reload test bank");
            Assert.Equal("before", SysConfigurationManager.GetConfParameterValue(key));

            // LoadConfParam reloads the parameters and LoadMWServer the bank list; after the call
            // both changes are seen.
            var response = service.ReloadCaching(new ReloadCachinRequest { LoadConfParam = true, LoadMWServer = true });

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Equal("after", SysConfigurationManager.GetConfParameterValue(key));
            Assert.Contains(MWServer.Instance.BankFactory.BankList, b => b.Id == bankId);
        }
    }
}
