/*
 * Drives the maker-checker approval pipeline end to end against a started test server and its
 * database. A request made through a plain WithSession session is held for approval; checkers then
 * fetch, search, approve, reject or bulk-process it, and the tests assert on the rows left behind.
 * Helpers grant user types and module rights by writing UserProfiles and ApprovalModuleAccesses
 * directly. Work finished in the background, by the bulk worker or by balance and batch writes, is
 * observed by polling the database with WaitFor rather than through return values. Each test
 * creates its own rows and names them with Unique.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.ApprovalPipelineMessages;
using Common.Message.CubeMessages;
using Common.Message.MerchantMessages;
using Common.Message.TerminalMessages;
using Common.Message.TransactionMessages;
using Common.Message.UserMessages;
using Framework.Definitions;
using Framework.Definitions.Transform;
using Framework.Manager;
using SOLRANEX.DBHelper;
using SOLRANEX.Services.Cube;
using SOLRANEX.Services.Transform;
using SOLRANEX.Utilities;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    /// <summary>
    /// The checker's side of the approval pipeline through ApprovalPipelineService, the bulk worker
    /// that the host starts, and the operations the pipeline replays.
    /// </summary>
    public class ApprovalPipelineTests
    {
        /// <summary>
        /// xUnit builds a fresh class instance for each test, so each test gets its own service.
        /// The static helpers take the service as a parameter rather than reading this field.
        /// </summary>
        private readonly ApprovalPipelineService service = new ApprovalPipelineService();

        public ApprovalPipelineTests()
        {
            // This runs once per test, because of that per-test construction.
            TestServer.Start();
        }

        /// <summary>
        /// Polls the condition every 250 ms until it returns true, and throws a TimeoutException
        /// naming what once the deadline has passed. With the default 30 seconds that is about 120
        /// checks. The condition is tested before the clock, so a condition that is already true
        /// returns at once. The deadline follows the local clock through DateTime.Now.
        /// </summary>
        private static void WaitFor(Func<bool> condition, string what, int seconds = 30)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > until)
                    throw new TimeoutException("Waited in vain for " + what);
                Thread.Sleep(250);
            }
        }

        /// <summary>A logged-in checker (user type Approver) of the first bank with approval rights on these operations.</summary>
        private static T AsApprover<T>(T request, params PipelineOperations[] rights) where T : TransformRequestBase
        {
            // The user type and rights are written straight to the database after WithSession, so
            // they apply to whichever user WithSession placed in CurrentUserId. The same request
            // object is returned so the call can sit inside a service call.
            WithSession(request, 1);
            Execute("UPDATE UserProfiles SET UserType = 'Approver' WHERE UserId = @id", new { id = request.CurrentUserId });
            // Inserts one row per right, stored as the enum's integer. Passing a right twice
            // inserts it twice. Passing only a right for another module leaves an approver who
            // cannot act on the pipeline, which ACheckerWithoutModuleRightsIsRefused relies on.
            foreach (var right in rights)
                Execute("INSERT INTO ApprovalModuleAccesses (PipelineOperation, UserId) VALUES (@right, @id)", new { right = (int)right, id = request.CurrentUserId });
            return request;
        }

        /// <summary>The portal administrator of the first bank, logged in.</summary>
        private static T AsAdministrator<T>(T request) where T : TransformRequestBase
        {
            // Each call writes a new session id to user 1's profile, overwriting the session of
            // any earlier administrator request; UserType is left as it is.
            request.SessionId = Guid.NewGuid().ToString();
            request.CurrentUserId = 1;
            Execute("UPDATE UserProfiles SET IsOnline = 1, CurrentSessionId = @session WHERE UserId = 1", new { session = request.SessionId });
            return request;
        }

        /// <summary>A maker without approval rights saves a new bank user: the save is held; returns the pipeline id.</summary>
        private static long HeldSaveUser(out string userName, TransformRequestBase maker = null)
        {
            // Unique gives a distinct name on every call, so UsersNamed counts only this user and
            // not those of other tests.
            userName = Unique("held");
            var request = new SaveUserReq { User = new UserProfile { UserName = userName, FullName = "Held user", BankId = 1, UserType = "BankUser", Status = 1 } };
            // Without a maker, a fresh WithSession session is used. With a maker, only its user id
            // and session id are copied, so one maker can hold several requests and be found again
            // by MakerUserId.
            if (maker == null)
                WithSession(request, 1);
            else
            {
                request.CurrentUserId = maker.CurrentUserId;
                request.SessionId = maker.SessionId;
            }
            // The save returns a held result instead of creating the user. The assert fails the
            // test if the save ran at once, and PipelineId.Value is read only after that check.
            var held = new UserManagementService().SaveUser(request);
            Assert.True(held.IsSubmittedForApproval);
            return held.PipelineId.Value;
        }

        private static SaveApprovalPipelineRes Check(ApprovalPipelineService service, TransformRequestBase checker, long pipelineId, PipelineStatus status, string rejectReason = null)
        {
            // Loads the stored pipeline, changes only Status and RejectReason, and sends it back
            // under the checker's user id and session. Whatever request type the checker was built
            // from therefore does not matter.
            var pipeline = ApprovalPipelineDBHelper.GetApprovalPipeline(pipelineId, 1);
            pipeline.Status = (int)status;
            pipeline.RejectReason = rejectReason;
            return service.SaveApprovalPipeline(new SaveApprovalPipelineReq { Pipeline = pipeline, CurrentUserId = checker.CurrentUserId, SessionId = checker.SessionId });
        }

        private static int UsersNamed(string userName)
        {
            // This counts rows rather than testing existence, so a repeated creation of the user
            // would show up as 2.
            return Scalar<int>("SELECT COUNT(*) FROM UserProfiles WHERE UserName = @userName", new { userName });
        }

        private static int PipelineStatusOf(long id)
        {
            return Scalar<int>("SELECT Status FROM ApprovalPipelines WHERE Id = @id", new { id });
        }

        /// <summary>A merchant of the first bank saved by a merchant approver, with its web terminal; returns both.</summary>
        private static Merchant NewSavedMerchant(out int terminalNodeId, string acquirerId = null)
        {
            // NewMerchant builds the request. Saving it through AsMerchantApprover makes it run at
            // once instead of being held, which the Success assert confirms.
            var request = NewMerchant();
            request.Merchant.AcquirerId = acquirerId;
            var saved = new MerchantManagementService().SaveMerchant(AsMerchantApprover(request));
            Assert.Equal(SuccessEnum.Success, saved.Success);
            // The merchant's ShadowBalances row appears some time after the save. The helper polls
            // until exactly one such row exists, before anything is posted against it.
            WaitFor(() => Scalar<int>("SELECT COUNT(*) FROM ShadowBalances WHERE MerchantRefId = @id", new { id = saved.MerchantRefId }) == 1, "the merchant's balance");
            // Takes the merchant's terminal with the lowest NodeId; LIMIT 1 yields a single value
            // even when the merchant has several terminals.
            terminalNodeId = Scalar<int>("SELECT NodeId FROM TerminalMerchants WHERE MerchantRefId = @id ORDER BY NodeId LIMIT 1", new { id = saved.MerchantRefId });
            return MerchantDBHelper.GetMerchant(saved.MerchantRefId);
        }

        private static DebitCreditTransactionReq Credit(Merchant merchant, int terminalNodeId, decimal amount, TransactionAction action = TransactionAction.CR)
        {
            // The request is a credit by default, and passing TransactionAction.DR makes the same
            // request a debit. Bank, currency and reason are fixed; only the merchant, terminal,
            // amount and action vary.
            return new DebitCreditTransactionReq
            {
                BankId = 1, AmountTxn = amount, CurrencyCode = 818, TransactionAction = action, Reason = "Adjustment",
                MerchantRefId = merchant.MerchantRefId, TerminalNodeId = terminalNodeId
            };
        }

        /// <summary>Transactions posted by a user who may approve them (so they run at once); returns their ids.</summary>
        private static long[] NewTransactions(params decimal[] amounts)
        {
            int nodeId;
            var merchant = NewSavedMerchant(out nodeId);
            // All amounts go to one new merchant and terminal. Each is posted by an approver
            // holding the Transaction right, so it runs at once and TransactionId is set. The ids
            // come back in the order of the amounts.
            return amounts.Select(a => new SOLRANEX.TransactionManagement.DebitCreditTransaction()
                .ExecuteOperation(AsApprover(Credit(merchant, nodeId, a), PipelineOperations.Transaction)).TransactionId).ToArray();
        }

        private static SaveBulkApprovalMasterDetailsRes NewBulk(ApprovalPipelineService service, TransformRequestBase checker, BulkApprovalTypeAction action, bool queued, params long[] pipelineIds)
        {
            // Ids are sent as strings, with ApprovalCount set to how many there are, and the
            // action is sent as its integer. The queued flag decides whether the bulk worker picks
            // the bulk up or a later SaveBulkApprovalPipeline call runs it, as the two bulk tests
            // show.
            return service.SaveBulkApprovalMasterDetails(new SaveBulkApprovalMasterDetailsReq
            {
                CurrentUserId = checker.CurrentUserId, SessionId = checker.SessionId, ApprovalIds = pipelineIds.Select(i => i.ToString()).ToList(),
                ApprovalCount = pipelineIds.Length, BulkApprovalStatus = (int)action, IsQueued = queued
            });
        }

        [Fact]
        public void FetchApprovalPipelineShowsAHeldUserWithTheFieldsItChanges()
        {
            // The maker is created first so that its full name can be checked against the fetched
            // pipeline.
            var maker = WithSession(new SaveUserReq(), 1);
            string userName;
            long id = HeldSaveUser(out userName, maker);

            // The checker holds the User right, which matches the operation type of a held
            // SaveUser.
            var fetched = service.FetchApprovalPipeline(AsApprover(new FetchApprovalPipelineReq { PipelineId = id, BankId = 1 }, PipelineOperations.User));

            Assert.Equal(SuccessEnum.Success, fetched.Success);
            Assert.Equal((int)PipelineOperations.User, fetched.Pipeline.OperationType);
            Assert.Equal("Test user", fetched.MakerFullName);
            // A new user has no earlier value, so the audit entry's old value is null.
            Assert.Contains(fetched.DataAuditList, a => a.FieldName == "User.UserName" && a.FieldNewValue == userName && a.FieldOldValue == null);
        }

        [Fact]
        public void FetchApprovalPipelineShowsAHeldMerchantWithItsNameAndAnApprovalCreatesIt()
        {
            var request = NewMerchant();
            // A plain WithSession session carries no merchant approval right, so the save is held
            // instead of creating the merchant.
            var held = new MerchantManagementService().SaveMerchant(WithSession(request, 1));
            Assert.True(held.IsSubmittedForApproval);
            var checker = AsApprover(new FetchApprovalPipelineReq { PipelineId = held.PipelineId.Value, BankId = 1 }, PipelineOperations.Merchant);

            var fetched = service.FetchApprovalPipeline(checker);
            // The same request object serves as the checker for both the fetch and the approval.
            var approved = Check(service, checker, held.PipelineId.Value, PipelineStatus.Approved);

            Assert.Contains(fetched.DataAuditList, a => a.FieldName == "Merchant.MerchantName" && a.FieldNewValue == request.Merchant.MerchantName);
            Assert.Equal(SuccessEnum.Success, approved.Success);
            Assert.Equal(1, Scalar<int>("SELECT COUNT(*) FROM Merchants WHERE MerchantName = @name", new { name = request.Merchant.MerchantName }));
            var pipeline = ApprovalPipelineDBHelper.GetApprovalPipeline(held.PipelineId.Value, 1);
            Assert.Equal((int)PipelineStatus.Approved, pipeline.Status);
            // After approval, MagicField holds the new merchant's MerchantRefId as text. The query
            // casts the column to CHAR so that both sides compare as strings.
            Assert.Equal(Scalar<string>("SELECT CAST(MerchantRefId AS CHAR) FROM Merchants WHERE MerchantName = @name", new { name = request.Merchant.MerchantName }), pipeline.MagicField);
        }

        [Fact]
        public void AMakersSaveUserApprovedByTheAdministratorCreatesTheUser()
        {
            string userName;
            long id = HeldSaveUser(out userName);
            // Nothing is created until the request is approved.
            Assert.Equal(0, UsersNamed(userName));

            // The administrator approves without being given any module right.
            var approved = Check(service, AsAdministrator(new FetchApprovalPipelineReq()), id, PipelineStatus.Approved);

            Assert.Equal(SuccessEnum.Success, approved.Success);
            Assert.Equal(1, UsersNamed(userName));
            var pipeline = ApprovalPipelineDBHelper.GetApprovalPipeline(id, 1);
            Assert.Equal((int)PipelineStatus.Approved, pipeline.Status);
            Assert.Equal(1, pipeline.CheckerId);
            Assert.Contains(userName, pipeline.OldDataUpdateSerialized);

            // A second approval of the same pipeline is refused with BusinessError. The status
            // stays Approved and the user count stays 1, so the operation is not replayed.
            var again = Check(service, AsAdministrator(new FetchApprovalPipelineReq()), id, PipelineStatus.Approved);

            Assert.Equal(SuccessEnum.BusinessError, again.Success);
            Assert.Equal((int)PipelineStatus.Approved, PipelineStatusOf(id));
            Assert.Equal(1, UsersNamed(userName));
        }

        [Fact]
        public void ARejectedRequestLeavesNothingAndKeepsTheReason()
        {
            string userName;
            long id = HeldSaveUser(out userName);

            // The checker holds the User right, so the rejection goes through.
            var rejected = Check(service, AsApprover(new SaveApprovalPipelineReq(), PipelineOperations.User), id, PipelineStatus.Rejected, "Not this one");

            Assert.Equal(SuccessEnum.Success, rejected.Success);
            Assert.Equal(0, UsersNamed(userName));
            // Status and reason are read back as one value. A rejection is stored with status 3,
            // the same number the bulk rejection test counts.
            Assert.Equal("3|Not this one", Scalar<string>("SELECT CONCAT(Status, '|', RejectReason) FROM ApprovalPipelines WHERE Id = @id", new { id }));
        }

        [Fact]
        public void ACheckerWithoutModuleRightsIsRefused()
        {
            string userName;
            long id = HeldSaveUser(out userName);
            // The checker is an approver only for merchants, while the held request is a user
            // operation.
            var checker = AsApprover(new FetchApprovalPipelineReq { PipelineId = id, BankId = 1 }, PipelineOperations.Merchant);

            var fetched = service.FetchApprovalPipeline(checker);
            var approved = Check(service, checker, id, PipelineStatus.Approved);

            Assert.Equal(SuccessEnum.NotAuthorized, fetched.Success);
            Assert.Equal(SuccessEnum.NotAuthorized, approved.Success);
            // Both the fetch and the approval are refused, and the pipeline is left waiting.
            Assert.Equal((int)PipelineStatus.Waiting, PipelineStatusOf(id));
            Assert.Equal(0, UsersNamed(userName));
        }

        [Fact]
        public void SearchApprovalPipelineShowsAnApproverTheWaitingRequestsOfHisModules()
        {
            var maker = WithSession(new SaveUserReq(), 1);
            string userName;
            long id = HeldSaveUser(out userName, maker);

            // Two approvers search the same maker's requests: one holds the User right, the other
            // only the Merchant right.
            var found = service.SearchApprovalPipeline(AsApprover(new SearchApprovalPipelineReq { MakerUserId = maker.CurrentUserId.Value, DisplayLength = 10 }, PipelineOperations.User));
            var notMine = service.SearchApprovalPipeline(AsApprover(new SearchApprovalPipelineReq { MakerUserId = maker.CurrentUserId.Value, DisplayLength = 10 }, PipelineOperations.Merchant));

            Assert.Equal(SuccessEnum.Success, found.Success);
            Assert.Equal(id, found.ApprovalPipelines.Single().Id);
            Assert.Equal(maker.SessionId, found.ApprovalPipelines.Single().MakerName);
            Assert.Equal(1, found.TotalCount);
            // The merchant-only approver sees none of the maker's user requests, so the results
            // depend on the checker's modules.
            Assert.Empty(notMine.ApprovalPipelines);
        }

        [Fact]
        public void AHeldCreditPostsToTheMerchantsBalanceOnceApprovedAndADebitBeyondItIsRefused()
        {
            int nodeId;
            // Both transactions below are held, because a plain WithSession session has no
            // Transaction right.
            var merchant = NewSavedMerchant(out nodeId);
            var held = new SOLRANEX.TransactionManagement.DebitCreditTransaction().ExecuteOperation(WithSession(Credit(merchant, nodeId, 150m), 1));
            // A debit of 400 is held alongside the credit. Once the 150 credit is approved the
            // balance is 150, so approving the debit would take it to -250, and that approval is
            // refused.
            var heldDebit = new SOLRANEX.TransactionManagement.DebitCreditTransaction().ExecuteOperation(WithSession(Credit(merchant, nodeId, 400m, TransactionAction.DR), 1));
            Assert.True(held.IsSubmittedForApproval);
            var checker = AsApprover(new FetchApprovalPipelineReq { PipelineId = held.PipelineId.Value, BankId = 1 }, PipelineOperations.Transaction);

            var fetched = service.FetchApprovalPipeline(checker);
            var approved = Check(service, checker, held.PipelineId.Value, PipelineStatus.Approved);
            var refused = Check(service, checker, heldDebit.PipelineId.Value, PipelineStatus.Approved);

            // The audit gives the amount as text, which is parsed for the comparison; BankId is
            // not among the audited fields.
            Assert.Contains(fetched.DataAuditList, a => a.FieldName == "AmountTxn" && decimal.Parse(a.FieldNewValue) == 150m);
            Assert.DoesNotContain(fetched.DataAuditList, a => a.FieldName == "BankId");
            Assert.Equal(SuccessEnum.Success, approved.Success);
            // The approved pipeline's MagicField holds the id of the transaction it created.
            long transactionId = long.Parse(ApprovalPipelineDBHelper.GetApprovalPipeline(held.PipelineId.Value, 1).MagicField);
            var transaction = TransactionDBHelper.GetTransaction(transactionId);
            Assert.Equal(150m, transaction.Amount);
            // An approved credit is stored with the DisputeCredit transaction type.
            Assert.Equal((int)TransactionTypeLookup.DisputeCredit, transaction.TxnTypeId);
            Assert.Equal(150m, Scalar<decimal>("SELECT CurrentBalance FROM ShadowBalances WHERE MerchantRefId = @id", new { id = merchant.MerchantRefId }));
            Assert.Equal(SuccessEnum.BusinessError, refused.Success);
            // A refused approval leaves the pipeline waiting and records the reason in
            // ApprovalPipelineErrors.
            Assert.Equal((int)PipelineStatus.Waiting, PipelineStatusOf(heldDebit.PipelineId.Value));
            Assert.Contains("balance refuses", Scalar<string>("SELECT MessageError FROM ApprovalPipelineErrors WHERE PipelineId = @id", new { id = heldDebit.PipelineId }));
        }

        [Fact]
        public void ABulkApprovalOfTwoWaitingRequestsIsCarriedOutByTheBulkWorker()
        {
            string first, second;
            long firstId = HeldSaveUser(out first), secondId = HeldSaveUser(out second);
            var checker = AsApprover(new SaveBulkApprovalMasterDetailsReq(), PipelineOperations.User);

            // The queued flag is true, so the bulk is left for the background worker.
            var bulk = NewBulk(service, checker, BulkApprovalTypeAction.Approved, true, firstId, secondId);

            Assert.Equal(SuccessEnum.Success, bulk.Success);
            // Right after the queued bulk is saved, its pipelines are marked Claimed, a value of
            // ApprovalStatus. One BulkActions row waits with status 1 and OnSpot 0.
            Assert.Equal((int)ApprovalStatus.Claimed, PipelineStatusOf(firstId));
            Assert.Equal(1, Scalar<int>("SELECT COUNT(*) FROM BulkActions WHERE BulkApprovalMasterId = @id AND StatusId = 1 AND OnSpot = 0", new { id = bulk.BulkApprovalMasterId }));
            // The worker runs on its own schedule, so the wait here is raised to 100 seconds.
            WaitFor(() => Scalar<int>("SELECT StatusId FROM BulkActions WHERE BulkApprovalMasterId = @id", new { id = bulk.BulkApprovalMasterId }) == (int)BulkActionsStatus.Success,
                "the bulk worker's approval", 100);
            Assert.Equal(1, UsersNamed(first));
            Assert.Equal(1, UsersNamed(second));
            // When the worker finishes, both users exist, the pipelines are Approved and the
            // master is Saved.
            Assert.Equal((int)PipelineStatus.Approved, PipelineStatusOf(secondId));
            Assert.Equal((int)BulkApprovalMasterStatus.Saved, Scalar<int>("SELECT Status FROM BulkApprovalMasters WHERE Id = @id", new { id = bulk.BulkApprovalMasterId }));
        }

        [Fact]
        public void SaveBulkApprovalPipelineRejectsTheRequestsOfABulkOnTheSpot()
        {
            string first, second;
            long firstId = HeldSaveUser(out first), secondId = HeldSaveUser(out second);
            // This one request object is used to create the bulk and then, with the fields set
            // below, to run it.
            var checker = AsApprover(new SaveBulkApprovalReq { CurrentUserBankId = 1 }, PipelineOperations.User);
            // The bulk is not queued, so creating it leaves its pipelines Waiting, unlike the
            // queued case where they become Claimed.
            long masterId = NewBulk(service, checker, BulkApprovalTypeAction.Reject, false, firstId, secondId).BulkApprovalMasterId;
            Assert.Equal((int)PipelineStatus.Waiting, PipelineStatusOf(firstId));

            checker.BulkApprovalMasterId = masterId;
            checker.BulkStatus = (int)PipelineStatus.Rejected;
            checker.RejectReason = "Bulk rejection";
            // The call returns Success before the work is done. The rejection finishes in the
            // background, so the test waits for the master to reach Saved.
            var run = service.SaveBulkApprovalPipeline(checker);

            Assert.Equal(SuccessEnum.Success, run.Success);
            WaitFor(() => Scalar<int>("SELECT Status FROM BulkApprovalMasters WHERE Id = @id", new { id = masterId }) == (int)BulkApprovalMasterStatus.Saved, "the bulk rejection");
            // Both pipelines end with status 3 and the shared reason, and no user is created.
            Assert.Equal(2, Scalar<int>("SELECT COUNT(*) FROM ApprovalPipelines WHERE Id IN (@firstId, @secondId) AND Status = 3 AND RejectReason = 'Bulk rejection'", new { firstId, secondId }));
            Assert.Equal(0, UsersNamed(first) + UsersNamed(second));
        }

        [Fact]
        public void TheDetailsOfABulkApprovalAreFetchedAndSearchedAndTheBulkIsFoundByItsOwner()
        {
            string userName;
            var maker = WithSession(new SaveUserReq(), 1);
            long id = HeldSaveUser(out userName, maker);
            var checker = AsApprover(new SearchBulkApprovalMasterReq { DisplayLength = 10 }, PipelineOperations.User);
            // A bulk of one request that is not queued, so its master stays New and its detail
            // stays Saving while the test inspects them.
            long masterId = NewBulk(service, checker, BulkApprovalTypeAction.Reject, false, id).BulkApprovalMasterId;

            // The checker's own search returns exactly this master.
            var masters = service.SearchBulkApprovalMaster(checker);
            var fetched = service.FetchBulkApprovalDetails(new FetchBulkApprovalDetailsReq { BulkApprovalMasterId = masterId, CurrentUserId = checker.CurrentUserId, SessionId = checker.SessionId });
            var searched = service.SearchBulkApprovalDetails(new SearchBulkApprovalDetailsReq { BulkApprovalMasterId = masterId, DisplayLength = 10, CurrentUserId = checker.CurrentUserId, SessionId = checker.SessionId });

            Assert.Equal(masterId, masters.BulkApprovalMasters.Single().Id);
            Assert.Equal((int)BulkApprovalMasterStatus.New, masters.BulkApprovalMasters.Single().Status);
            // ApprovalId is cast to long so it compares with the pipeline id.
            Assert.Equal(id, (long)fetched.BulkApprovalDetails.Single().ApprovalId);
            Assert.Equal((int)BulkApprovalDetailsStatus.Saving, fetched.BulkApprovalDetails.Single().RecordStatus);
            Assert.Equal(maker.SessionId, searched.BulkApprovalDetails.Single().MakerName);
            Assert.Equal(masterId, searched.BulkApprovalMaster.Id);
        }

        [Fact]
        public void SaveBulkApprovalMasterDetailsRefusesARequestThatNoLongerWaits()
        {
            string userName;
            long id = HeldSaveUser(out userName);
            var checker = AsApprover(new SaveApprovalPipelineReq(), PipelineOperations.User);
            // Rejecting first means the pipeline is no longer waiting when it is put into a bulk.
            Check(service, checker, id, PipelineStatus.Rejected, "Already checked");

            var bulk = NewBulk(service, checker, BulkApprovalTypeAction.Approved, true, id);

            // The whole bulk is refused, with that constant as its only error.
            Assert.Equal(SuccessEnum.BusinessError, bulk.Success);
            Assert.Equal(MwServerConstants.OnlyWaitingApprovalPipelineCanSelect, bulk.Errors.Single());
        }

        [Fact]
        public void StopSaveBulkApprovalStopsARunningBulkOfItsOwner()
        {
            string userName;
            long id = HeldSaveUser(out userName);
            var checker = AsApprover(new StopSaveBulkApprovalReq(), PipelineOperations.User);
            long masterId = NewBulk(service, checker, BulkApprovalTypeAction.Reject, false, id).BulkApprovalMasterId;
            // The master is moved to Resumed in the database and added to CacheManager's list by
            // hand, so the stop acts on a running bulk in both places.
            Execute("UPDATE BulkApprovalMasters SET Status = @resumed WHERE Id = @masterId", new { resumed = (int)BulkApprovalMasterStatus.Resumed, masterId });
            CacheManager.Instance.BulkApprovalMasterList.Add(BulkApprovalMasterDBHelper.GetBulkApprovalMaster(masterId));
            // A second approver who holds the same right but does not own the bulk.
            var someoneElse = AsApprover(new StopSaveBulkApprovalReq { BulkApprovalMasterId = masterId }, PipelineOperations.User);

            checker.BulkApprovalMasterId = masterId;
            var refused = service.StopSaveBulkApproval(someoneElse);
            var stopped = service.StopSaveBulkApproval(checker);

            // The non-owner's stop fails with SystemException. The owner's stop sets Stop in both
            // the database row and the cached entry.
            Assert.Equal(SuccessEnum.SystemException, refused.Success);
            Assert.Equal(SuccessEnum.Success, stopped.Success);
            Assert.Equal((int)BulkApprovalMasterStatus.Stop, Scalar<int>("SELECT Status FROM BulkApprovalMasters WHERE Id = @masterId", new { masterId }));
            Assert.Equal((int)BulkApprovalMasterStatus.Stop, CacheManager.Instance.BulkApprovalMasterList.Single(m => m.Id == masterId).Status);
        }

        [Fact]
        public void SaveApprovalBatchKeepsTheTransactionsOfTheBatchAndItsTotal()
        {
            // The two amounts are 100 and 25.5, so the batch total should reach 125.5.
            long[] transactions = NewTransactions(100m, 25.5m);
            var maker = WithSession(new SaveApprovalBatchReq { TxnList = string.Join(",", transactions), IsSettle = true }, 1);

            var saved = service.SaveApprovalBatch(maker);

            Assert.Equal(SuccessEnum.Success, saved.Success);
            // The batch's details and total are written after the call returns, so both are
            // polled. TicketId is the batch's ID.
            WaitFor(() => Scalar<int>("SELECT COUNT(*) FROM ApprovalBatchDetails WHERE BatchId = @id", new { id = saved.TicketId }) == 2, "the batch's details");
            WaitFor(() => Scalar<decimal?>("SELECT TotalNetAmount FROM ApprovalBatches WHERE ID = @id", new { id = saved.TicketId }) == 125.5m, "the batch's total");
            Assert.Equal(saved.BatchNo, Scalar<string>("SELECT BatchNo FROM ApprovalBatches WHERE ID = @id AND MakerId = @maker AND Count = 2", new { id = saved.TicketId, maker = maker.CurrentUserId }));
        }

        [Fact]
        public void ABatchIsFoundWaitingWithItsTransactionsAndByItsId()
        {
            // Amounts of 40 and 60 give the 100 that the details' net amounts must sum to.
            long[] transactions = NewTransactions(40m, 60m);
            var maker = WithSession(new SaveApprovalBatchReq { TxnList = string.Join(",", transactions), IsSettle = false }, 1);
            // TicketId is the new batch's ID, cast to int for the batch requests that follow.
            int batchId = (int)service.SaveApprovalBatch(maker).TicketId;
            WaitFor(() => Scalar<int>("SELECT COUNT(*) FROM ApprovalBatchDetails WHERE BatchId = @batchId", new { batchId }) == 2, "the batch's details");
            var checker = WithSession(new SearchApprovalBatchReq { BatchId = batchId, DisplayLength = 10 }, 1);

            var batches = service.SearchApprovalBatch(checker);
            var details = service.SearchApprovalBatchDetail(new SearchApprovalBatchDetailReq { BatchId = batchId, DisplayLength = 10, CurrentUserId = checker.CurrentUserId, SessionId = checker.SessionId });
            var byIds = service.SearchBulkBatchDetails(new SearchBulkBatchDetailsReq { Ids = batchId.ToString(), CurrentUserId = checker.CurrentUserId, SessionId = checker.SessionId });

            Assert.Equal(SuccessEnum.Success, batches.Success);
            Assert.Equal(maker.SessionId, batches.ApprovalBatch.Single().MakerName);
            // A batch that has not been checked yet appears among the waiting ids.
            Assert.Contains(batches.ApprovalBatchWaitingIds, w => w.Id == batchId);
            Assert.Equal(2, details.TotalCount);
            // Both sides are sorted, since the order of the returned details is not part of the
            // assertion.
            Assert.Equal(transactions.OrderBy(t => t), details.ApprovalBatchDetail.Select(d => d.TxnId).OrderBy(t => t));
            Assert.Equal(100m, details.ApprovalBatchDetail.Sum(d => d.NetAmount));
            Assert.False(details.ApprovalBatch.IsSettle);
            // SearchBulkBatchDetails takes its ids as a string, and a single id finds this one
            // batch.
            Assert.Equal(batchId, byIds.BulkApprovalDetails.Single().BatchlId);
            Assert.Equal(maker.SessionId, byIds.BulkApprovalDetails.Single().MakerName);
        }

        [Fact]
        public void ABulkTerminalFileWithOneBadRowSavesTheGoodRowsOnTheirTemplatesProfileAndTheirUsersLogIn()
        {
            string acquirerId = Unique("ACQ");
            int nodeId;
            // The merchant gets a unique acquirer id, so the file's MerchantAcquiringID values
            // point at it alone.
            var merchant = NewSavedMerchant(out nodeId, acquirerId);
            string good1 = Unique("Bulk terminal "), good2 = Unique("Bulk terminal ");
            // Row 2 names a template that does not exist. Rows 1 and 3 use Default and differ in
            // terminal type, and only row 1 sets CardEnabled.
            var rows = new[]
            {
                new Dictionary<string, object> { { "TerminalType", "POS" }, { "MerchantAcquiringID", acquirerId }, { "TerminalName", good1 }, { "CardEnabled", "true" }, { "TemplateName", "Default" } },
                new Dictionary<string, object> { { "TerminalType", "POS" }, { "MerchantAcquiringID", acquirerId }, { "TerminalName", Unique("Bad terminal ") }, { "TemplateName", "No such template" } },
                new Dictionary<string, object> { { "TerminalType", "MiniPOS" }, { "MerchantAcquiringID", acquirerId }, { "TerminalName", good2 }, { "TemplateName", "Default" } }
            };
            // DataContractJsonSerializer writes each dictionary as an array of Key/Value entries,
            // and that JSON text is what the Terminals field carries.
            var serializer = new DataContractJsonSerializer(typeof(List<Dictionary<string, object>>));
            var json = new MemoryStream();
            serializer.WriteObject(json, rows.ToList());

            // TerminalCount matches the three rows. The call queues the file and returns its
            // master id as TicketId.
            var queued = new TerminalManagementService().ValidateBulkTerminal(WithSession(new ValidateBulkTerminalReq
            {
                IsFromPortal = true, FileName = "terminals.csv", FilePath = "terminals.csv", BankId = 1, TerminalCount = 3,
                Terminals = Encoding.UTF8.GetString(json.ToArray())
            }, 1));

            Assert.Equal(SuccessEnum.Success, queued.Success);
            // The bulk worker processes the file, so the test waits up to 100 seconds for
            // SuccessWithRollBacks, the status this file ends in with its one failing row.
            WaitFor(() => Scalar<int?>("SELECT StatusId FROM BulkActions WHERE BulkTerminalMasterId = @id", new { id = queued.TicketId }) == (int)BulkActionsStatus.SuccessWithRollBacks,
                "the bulk worker's save of the file", 100);
            // The terminal master's status is compared with a BulkMerchantMasterStatus value,
            // SavedWithFailures.
            Assert.Equal((int)BulkMerchantMasterStatus.SavedWithFailures, Scalar<int>("SELECT Status FROM BulkTerminalMasters WHERE Id = @id", new { id = queued.TicketId }));
            // Counts only the two good names, under this merchant and master, that are active on
            // configuration profile 1, so the bad row can never add to the count.
            var saved = Scalar<int>("SELECT COUNT(*) FROM Terminals t JOIN TerminalMerchants tm ON tm.NodeId = t.NodeId WHERE tm.MerchantRefId = @id AND t.BulkTerminalMasterId = @master " +
                "AND t.Name IN (@good1, @good2) AND t.Status = @active AND t.ConfigurationProfile_Id = 1", new { id = merchant.MerchantRefId, master = queued.TicketId, good1, good2, active = (int)TerminalStatus.Active });
            Assert.Equal(2, saved);
            // Rows are numbered from 1 in file order, so the second dictionary is RowNum 2 and
            // carries the template message.
            Assert.Equal("Template Name is not valid.", Scalar<string>("SELECT ValidationMessage FROM BulkTerminalDetails WHERE BulkTerminalMasterId = @id AND RowNum = 2", new { id = queued.TicketId }));

            int posNodeId = Scalar<int>("SELECT NodeId FROM Terminals WHERE Name = @good1", new { good1 });
            // TerminalId is read as a decimal. The tuple gathers the merchant's ids and the
            // terminal's node and id for NewTerminalUser.
            var pos = (merchant.MerchantId, merchant.MerchantRefId, posNodeId, Scalar<decimal>("SELECT TerminalId FROM Terminals WHERE NodeId = @posNodeId", new { posNodeId }));
            int user = CubeTerminalTests.NewTerminalUser(pos, "Pos@12345");
            // A user created for the bulk-saved terminal logs in through CubeService, on that
            // terminal's node and with the password just set.
            var login = new CubeService().Login(new TerminalLoginModel { nodeID = posNodeId.ToString(), UserId = user, Password = "Pos@12345", ConfigVer = "1" });
            Assert.Equal("00", login.RespCode);
        }
    }
}
