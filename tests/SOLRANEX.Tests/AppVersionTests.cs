/*
 * Tests AppVersionService against a running test server. Each test saves application versions
 * through the service, then reads them back with Fetch, FetchAll or Search, or assigns one to a
 * terminal and checks the Terminals row with direct SQL through TestDatabase. The constructor
 * calls TestServer.Start before every test, since xUnit builds a new instance of the class for
 * each test. Version numbers and bank ids carry random parts, so the filtering assertions can
 * expect only this test's rows under a bank, and every request is wrapped by WithSession.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.DbPropertyLayer;
using Common.Message.AppVersionMessages;
using Framework.Definitions;
using SOLRANEX.Services.Transform;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    public class AppVersionTests
    {
        private readonly AppVersionService service = new AppVersionService();

        public AppVersionTests()
        {
            TestServer.Start();
        }

        /// <summary>
        /// Saves a version without an Id, so it becomes a new row, for the given bank (none by
        /// default) and terminal type 102. It asserts success and a positive id, and that id is the
        /// key the other tests fetch, search and assign by. The bytes {1, 2, 3} are what the fetch
        /// test compares.
        /// </summary>
        private long Save(string versionNo, long? bankId = null, int terminalTypeId = 102)
        {
            var response = service.Save(WithSession(new SaveAppVersionReq
            {
                AppVersion = new ApplicationVersion
                {
                    VersionNo = versionNo, ApplicationFile = versionNo + ".apk", VersionGuid = Guid.NewGuid(),
                    UploadDate = DateTime.Now, VersionDate = DateTime.Now, VersionMd5 = "md5", BankId = bankId,
                    TerminalType_Id = terminalTypeId, ApplicationData = new byte[] { 1, 2, 3 }
                }
            }));
            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.True(response.AppVesionId > 0);
            return response.AppVesionId;
        }

        private ApplicationVersion Fetch(long id)
        {
            // The request takes an int id, so the long id that Save returns is cast down here.
            return service.Fetch(WithSession(new FetchAppVersionReq { AppVersionId = (int)id })).AppVersion;
        }

        [Fact]
        public void SaveThenFetchReturnsTheVersionWithItsTerminalTypeName()
        {
            var id = Save("fetch-" + Guid.NewGuid().ToString("N").Substring(0, 8));

            var response = service.Fetch(WithSession(new FetchAppVersionReq { AppVersionId = (int)id }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Equal(id, response.AppVersion.Id);
            Assert.Equal(new byte[] { 1, 2, 3 }, response.AppVersion.ApplicationData);
            // This passes only where the database names terminal type 102, which Save uses by
            // default, as POS.
            Assert.Equal("POS", response.TerminalTypeName);
        }

        [Fact]
        public void SaveWithAnIdUpdatesTheVersion()
        {
            // Fetching first gives back the full entity with its Id set. Saving it again must then
            // return that same id and change the stored row, not add a new one.
            var version = Fetch(Save("before"));
            version.VersionNo = "after";

            Assert.Equal(version.Id, service.Save(WithSession(new SaveAppVersionReq { AppVersion = version })).AppVesionId);
            Assert.Equal("after", Fetch(version.Id).VersionNo);
        }

        [Fact]
        public void FetchAllReturnsEveryVersionOrThoseOfOneBank()
        {
            // Next(1000) gives 0 to 999, so the banks used here are 7000 to 7999, apart from the
            // 8000 to 8999 of the search test. The exact list asserted below expects this bank to
            // hold only the version saved here.
            long bankId = 7000 + new Random().Next(1000);
            var ofBank = Save("bank-version", bankId);
            var other = Save("other-version");

            var all = service.FetchAll(WithSession(new FetchAllAppVersionReq())).AppVersions.Select(v => (long)v.Id).ToList();
            var byBank = service.FetchAll(WithSession(new FetchAllAppVersionReq { BankId = bankId })).AppVersions.Select(v => (long)v.Id).ToList();

            Assert.Contains(ofBank, all);
            Assert.Contains(other, all);
            Assert.Equal(new List<long> { ofBank }, byBank);
        }

        [Fact]
        public void SearchPagesAndSortsTheVersionsOfABank()
        {
            long bankId = 8000 + new Random().Next(1000);
            Save("1.0", bankId);
            Save("3.0", bankId);
            Save("2.0", bankId);

            // Worked example: the bank holds 1.0, 3.0 and 2.0, which sorted by VersionNo
            // descending give 3.0, 2.0, 1.0. DisplayStart 1 skips one row and DisplayLength 2
            // takes two, so the page is 2.0, 1.0, while TotalCount still counts all 3.
            var response = service.Search(WithSession(new SearchAppVersionReq { BankId = bankId, SortCol = "VersionNo", SortDir = "desc", DisplayStart = 1, DisplayLength = 2 }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Equal(3, response.TotalCount);
            Assert.Equal(new[] { "2.0", "1.0" }, response.AppVersions.Select(v => v.VersionNo).ToArray());
        }

        [Fact]
        public void AssignAppVersionToTerminalsSetsTheUpdateOnEachTerminal()
        {
            var id = Save("assign");
            var node = NewTerminal();

            var response = service.AssignAppVersionToTerminals(WithSession(new AssignAppVersionToTerminalsReq
            {
                AppVersionId = (int)id, IsUpdateNow = true, UpdateStartDate = DateTime.Today,
                UpdateTimeFrom = DateTime.Today.AddHours(1), UpdateTimeTo = DateTime.Today.AddHours(3),
                Terminals = new List<Terminal> { new Terminal { NodeId = node } }
            }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Equal(id, Scalar<long>("SELECT ApplicationVersionId FROM Terminals WHERE NodeId = @node", new { node }));
            // UpdateTimeTo is sent as today at 03:00 but is read back as a TimeSpan, so only the
            // time of day, 3 hours, is expected to be stored.
            Assert.Equal(TimeSpan.FromHours(3), Scalar<TimeSpan>("SELECT UpdateTimeTo FROM Terminals WHERE NodeId = @node", new { node }));
        }

        [Fact]
        public void AssignRefusesAVersionThatDoesNotExistOrNoTerminal()
        {
            // int.MaxValue serves as an id no saved version is expected to have. A terminal is
            // given, so the refusal must come from the missing version and not from an empty list.
            var missing = service.AssignAppVersionToTerminals(WithSession(new AssignAppVersionToTerminalsReq
            {
                AppVersionId = int.MaxValue, Terminals = new List<Terminal> { new Terminal { NodeId = 1 } }
            }));
            Assert.Equal(SuccessEnum.BusinessError, missing.Success);
            Assert.Equal(Common.Constants.BusinessExceptionConstants.AppVersionNotExist, missing.Errors.Single());

            var noTerminal = service.AssignAppVersionToTerminals(WithSession(new AssignAppVersionToTerminalsReq
            {
                AppVersionId = (int)Save("no-terminal"), Terminals = new List<Terminal>()
            }));
            // An empty terminal list is expected to come back as SystemException, not
            // BusinessError, with SeletedTerminalsCount as its only error.
            Assert.Equal(SuccessEnum.SystemException, noTerminal.Success);
            Assert.Equal(Common.Constants.BusinessExceptionConstants.SeletedTerminalsCount, noTerminal.Errors.Single());
        }
    }
}
