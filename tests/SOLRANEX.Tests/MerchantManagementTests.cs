/*
 * Runs MerchantManagementService's merchant jobs against the test database, with a PWMS host and a
 * Braronia host started before each case and disposed after it. Most requests go through
 * AsMerchantApprover so that saves are written at once, while a plain WithSession request shows
 * the approval pipeline instead. Several results appear later in the background (portal user,
 * balance accounts, bulk file validation and saving, order files), so cases poll with WaitFor
 * before asserting. Rows builds uploaded bulk files in the JSON form the portal sends.
 * NewPosTerminal inserts POS terminals directly, because a merchant save creates only the web and
 * QR terminals.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.MerchantMessages;
using Framework.Definitions;
using SOLRANEX.Services.Transform;
using Stubs.BraroniaTokenization;
using Stubs.Pwms;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    /// <summary>The merchant jobs through MerchantManagementService, against the PWMS and Braronia stand-ins.</summary>
    public class MerchantManagementTests : IDisposable
    {
        /// <summary>
        /// The bank of every merchant and bulk file in these cases; the direct terminal insert also
        /// hard-codes bank 1.
        /// </summary>
        private const long BankId = 1;
        private readonly MerchantManagementService service = new MerchantManagementService();
        private readonly PwmsHost pwms;
        private readonly BraroniaHost braronia;
        /// <summary>
        /// The temp file the PWMS host journals its requests to. The R2P case reads it to see what
        /// was sent, and Dispose deletes it.
        /// </summary>
        private readonly string pwmsJournal = Path.GetTempFileName();

        /// <summary>
        /// xUnit makes a new instance per case, so each case gets freshly started hosts and an
        /// empty journal.
        /// </summary>
        public MerchantManagementTests()
        {
            TestServer.Start();
            pwms = PwmsStandIn.Start(PwmsStandIn.DefaultPrefix, pwmsJournal);
            braronia = BraroniaHost.Start();
        }

        /// <summary>
        /// Stops both hosts so the next case can start them on the same prefix, then removes the
        /// journal file.
        /// </summary>
        public void Dispose()
        {
            pwms.Dispose();
            braronia.Dispose();
            File.Delete(pwmsJournal);
        }

        /// <summary>The rows of an uploaded file as the portal sends them: a data contract JSON list of dictionaries.</summary>
        internal static string Rows(params Dictionary<string, object>[] rows)
        {
            // DataContractJsonSerializer writes each Dictionary<string, object> as a list of
            // Key/Value entries rather than as a JSON object, which is the shape the bulk jobs
            // read.
            var serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(List<Dictionary<string, object>>));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, rows.ToList());
                // The text is written and decoded as UTF-8, so non-ASCII values keep their
                // characters.
                return System.Text.Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        internal static void WaitFor(Func<bool> condition, string what)
        {
            // Polls every 200 ms for up to 30 seconds. After each sleep the condition is checked
            // before the deadline, so a condition met just before time runs out still passes. An
            // exception thrown by the condition itself ends the wait at once.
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

            // One save creates the merchant, its terminals and its wallet registration. The portal
            // user and the balance account come later, hence the waits below.
            var saved = service.SaveMerchant(request);

            Assert.True(saved.Success == SuccessEnum.Success, string.Join(",", saved.Errors ?? new List<string>()));
            var merchant = SOLRANEX.DBHelper.MerchantDBHelper.GetMerchant(saved.MerchantRefId);
            Assert.Equal(request.Merchant.MerchantName, merchant.MerchantName);
            var terminals = SOLRANEX.DBHelper.TerminalDBHelper.GetAllTerminalsByMerchantRefId(saved.MerchantRefId);
            // Exactly two terminals, Web and TerminalQR. Their type ids are sorted first so the
            // order in which they were created does not matter.
            Assert.Equal(new[] { (int)TerminalTypes.Web, (int)TerminalTypes.TerminalQR }, terminals.Select(t => t.TerminalTypeId.GetValueOrDefault()).OrderBy(t => t));
            var wallet = SOLRANEX.DBHelper.WalletAccountDBHelper.GetWalletAccountById(merchant.WalletAccountId.Value);
            Assert.Equal(mobile, wallet.MobileNumber);
            Assert.False(string.IsNullOrEmpty(wallet.MerchantIdTahweel));
            Assert.True(saved.WalletRegistered);
            // The wallet is registered against the QR terminal's id.
            Assert.Equal(terminals.Single(t => t.TerminalTypeId == (int)TerminalTypes.TerminalQR).TerminalId, saved.WalletTerminalId);
            // Now that the wallet holds the mobile, CheckWalletNumber refuses the same number with
            // the not-available message.
            Assert.Equal(MwServerConstants.MobileNumberNotAvailable,
                service.CheckWalletNumber(AsMerchantApprover(new CheckWalletNumberReq { MobileNumber = mobile })).Errors.Single());
            WaitFor(() => Scalar<int>("SELECT COUNT(*) FROM UserProfiles WHERE UserName = @name AND MerchantRefId = @id",
                new { name = request.MerchantUserName, id = saved.MerchantRefId }) == 1, "the merchant's portal user");
            WaitFor(() => SOLRANEX.DBHelper.AMSBalanceDBHelper.GetMerchantAMSBalance(saved.MerchantRefId) != null, "the merchant's balance account");

            // The update starts from a fresh request but swaps in the stored merchant, wallet,
            // settlement and limit rows, so every id matches the saved records.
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

            // Deletion is a save of the stored merchant with IsDeleted set. Afterwards GetMerchant
            // returns null, none of the merchant's terminals remains undeleted, and the mobile
            // passes CheckWalletNumber again with null Errors.
            var delete = AsMerchantApprover(new SaveMerchantReq { Merchant = SOLRANEX.DBHelper.MerchantDBHelper.GetMerchant(saved.MerchantRefId) });
            delete.Merchant.IsDeleted = true;
            var deleted = service.SaveMerchant(delete);
            Assert.True(deleted.Success == SuccessEnum.Success, string.Join(",", deleted.Errors ?? new List<string>()));
            Assert.Null(SOLRANEX.DBHelper.MerchantDBHelper.GetMerchant(saved.MerchantRefId));
            // The join through TerminalMerchants counts the merchant's terminals that are not
            // deleted, so zero means the delete reached both of them.
            Assert.Equal(0, Scalar<int>("SELECT COUNT(*) FROM Terminals t JOIN TerminalMerchants tm ON tm.NodeId = t.NodeId WHERE tm.MerchantRefId = @id AND t.IsDeleted = 0", new { id = saved.MerchantRefId }));
            Assert.Null(service.CheckWalletNumber(AsMerchantApprover(new CheckWalletNumberReq { MobileNumber = mobile })).Errors);
        }

        [Fact]
        public void AMerchantWithoutANameIsRefused()
        {
            var request = AsMerchantApprover(NewMerchant());
            // A name made only of whitespace counts as missing.
            request.Merchant.MerchantName = " ";

            var response = service.SaveMerchant(request);

            Assert.Equal(SuccessEnum.BusinessError, response.Success);
            Assert.Equal(MwServerConstants.InvalidMerchantName, response.Errors.Single());
        }

        [Fact]
        public void AMakerWithoutApprovalRightsIsHeldInTheApprovalPipeline()
        {
            // A plain bank session instead of AsMerchantApprover, so the save goes to
            // ApprovalPipelines and no merchant row is written.
            var request = WithSession(NewMerchant(), BankId);

            var response = service.SaveMerchant(request);

            Assert.True(response.IsSubmittedForApproval);
            Assert.Equal((int)PipelineOperations.Merchant, Scalar<int>("SELECT OperationType FROM ApprovalPipelines WHERE Id = @id", new { id = response.PipelineId }));
            Assert.Null(SOLRANEX.DBHelper.MerchantDBHelper.GetMerchantByMerchantName(request.Merchant.MerchantName, BankId));
        }

        /// <summary>Saves a merchant through the job and returns its reference id.</summary>
        private int Save(SaveMerchantReq request)
        {
            // Every save through this helper runs as merchant approver, so the merchant is written
            // at once and MerchantRefId is set. The failure message lists the service's errors.
            var saved = service.SaveMerchant(AsMerchantApprover(request));
            Assert.True(saved.Success == SuccessEnum.Success, string.Join(",", saved.Errors ?? new List<string>()));
            return saved.MerchantRefId;
        }

        /// <summary>An active POS terminal of the merchant (terminals are made by the terminal jobs, not here).</summary>
        private static decimal NewPosTerminal(int merchantRefId, out int nodeId)
        {
            // Next's bound is exclusive, so the terminal id falls between 30000000 and 39999998.
            decimal terminalId = 30000000 + new Random().Next(9999999);
            // The Terminals row is linked to the merchant by its NodeId, not by its TerminalId.
            nodeId = Scalar<int>("INSERT INTO Terminals (TerminalId, Name, BankId, Status, TerminalTypeId, IsDeleted) VALUES (@terminalId, 'POS', 1, 1, 102, 0); SELECT LAST_INSERT_ID();", new { terminalId });
            // The link is marked primary for the merchant.
            Execute("INSERT INTO TerminalMerchants (MerchantRefId, NodeId, IsPrimary) VALUES (@merchantRefId, @nodeId, 1)", new { merchantRefId, nodeId });
            return terminalId;
        }

        [Fact]
        public void TheFetchJobsReadBackAParentWithItsChildAndItsAggregatedSubMerchant()
        {
            var parentRequest = NewMerchant();
            // Three merchants: an aggregator parent, a child linked through MerchantParentId and a
            // sub-merchant linked through AggregatorId. The two links are separate relations.
            parentRequest.Merchant.IsAggregator = true;
            int parent = Save(parentRequest);
            var childRequest = NewMerchant();
            childRequest.Merchant.MerchantParentId = parent;
            int child = Save(childRequest);
            var subRequest = NewMerchant();
            subRequest.Merchant.AggregatorId = parent;
            int sub = Save(subRequest);

            var all = service.FetchAllCustomMerchant(AsMerchantApprover(new FetchAllMerchantReq())).Merchants;
            Assert.Contains(all, m => m.MerchantRefId == child && m.MerchantParentId == parent);
            Assert.Contains(all, m => m.MerchantRefId == sub && m.AggregatorId == parent);

            // Only the AggregatorId link counts here, so the child is not returned.
            var aggregated = service.FetchAllMerchantByAggregatorId(AsMerchantApprover(new FetchMerchantReq { MerchantRefId = parent }));
            Assert.Equal(new[] { sub }, aggregated.Merchants.Select(m => m.MerchantRefId));

            // A merchant user is made by pointing a fresh session user's profile at the parent.
            // FetchChildMerchant then takes the parent from that user, not from the request.
            var merchantUser = WithSession(new FetchMerchantReq(), BankId);
            Execute("UPDATE UserProfiles SET MerchantRefId = @parent WHERE UserId = @id", new { parent, id = merchantUser.CurrentUserId });
            var children = service.FetchChildMerchant(merchantUser);
            // ChildMerchant is a comma-separated string of ids, so it is split before looking for
            // the child.
            Assert.Contains(child.ToString(), children.ChildMerchant.Split(','));
        }

        [Fact]
        public void GetBraroNiaCodeComposesTheMerchantsQrCodeWithItsWallet()
        {
            var request = NewMerchant(NewMobile());
            int merchantRefId = Save(request);

            var code = service.GetBraroNiaCode(AsMerchantApprover(new GetBraroNiaCodeReq { MerchantRefId = merchantRefId }));

            Assert.Equal(SuccessEnum.Success, code.Success);
            string wallet = SOLRANEX.DBHelper.WalletAccountDBHelper.GetWalletAccountById(SOLRANEX.DBHelper.MerchantDBHelper.GetMerchant(merchantRefId).WalletAccountId.Value).MerchantIdTahweel;
            // After the fixed tag, the QR text holds the wallet id's length as two digits and then
            // the id. For example, a 13-character id adds "13" followed by the id.
            Assert.Contains("0016EG.MEEZA.DIGITAL01" + wallet.Length.ToString("D2") + wallet, code.ISOQR);
            // The merchant name is likewise preceded by its length as two digits, so "Shop" would
            // appear as "04Shop".
            Assert.Contains("5204541153038185802EG59" + request.Merchant.MerchantName.Length.ToString("D2") + request.Merchant.MerchantName, code.ISOQR);
            // The code must end with "6304" followed by four upper-case hex digits.
            Assert.Matches("6304[0-9A-F]{4}$", code.ISOQR);
            // MerchantId comes back as the merchant id formatted with no decimal places.
            Assert.Equal(request.Merchant.MerchantId.ToString("0"), code.MerchantId);
        }

        [Fact]
        public void GetBraroNiaCodeRedUPGComposesTheQrCodeOfAUpgMerchant()
        {
            var request = NewMerchant();
            request.Merchant.IsUPG = true;
            // The UPG account carries its own 13-character wallet id, which the QR shows after the
            // tag as "13" plus the id.
            request.UPGAccountData = new UPGAccountData { UPGMerchantId = 700000 + new Random().Next(99999), IsMeezaDigitalEnabled = true, MerchantIdTahweel = "0021099887766" };
            int merchantRefId = Save(request);

            var code = service.GetBraroNiaCodeRedUPG(AsMerchantApprover(new GetBraroNiaCodeRedUPGReq { MerchantRefId = merchantRefId }));

            Assert.Equal(SuccessEnum.Success, code.Success);
            // For a UPG merchant, the code's MerchantId is the UPG merchant id, not the merchant's
            // own id.
            Assert.Equal(request.UPGAccountData.UPGMerchantId.ToString(), code.MerchantId);
            Assert.Contains("0016EG.MEEZA.DIGITAL01130021099887766", code.ISOQR);
        }

        [Fact]
        public void MVisaAccountMakesAnAccountIdFromTheBanksBin()
        {
            var account = service.mVisaAccount(AsMerchantApprover(new mVisaAccountReq { BankId = BankId }));

            Assert.Equal(SuccessEnum.Success, account.Success);
            // The account id is "482710" followed by ten digits, sixteen characters in all.
            Assert.Matches("^482710[0-9]{10}$", account.AccountId);
        }

        [Fact]
        public void TheBalanceSearchesShowTheMerchantsLimitAndItsNegativeBalance()
        {
            var request = NewMerchant();
            request.Merchant.IsSVAAccount = true;
            // The limit of 2500 sent here is stored as 250000 in the balance record, a factor of
            // 100.
            request.MaxBalanceLimit = 2500;
            int merchantRefId = Save(request);
            // Both the balance account and exactly one ShadowBalances row are created in the
            // background.
            WaitFor(() => SOLRANEX.DBHelper.AMSBalanceDBHelper.GetMerchantAMSBalance(merchantRefId) != null
                && Scalar<int>("SELECT COUNT(*) FROM ShadowBalances WHERE MerchantRefId = @merchantRefId", new { merchantRefId }) == 1, "the merchant's balances");

            var balance = service.SearchMerchantBalance(AsMerchantApprover(new SearchMerchantBalanceReq { MerchantRefId = merchantRefId })).MerchantBalances.Single();
            Assert.Equal(250000m, balance.MaxBalanceLimit);

            // Forcing the shadow balance below zero puts the merchant into the negative-balance
            // search. DisplayLength 1000 lets the search reach it among other negative merchants
            // of bank 1.
            Execute("UPDATE ShadowBalances SET CurrentBalance = -500 WHERE MerchantRefId = @merchantRefId", new { merchantRefId });
            var negative = service.SearchMerchantNegativeBalance(AsMerchantApprover(new SearchMerchantNegativeBalanceReq { BankId = BankId, DisplayLength = 1000 }));
            Assert.Contains(negative.MerchantBalances, b => b.MerchantRefId == merchantRefId);
        }

        [Fact]
        public void FetchMerchantBatchReadsABatchOfAMerchantsTerminal()
        {
            int merchantRefId = Save(NewMerchant());
            // The batch row is inserted directly with node 1 and batch 7. The fetch reads it by
            // its own id and reports the merchant's bank.
            long id = Scalar<long>("INSERT INTO TerminalMerchantBatches (NodeId, MerchantRefId, BatchId, Status, OpenDate) VALUES (1, @merchantRefId, 7, 1, NOW(3)); SELECT LAST_INSERT_ID();", new { merchantRefId });

            var batch = service.FetchMerchantBatch(AsMerchantApprover(new FetchMerchantBatchReq { Id = id }));

            Assert.Equal(7m, batch.TerminalMerchantBatch.BatchId);
            Assert.Equal(BankId, batch.BankId);
        }

        [Fact]
        public void ABulkMerchantFileWithOneBadRowSavesTheGoodRowsAndReportsTheBadOne()
        {
            // One valid row template; each copy gets a unique name, and only the bad copy's MCC is
            // changed.
            Func<string, Dictionary<string, object>> row = name => new Dictionary<string, object>
            {
                { "MerchantName", name }, { "MCC", "5411" }, { "CountryId", "818" }, { "CityId", "1" }, { "Address", "2 Nile Street" },
                { "ContactPersonMobile", "01000000003" }, { "BankAccNumber", "EG380019000500000000263180002" }, { "SettlementAccType", "1" },
                { "SettCurrency", "818" }, { "SettDuration", "1" }, { "MinTxnAmnt", "1" }, { "MaxTxnAmnt", "1000" }, { "DailyLimitAmnt", "5000" },
                { "MonthlyLimitAmnt", "50000" }, { "DailyMaxTxnCount", "10" }, { "NotificationMethod", "1" }, { "FullName", "Bulk user" },
                { "PortalLoginUsername", "0" }, { "MerchantStatus", "true" }, { "IsPaylink", "true" }
            };
            var good1 = row(Unique("Bulk "));
            var good2 = row(Unique("Bulk "));
            var bad = row(Unique("Bulk "));
            // A non-numeric MCC fails validation for that row only.
            bad["MCC"] = "not a code";
            var upload = AsMerchantApprover(new ValidateBulkMerchantReq
            {
                Merchants = Rows(good1, bad, good2), FileName = "merchants.csv", FilePath = "/tmp/merchants.csv", BankId = BankId, MerchantCount = 3
            });

            // ValidateBulkMerchant returns a ticket at once and validates in the background. The
            // ReadyToSave status marks the end of validation.
            long masterId = service.ValidateBulkMerchant(upload).TicketId;
            WaitFor(() => SOLRANEX.DBHelper.BulkMerchantMasterDBHelper.GetBulkMerchantMaster(masterId).Status == (int)BulkMerchantMasterStatus.ReadyToSave, "the file's validation");
            // The save request copies the upload's user and session fields by hand instead of
            // going through AsMerchantApprover.
            var save = new SaveBulkMerchantReq { BulkMerchantMasterId = masterId, CurrentUserId = upload.CurrentUserId, SessionId = upload.SessionId };
            Assert.Equal(SuccessEnum.Success, service.SaveBulkMerchant(save).Success);
            // With one invalid row among three, the file ends as SavedWithFailures after saving
            // the two good rows.
            WaitFor(() => SOLRANEX.DBHelper.BulkMerchantMasterDBHelper.GetBulkMerchantMaster(masterId).Status == (int)BulkMerchantMasterStatus.SavedWithFailures, "the file's save");

            Assert.NotNull(SOLRANEX.DBHelper.MerchantDBHelper.GetMerchantByMerchantName((string)good1["MerchantName"], BankId));
            Assert.NotNull(SOLRANEX.DBHelper.MerchantDBHelper.GetMerchantByMerchantName((string)good2["MerchantName"], BankId));
            Assert.Null(SOLRANEX.DBHelper.MerchantDBHelper.GetMerchantByMerchantName((string)bad["MerchantName"], BankId));
            var badRow = SOLRANEX.DBHelper.BulkMerchantDetailsDBHelper.GetBulkMerchantDetails(null, masterId).Single(d => d.MerchantName == (string)bad["MerchantName"]);
            Assert.Equal((int)BulkMerchantDetailsStatus.Invalid, badRow.RecordStatus);
            Assert.Contains("MCC is not valid.", badRow.ValidationMessage);
            // After the file has been saved, a stop request returns SystemException.
            Assert.Equal(SuccessEnum.SystemException, service.StopSaveBulkMerchant(new StopSaveBulkMerchantReq { BulkMerchantMasterId = masterId, CurrentUserId = upload.CurrentUserId, SessionId = upload.SessionId }).Success);
        }

        [Fact]
        public void ABulkRequestToPayFileSendsItsValidRowsToTheWalletHost()
        {
            var merchantRequest = NewMerchant(NewMobile());
            int merchantRefId = Save(merchantRequest);
            int nodeId;
            decimal terminalId = NewPosTerminal(merchantRefId, out nodeId);
            Func<string, string, Dictionary<string, object>> row = (receiver, terminal) => new Dictionary<string, object>
            {
                { "ReceiverId", receiver }, { "TransactionAmount", "25.50" }, { "TipsEnabled", "false" }, { "FixedConvenienceFees", "" },
                { "PercentageConvenienceFees", "" }, { "BillNumber", "B1" }, { "MobileNumber", "" }, { "LoyaltyNumber", "" }, { "CustomerLabel", "" },
                { "TerminalLabel", terminal }, { "PurposeOfTransaction", "" }, { "TransactionReference", "R1" }
            };
            var upload = AsMerchantApprover(new ValidateBulkR2PReq
            {
                R2P = Rows(row("01022223333", terminalId.ToString("0")), row("01022224444", "99999999"), row("01022225555", "T1")),
                FileName = "r2p.csv", FilePath = "/tmp/r2p.csv", MerchantRefId = merchantRefId, R2PCount = 3
            });

            long masterId = service.ValidateBulkR2P(upload).TicketId;
            // Validation ends as Partially_Valid because one of the three rows passes.
            WaitFor(() => SOLRANEX.DBHelper.BulkR2PMasterDBHelper.GetBulkR2PMaster(masterId).Status == (int)MerchantManagementStatus.Partially_Valid, "the file's validation");
            var save = new SaveBulkR2PReq { BulkR2PMasterId = masterId, CurrentUserId = upload.CurrentUserId, SessionId = upload.SessionId };
            Assert.Equal(SuccessEnum.Success, service.SaveBulkR2P(save).Success);
            WaitFor(() => SOLRANEX.DBHelper.BulkR2PMasterDBHelper.GetBulkR2PMaster(masterId).Status == (int)BulkMerchantMasterStatus.Sent, "the requests to pay");

            // Like the save, the details search takes the session fields by hand.
            var details = service.SearchBulkR2PDetails(new SearchBulkR2PDetailsReq { BulkR2PMasterId = masterId, CurrentUserId = upload.CurrentUserId, SessionId = upload.SessionId });
            Assert.Equal(3, details.TotalCount);
            Assert.Equal((int)R2PMasterDetailStatus.Sent, details.BulkR2PDetails.Single(d => d.ReceiverId == "01022223333").RecordStatus);
            Assert.Equal((int)R2PMasterDetailStatus.Invalid, details.BulkR2PDetails.Single(d => d.ReceiverId == "01022224444").RecordStatus);
            Assert.Equal("TerminalLabel not valid.", details.BulkR2PDetails.Single(d => d.ReceiverId == "01022225555").ValidationMessage);
            // The PWMS journal holds a request addressed to the valid receiver, showing that row
            // was sent to the wallet host.
            Assert.Contains("\"To\":\"01022223333\"", File.ReadAllText(pwmsJournal));
            Assert.Equal(SuccessEnum.SystemException, service.StopSaveBulkR2P(new StopSaveBulkR2PReq { BulkR2PMasterId = masterId, CurrentUserId = upload.CurrentUserId, SessionId = upload.SessionId }).Success);
        }

        [Fact]
        public void SendR2PAsksAWalletToPayAndIsRefusedForTheMerchantsOwnWallet()
        {
            string mobile = NewMobile();
            int merchantRefId = Save(NewMerchant(mobile));
            int nodeId;
            NewPosTerminal(merchantRefId, out nodeId);

            // TerminalNodeId takes the terminal's NodeId, not its terminal number.
            var sent = service.SendR2P(AsMerchantApprover(new SendR2PReq { MerchantRefId = merchantRefId, TerminalNodeId = nodeId, ReceiverMobileNumber = "01055556666", TxnAmount = 40 }));
            // Asking the merchant's own wallet mobile to pay is refused.
            var own = service.SendR2P(AsMerchantApprover(new SendR2PReq { MerchantRefId = merchantRefId, TerminalNodeId = nodeId, ReceiverMobileNumber = mobile, TxnAmount = 40 }));

            Assert.Equal(SuccessEnum.Success, sent.Success);
            Assert.NotEqual(SuccessEnum.Success, own.Success);
            Assert.Contains("own wallet", own.Errors.Single());
        }

        [Fact]
        public void ABulkOrderFileWithAnUnknownTerminalFailsWithItsErrorFile()
        {
            int merchantRefId = Save(NewMerchant());
            string csv = Path.GetTempFileName();
            // A CSV with a header and one order for terminal id 99999998, which the merchant was
            // never given.
            File.WriteAllText(csv, "TerminalId,PayerName,Amount,Currency,ExpiryDate,MaxNumberOfPayment,Message,NotificationMethod,NotificationValue,ReferenceNumber,RedirectURL\n"
                + "99999998,Payer,100,818,,1,Order,1,01012345678,REF1,\n");
            // A unique file name, so the search finds this upload only.
            string fileName = Unique("orders") + ".csv";
            var upload = AsMerchantApprover(new Common.Message.MerchantMessages.InvoiceCloudMessages.SaveBulkOrderUploadFileReq
            {
                FileName = fileName, FilePath = csv, MerchantRefID = merchantRefId, FileDescription = "Orders", TotalNumberOfOrders = 1
            });

            Assert.Equal(SuccessEnum.Success, service.SaveBulkOrderUploadFile(upload).Success);
            var search = new Common.Message.MerchantMessages.InvoiceCloudMessages.SearchBulkOrderUploadFileReq
            {
                MerchantRefId = merchantRefId, FileName = fileName, DisplayLength = 10, CurrentUserId = upload.CurrentUserId, SessionId = upload.SessionId
            };
            // The order file is processed in the background, so the case waits until the search
            // shows the file as Failed.
            WaitFor(() => service.SearchBulkOrderUploadFile(search).BulkOrdersUpload.Any(f => f.Status == BulkUploadStatus.Failed.ToString()), "the file's orders");

            var file = service.SearchBulkOrderUploadFile(search).BulkOrdersUpload.Single();
            Assert.Equal(1, file.FaildOrderCount);
            // The error file named by ErrorFilePath records the unknown terminal.
            Assert.Contains("Invalid Terminal Id", File.ReadAllText(file.ErrorFilePath));
            File.Delete(csv);
        }
    }
}
