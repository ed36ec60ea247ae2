/*
 * Exercises SysPrefrenceService against the test database and a running server: fetching and
 * saving preferences, the keep-alive call, and reading and switching maintenance mode and per-bank
 * settlement mode. Each test inserts the rows it needs through TestDatabase helpers and calls the
 * service with a fresh logged-in session. It then checks both the response and the ConfParameters
 * rows. Tests that change a shared parameter record its earlier value and put it back in a finally
 * block, reloading the configuration so later tests read the restored value. Mode changes sent to
 * PWMS are checked by starting a host that writes each request as a JSON line to a temp journal
 * file, then polling that file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.SysPrefrencesMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Definitions.Transform;
using Framework.Manager;
using Newtonsoft.Json.Linq;
using SOLRANEX.Services.Transform;
using Stubs.Pwms;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    public class SysPrefrenceTests
    {
        /// <summary>
        /// xUnit builds a new class instance for every test method, so each test gets its own
        /// service object.
        /// </summary>
        private readonly SysPrefrenceService service = new SysPrefrenceService();

        public SysPrefrenceTests()
        {
            // Runs before every test, because of the per-test instance; the service calls need the
            // host's configuration and caches loaded.
            TestServer.Start();
        }

        private static long NewBankId()
        {
            // Random.Next(100000) yields 0 to 99999, so ids fall between 700000 and 799999; no
            // Banks row is made, and the preference tests only key on this BankId.
            return 700000 + new Random().Next(100000);
        }

        /// <summary>A bank of the Banks table, known to the server, whose settlement mode parameter has the given value.</summary>
        private static long NewBankInSettlementMode(string settlementMode)
        {
            long bankId = NewBank("Settlement test bank");
            // Adds the bank-level IsSettlementMode row that SettlementMode below reads back, with
            // the given text as its value.
            Execute("INSERT INTO ConfParameters (BankId, ParamKey, ParamValue, IsSystem, IsEncrypted) VALUES (@bankId, 'IsSettlementMode', @settlementMode, 0, 0)", new { bankId, settlementMode });
            // Re-initialises the server after the insert so its loaded state includes the new
            // bank; the reload that follows makes the configuration read the new parameter row.
            MWServer.Instance.InitMWServer(AppDomain.CurrentDomain.BaseDirectory);
            SysConfigurationManager.ReloadAllConfParameters();
            return bankId;
        }

        private static string SettlementMode(long bankId)
        {
            // Returns the raw stored string, so callers compare text: the service writes 'True'
            // (bool.ToString), while rows made here hold 'true' or 'false'.
            return Scalar<string>("SELECT ParamValue FROM ConfParameters WHERE BankId = @bankId AND ParamKey = 'IsSettlementMode'", new { bankId });
        }

        private static void RemoveSettlementMode(long bankId)
        {
            // Deletes only the parameter row and reloads; the Banks row made by NewBank stays.
            Execute("DELETE FROM ConfParameters WHERE BankId = @bankId AND ParamKey = 'IsSettlementMode'", new { bankId });
            SysConfigurationManager.ReloadAllConfParameters();
        }

        private static string MaintenanceMode()
        {
            // BankId IS NULL selects the system-wide row, not a bank's own value.
            return Scalar<string>("SELECT ParamValue FROM ConfParameters WHERE ParamKey = 'MaintenanceMode' AND BankId IS NULL");
        }

        private static UpdateSystemModeExternalReq ExternalRequest(bool systemModeValue, long bankId)
        {
            // TxnDateTime is local time as fourteen digits (year, month, day, hour, minute,
            // second) with no separators.
            var request = new UpdateSystemModeExternalReq { SystemModeValue = systemModeValue, BankId = bankId, TxnDateTime = DateTime.Now.ToString("yyyyMMddHHmmss") };
            // The signed text, for true, reads SystemModeValue=True&TxnDateTime=... because
            // bool.ToString gives True; BankId is not part of it, but changing either signed field
            // after signing breaks the HMAC, which the wrong-HMAC test relies on.
            string data = "SystemModeValue=" + systemModeValue + "&TxnDateTime=" + request.TxnDateTime;
            // The key is read from the system-level parameter, so the test signs with the same
            // value the server holds in its configuration.
            string key = Scalar<string>("SELECT ParamValue FROM ConfParameters WHERE ParamKey = 'UpdateSystemModeExternalSecretKey' AND BankId IS NULL");
            // HMAC-SHA256 over the UTF-8 text, hex-encoded as two upper-case digits per byte (0x0A
            // becomes 0A), giving a 64-character string.
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key)))
                request.HMac = string.Concat(hmac.ComputeHash(Encoding.UTF8.GetBytes(data)).Select(b => b.ToString("X2")));
            return request;
        }

        /// <summary>Waits until the PWMS journal holds a ChangeSystemMode request that matches; returns that request.</summary>
        private static JObject WaitForChangeSystemMode(string journalFile, Func<JObject, bool> matches)
        {
            // Polls for up to 60 seconds, rereading the whole journal every 200 ms, because the
            // request may reach the journal after the service call has returned.
            var clock = Stopwatch.StartNew();
            while (clock.Elapsed < TimeSpan.FromSeconds(60))
            {
                // Each journal line is one JSON object with Action and Request; only
                // ChangeSystemMode entries are kept, and the first Request the predicate accepts
                // is returned.
                var request = File.ReadAllLines(journalFile).Select(JObject.Parse)
                    .Where(line => (string)line["Action"] == "ChangeSystemMode").Select(line => (JObject)line["Request"])
                    .FirstOrDefault(matches);
                if (request != null)
                    return request;
                Thread.Sleep(200);
            }
            // Fails the calling test when nothing matched within the minute.
            throw new TimeoutException("No matching ChangeSystemMode request reached the PWMS stand-in.");
        }

        [Fact]
        public void FetchMakesTheDefaultPreferenceOfABankOnceAndNeedsABank()
        {
            // A new bank id with no preference row, so the first Fetch must create one.
            long bankId = NewBankId();

            var first = service.Fetch(WithSession(new FetchSysPrefrenceReq { BankId = bankId }));
            var second = service.Fetch(WithSession(new FetchSysPrefrenceReq { BankId = bankId }));
            // No BankId at all: the service must refuse the request rather than make a preference.
            var noBank = service.Fetch(WithSession(new FetchSysPrefrenceReq()));

            Assert.Equal(SuccessEnum.Success, first.Success);
            Assert.True(first.Prefrence.Id > 0);
            // Defaults of a created preference are a threshold of 10 and count-based activity.
            Assert.Equal(10m, first.Prefrence.ActivityTransactionThreshold);
            Assert.True(first.Prefrence.ActivityIsCount);
            Assert.Equal(first.Prefrence.Id, second.Prefrence.Id);
            // Exactly one row after two fetches shows the second Fetch read the row the first made
            // instead of adding another.
            Assert.Equal(1, Scalar<int>("SELECT COUNT(*) FROM SystemPrefrences WHERE BankId = @bankId", new { bankId }));
            Assert.Equal(SuccessEnum.SystemException, noBank.Success);
            Assert.Equal(MwServerConstants.InvalidRequest, noBank.Errors.Single());
        }

        [Fact]
        public void SaveAddsAPreferenceAndUpdatesItByItsId()
        {
            long bankId = NewBankId();
            // Id is left at 0, so the first Save adds a row.
            var preference = new SystemPrefrence { BankId = bankId, ActivityTransactionThreshold = 25.5m, ActivityIsCount = false, DateFrom = DateTime.Today.AddDays(-7), DateTo = DateTime.Today };

            var added = service.Save(WithSession(new SaveSysPrefrenceReq { SystemPrefrence = preference }));
            // Copying the returned id onto the same object turns the second Save into an update of
            // that row; the ids must match afterwards, and only the threshold changes, from 25.5
            // to 40.
            preference.Id = (int)added.SysPrefrenceId;
            preference.ActivityTransactionThreshold = 40m;
            var updated = service.Save(WithSession(new SaveSysPrefrenceReq { SystemPrefrence = preference }));
            var fetched = service.Fetch(WithSession(new FetchSysPrefrenceReq { BankId = bankId })).Prefrence;

            Assert.Equal(SuccessEnum.Success, added.Success);
            Assert.True(added.SysPrefrenceId > 0);
            Assert.Equal(added.SysPrefrenceId, updated.SysPrefrenceId);
            Assert.Equal(preference.Id, fetched.Id);
            Assert.Equal(40m, fetched.ActivityTransactionThreshold);
            Assert.False(fetched.ActivityIsCount);
            // DateFrom survives both saves unchanged, one week before today.
            Assert.Equal(DateTime.Today.AddDays(-7), fetched.DateFrom);
        }

        [Fact]
        public void KeepSystemAliveAnswersWithoutASessionEvenInMaintenanceMode()
        {
            string maintenanceBefore = MaintenanceMode();
            // Maintenance mode is turned on to show that KeepSystemAlive is not blocked by it.
            SetSystemParameter(ConfParameterConstants.MaintenanceMode, "true");
            try
            {
                // A bare TransformRequestBase carries no session or user, so success shows the
                // call needs neither.
                Assert.Equal(SuccessEnum.Success, service.KeepSystemAlive(new TransformRequestBase()).Success);
            }
            finally
            {
                // Restores the earlier text; the reload inside SetSystemParameter applies it.
                SetSystemParameter(ConfParameterConstants.MaintenanceMode, maintenanceBefore);
            }
        }

        [Fact]
        public void GetSystemModeTellsTheMaintenanceModeAndTheSettlementModeOfTheBanks()
        {
            long bankId = NewBankInSettlementMode("true");
            try
            {
                // GetAllBanksSettlementMode asks for every bank's mode; the bank made above must
                // appear under its Banks name.
                var system = service.GetSystemMode(WithSession(new GetSystemModeReq { GetAllBanksSettlementMode = true }));
                // IsWindowsServices with a BankId asks for one bank's mode; IsRunningTransaction
                // is expected to be false for this new bank.
                var ofBank = service.GetSystemMode(WithSession(new GetSystemModeReq { IsWindowsServices = true, BankId = bankId }));

                Assert.Equal(SuccessEnum.Success, system.Success);
                // bool.Parse accepts both 'true' and 'True', so the stored text's case does not
                // matter here.
                Assert.Equal(bool.Parse(MaintenanceMode()), system.IsMaintenanceMode);
                var bankMode = system.BanksSettlementModes.Single(m => m.bankId == bankId);
                Assert.Equal("Settlement test bank", bankMode.bankName);
                Assert.True(bankMode.IsSettlementMode);
                Assert.Equal(SuccessEnum.Success, ofBank.Success);
                Assert.True(ofBank.IsSettlementMode);
                Assert.False(ofBank.IsRunningTransaction);
            }
            finally
            {
                // Removes the bank's parameter even when an assertion above failed.
                RemoveSettlementMode(bankId);
            }
        }

        [Fact]
        public void UpdateSystemModeTurnsMaintenanceModeOnAndTellsPwms()
        {
            string maintenanceBefore = MaintenanceMode();
            // GetTempFileName creates an empty file, so the journal exists before the host writes
            // to it.
            string journal = Path.GetTempFileName();
            // The finally block inside the using restores maintenance mode before the host is
            // disposed.
            using (PwmsStandIn.Start(PwmsStandIn.DefaultPrefix, journal))
            {
                try
                {
                    var response = service.UpdateSystemMode(WithSession(new UpdateSystemModeReq { SystemModeValue = true }));

                    Assert.Equal(SuccessEnum.Success, response.Success);
                    // The service stores the bool as 'True', so the comparison is on that exact
                    // text.
                    Assert.Equal("True", MaintenanceMode());
                    Assert.True(service.GetSystemMode(WithSession(new GetSystemModeReq())).IsMaintenanceMode);
                    // The maintenance request sent to PWMS has IsMaintenanceMode true and leaves
                    // IsSettlementMode null, as no bank is named in the call.
                    var sent = WaitForChangeSystemMode(journal, r => (bool?)r["IsMaintenanceMode"] == true);
                    Assert.Equal(JTokenType.Null, sent["IsSettlementMode"].Type);
                }
                finally
                {
                    SetSystemParameter(ConfParameterConstants.MaintenanceMode, maintenanceBefore);
                }
            }
        }

        [Fact]
        public void TheTwoSystemModesExcludeEachOther()
        {
            // The bank starts in settlement mode, which must block turning maintenance mode on.
            long bankId = NewBankInSettlementMode("true");
            string maintenanceBefore = MaintenanceMode();
            try
            {
                // Refused with InvalidUpdateMaintenanceMode, and the stored maintenance value
                // stays as it was.
                var maintenance = service.UpdateSystemMode(WithSession(new UpdateSystemModeReq { SystemModeValue = true, BankId = bankId }));

                Assert.Equal(SuccessEnum.BusinessError, maintenance.Success);
                Assert.Equal(MwServerConstants.InvalidUpdateMaintenanceMode, maintenance.Errors.Single());
                Assert.Equal(maintenanceBefore, MaintenanceMode());

                // Reverse case: settlement is off for the bank and maintenance is on system-wide,
                // so turning settlement on through the signed external call must fail and leave
                // the row at 'false'.
                Execute("UPDATE ConfParameters SET ParamValue = 'false' WHERE BankId = @bankId AND ParamKey = 'IsSettlementMode'", new { bankId });
                SetSystemParameter(ConfParameterConstants.MaintenanceMode, "true");
                var settlement = service.UpdateSystemModeExternal(ExternalRequest(true, bankId));

                Assert.Equal(SuccessEnum.BusinessError, settlement.Success);
                Assert.Equal(MwServerConstants.InvalidUpdateSettlementMode, settlement.Errors.Single());
                Assert.Equal("false", SettlementMode(bankId));
            }
            finally
            {
                // Both modes are put back: maintenance to its earlier text, and the bank's
                // settlement row removed.
                SetSystemParameter(ConfParameterConstants.MaintenanceMode, maintenanceBefore);
                RemoveSettlementMode(bankId);
            }
        }

        [Fact]
        public void UpdateSystemModeExternalWithTheRightHmacTurnsTheBankSettlementModeOnAndTellsPwms()
        {
            // Uses bank 1, whose IsSettlementMode row must read 'false' before the test; the first
            // assertion fails at once otherwise.
            const long bankId = 1;
            Assert.Equal("false", SettlementMode(bankId));
            string journal = Path.GetTempFileName();
            try
            {
                using (var pwms = PwmsStandIn.Start(PwmsStandIn.DefaultPrefix, journal))
                {
                    var response = service.UpdateSystemModeExternal(ExternalRequest(true, bankId));

                    Assert.Equal(SuccessEnum.Success, response.Success);
                    Assert.Equal("True", SettlementMode(bankId));
                    // Waits for the PWMS request naming this bank; it must carry IsSettlementMode
                    // true, and the host's own mode table must show the change.
                    var sent = WaitForChangeSystemMode(journal, r => (long?)r["BankId"] == bankId);
                    Assert.True((bool)sent["IsSettlementMode"]);
                    Assert.True(pwms.Modes.Get(bankId).SettlementMode);
                }
            }
            finally
            {
                // Puts bank 1 back to 'false' and reloads, since this test changes a row it did
                // not create.
                Execute("UPDATE ConfParameters SET ParamValue = 'false' WHERE BankId = @bankId AND ParamKey = 'IsSettlementMode'", new { bankId });
                SysConfigurationManager.ReloadAllConfParameters();
            }
        }

        [Fact]
        public void UpdateSystemModeExternalRefusesAWrongOrMissingHmac()
        {
            long bankId = NewBankInSettlementMode("false");
            try
            {
                var wrong = ExternalRequest(true, bankId);
                // Changing TxnDateTime after signing makes the HMAC no longer match the signed
                // text.
                wrong.TxnDateTime = "20000101000000";
                var missing = ExternalRequest(true, bankId);
                // A request with no HMAC at all.
                missing.HMac = null;

                foreach (var request in new[] { wrong, missing })
                {
                    var response = service.UpdateSystemModeExternal(request);
                    Assert.Equal(SuccessEnum.NotAuthorized, response.Success);
                    Assert.Equal(MwServerConstants.NotAuthorized, response.Errors.Single());
                }
                // Neither refused request changed the stored mode.
                Assert.Equal("false", SettlementMode(bankId));
            }
            finally
            {
                RemoveSettlementMode(bankId);
            }
        }
    }
}
