/*
 * Exercises the support ticket service against the test database. Helpers insert merchants,
 * branches and terminal links with raw SQL. The tests then call Save, Fetch, FetchAll, Search and
 * SaveTicketMessage and check both the responses and the stored rows. Most tests build a terminal
 * linked to a fresh merchant and save tickets through the Save helper. The search tests scope
 * every query to that one terminal, so tickets left by other tests stay out of the results. The
 * message test runs a local SMTP receiver that writes mail files to a temp folder, then finds the
 * mail sent to the merchant user.
 */
using System;
using System.IO;
using System.Linq;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.SupportTicketMessages;
using Framework.Definitions;
using Framework.Definitions.Transform;
using SOLRANEX.Services.Transform;
using Stubs.SmtpReceiver;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    /// <summary>Support tickets: raised for a terminal in the user's scope, searched, and discussed by messages.</summary>
    public class SupportTicketTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own service
        /// object.
        /// </summary>
        private readonly SupportTicketService service = new SupportTicketService();

        public SupportTicketTests()
        {
            // This runs in the constructor, so it is called once per test and therefore many times
            // in one run.
            TestServer.Start();
        }

        private static int NewMerchant()
        {
            // The MerchantId is random in the range 100000000 to 999999999 and the name is unique.
            // The returned LAST_INSERT_ID is the MerchantRefId that branches, links and tickets
            // refer to, as the Fetch test's lookup by MerchantRefId shows.
            return Scalar<int>("INSERT INTO Merchants (MerchantId, MerchantName, BankId) VALUES (FLOOR(RAND() * 900000000) + 100000000, @name, 1); SELECT LAST_INSERT_ID();", new { name = Unique("merchant ") });
        }

        private static long NewBranch(int merchantRefId)
        {
            // The branch code is always 'B1' and the name is unique. The method returns the
            // generated branch key.
            return Scalar<long>("INSERT INTO MerchantBranches (Code, Name, InsertionDate, MerchantRefId) VALUES ('B1', @name, NOW(3), @merchantRefId); SELECT LAST_INSERT_ID();", new { name = Unique("branch "), merchantRefId });
        }

        private static void Link(int node, int merchantRefId, long? branchId = null, bool isPrimary = false)
        {
            // One terminal can get several TerminalMerchants rows, each for a merchant with an
            // optional branch, and only the ones passed isPrimary are marked primary.
            Execute("INSERT INTO TerminalMerchants (MerchantRefId, NodeId, MerchantBranchId, IsPrimary) VALUES (@merchantRefId, @node, @branchId, @isPrimary)", new { merchantRefId, node, branchId, isPrimary });
        }

        /// <summary>A logged-in portal user of a merchant.</summary>
        private static T AsMerchantUser<T>(T request, int merchantRefId, string email = null) where T : TransformRequestBase
        {
            // The session id is also used as the user name, so each call inserts a distinct user.
            var sessionId = Guid.NewGuid().ToString();
            // The user is inserted as an online MerchantUser of bank 1 whose CurrentSessionId is
            // the new session id and whose MerchantRefId ties it to the merchant.
            request.CurrentUserId = Scalar<int>("INSERT INTO UserProfiles (UserName, FullName, Email, BankId, Status, IsOnline, CurrentSessionId, UserType, MerchantRefId) VALUES (@sessionId, 'Merchant user', @email, 1, 1, 1, @sessionId, 'MerchantUser', @merchantRefId); SELECT LAST_INSERT_ID();", new { sessionId, email, merchantRefId });
            // Setting both CurrentUserId and SessionId makes the request run as the user row just
            // inserted.
            request.SessionId = sessionId;
            return request;
        }

        private static int TerminalOf(int merchantRefId)
        {
            int node = NewTerminal(1);
            // The terminal is linked as primary, so tickets saved without a branch take this
            // merchant, as the Fetch test asserts.
            Link(node, merchantRefId, isPrimary: true);
            return node;
        }

        private int Save(int node, DateTime? requestDate = null, bool isHandled = false, DateTime? closeDate = null, long? branchId = null)
        {
            // Request type 1 and severity 1 are the values the Fetch test reads back as "Paper
            // rolls request" and "Low". A null requestDate means now.
            var response = service.Save(WithSession(new SaveSupportTicketReq
            {
                MerchantRequest = new MerchantRequest
                {
                    TerminalNodeId = node, RequestTypeId = 1, SeverityTypeId = 1, Details = "Paper rolls needed",
                    RequestDateTime = requestDate ?? DateTime.Now, IsHandled = isHandled, CloseDate = closeDate, MerchantBranchId = branchId
                }
            }, 1));
            // A failed save fails the calling test here, so callers can use the returned id
            // directly.
            Assert.Equal(SuccessEnum.Success, response.Success);
            return (int)response.MerchantRequestId;
        }

        private SearchSupportTicketRes Search(SearchSupportTicketReq request)
        {
            // Like Save, a non-success response fails the test at once.
            var response = service.Search(WithSession(request));
            Assert.Equal(SuccessEnum.Success, response.Success);
            return response;
        }

        [Fact]
        public void AMerchantUserRaisesATicketForItsTerminalWithTheTerminalsBankAndMerchant()
        {
            int merchant = NewMerchant();
            long branch = NewBranch(merchant);
            int node = NewTerminal(1);
            // The primary link carries the branch. The request below gives no MerchantBranchId,
            // yet the stored ticket must hold this branch.
            Link(node, merchant, branch, true);

            // The ticket is saved by the merchant's own portal user. The service itself fills in
            // the ticket's merchant, bank and branch from the terminal and its primary link.
            var response = service.Save(AsMerchantUser(new SaveSupportTicketReq
            {
                MerchantRequest = new MerchantRequest { TerminalNodeId = node, RequestTypeId = 1, Details = "Broken", RequestDateTime = DateTime.Now }
            }, merchant));

            Assert.Equal(SuccessEnum.Success, response.Success);
            var id = new { id = response.MerchantRequestId };
            Assert.Equal(merchant, Scalar<int>("SELECT MerchantRefId FROM MerchantRequests WHERE Id = @id", id));
            Assert.Equal(1L, Scalar<long>("SELECT BankId FROM MerchantRequests WHERE Id = @id", id));
            Assert.Equal(branch, Scalar<long>("SELECT MerchantBranchId FROM MerchantRequests WHERE Id = @id", id));
        }

        [Fact]
        public void ATicketForAnotherMerchantsTerminalIsRefused()
        {
            // The terminal belongs to one fresh merchant, while the user below belongs to a second
            // fresh merchant.
            int node = TerminalOf(NewMerchant());

            var response = service.Save(AsMerchantUser(new SaveSupportTicketReq
            {
                MerchantRequest = new MerchantRequest { TerminalNodeId = node, RequestTypeId = 1, RequestDateTime = DateTime.Now }
            }, NewMerchant()));

            // A refusal is a business error carrying exactly one message, and no ticket row is
            // written for the terminal.
            Assert.Equal(SuccessEnum.BusinessError, response.Success);
            Assert.Equal("This terminal is not related to this merchant", response.Errors.Single());
            Assert.Equal(0, Scalar<int>("SELECT COUNT(*) FROM MerchantRequests WHERE TerminalNodeId = @node", new { node }));
        }

        [Fact]
        public void ATicketWithABranchTakesTheMerchantOfThatBranch()
        {
            // The terminal's primary merchant is `primary`, and it is also linked to `other`
            // through other's branch. Naming that branch on the ticket must make `other` the
            // ticket's merchant.
            int primary = NewMerchant();
            int other = NewMerchant();
            long branch = NewBranch(other);
            int node = TerminalOf(primary);
            Link(node, other, branch);

            int id = Save(node, branchId: branch);

            var ticket = service.Fetch(WithSession(new FetchSupportTicketReq { MerchantRequestId = id })).MerchantRequest;
            Assert.Equal(other, ticket.MerchantRefId);
            Assert.Equal(branch, ticket.MerchantBranchId);
        }

        [Fact]
        public void FetchReturnsTheTicketWithItsNamesAndMessages()
        {
            int merchant = NewMerchant();
            int node = TerminalOf(merchant);
            int id = Save(node);
            // The first message is both inserted first and dated a minute earlier, so ordering by
            // either gives first, then second.
            service.SaveTicketMessage(WithSession(new SaveTicketMessageReq { MerchantRequestMessage = new MerchantRequestMessage { MerchantRequestId = id, MessageDetails = "first", MessageDate = DateTime.Now.AddMinutes(-1) } }));
            service.SaveTicketMessage(WithSession(new SaveTicketMessageReq { MerchantRequestMessage = new MerchantRequestMessage { MerchantRequestId = id, MessageDetails = "second", MessageDate = DateTime.Now } }));

            var response = service.Fetch(WithSession(new FetchSupportTicketReq { MerchantRequestId = id }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Equal(id, response.MerchantRequest.Id);
            Assert.Equal(merchant, response.MerchantRequest.MerchantRefId);
            // The expected terminal id and merchant name are read from the database for this node
            // and merchant.
            Assert.Equal(Scalar<long>("SELECT TerminalId FROM Terminals WHERE NodeId = @node", new { node }), response.MerchantRequest.TerminalId);
            Assert.Equal(Scalar<string>("SELECT MerchantName FROM Merchants WHERE MerchantRefId = @merchant", new { merchant }), response.MerchantRequest.MerchantName);
            Assert.Equal("Paper rolls request", response.MerchantRequest.RequestTypeName);
            Assert.Equal("Low", response.MerchantRequest.SeverityTypeName);
            Assert.Equal(new[] { "first", "second" }, response.MerchantRequestMessages.Select(m => m.MessageDetails).ToArray());
        }

        [Fact]
        public void FetchAllReturnsEveryTicket()
        {
            int node = TerminalOf(NewMerchant());
            int first = Save(node);
            int second = Save(node);

            var response = service.FetchAll(WithSession(new FetchAllSupportTicketReq()));

            Assert.Equal(SuccessEnum.Success, response.Success);
            // FetchAll is not filtered, so its count is compared with every row in the table, not
            // just this test's two tickets.
            Assert.Equal(Scalar<int>("SELECT COUNT(*) FROM MerchantRequests"), response.MerchantRequestList.Count);
            Assert.Contains(first, response.MerchantRequestList.Select(r => r.Id));
            Assert.Contains(second, response.MerchantRequestList.Select(r => r.Id));
        }

        [Fact]
        public void SearchFindsTheOpenTicketsOfATerminalOrAllOfThem()
        {
            int node = TerminalOf(NewMerchant());
            int open = Save(node);
            // A closed ticket is handled and has a close date.
            int closed = Save(node, isHandled: true, closeDate: DateTime.Now);

            // With IsAll false only the open ticket is returned. With IsAll true, sorting by Id
            // descending puts closed first, because it was saved later.
            var openOnly = Search(new SearchSupportTicketReq { TerminalNodeId = node, IsAll = false });
            var all = Search(new SearchSupportTicketReq { TerminalNodeId = node, IsAll = true, SortCol = "Id", SortDir = "desc" });

            Assert.Equal(new[] { open }, openOnly.MerchantRequestList.Select(r => r.Id).ToArray());
            // TotalCount counts the filtered rows, not the whole table: 1 open ticket, then 2
            // tickets in all.
            Assert.Equal(1, openOnly.TotalCount);
            Assert.Equal(new[] { closed, open }, all.MerchantRequestList.Select(r => r.Id).ToArray());
            Assert.Equal(2, all.TotalCount);
        }

        [Fact]
        public void TheOpenDurationFilterKeepsTicketsByHowLongTheyWereOpen()
        {
            int node = TerminalOf(NewMerchant());
            // Open durations: recent has been open 1 hour and old 120 hours. closedQuickly was
            // open 2 hours before closing, and closedSlowly 120 hours (six days ago to one day
            // ago).
            int recent = Save(node, DateTime.Now.AddHours(-1));
            int old = Save(node, DateTime.Now.AddDays(-5));
            int closedQuickly = Save(node, DateTime.Now.AddDays(-6), true, DateTime.Now.AddDays(-6).AddHours(2));
            int closedSlowly = Save(node, DateTime.Now.AddDays(-6), true, DateTime.Now.AddDays(-1));

            // Without IsAll only open tickets are searched. Per the assertions, 2 days keeps
            // recent (1h ≤ 48h) and 101 hours keeps old (120h > 101h).
            var openForAtMostTwoDays = Search(new SearchSupportTicketReq { TerminalNodeId = node, OpenDurationValue = 2, OpenDurationType = (int)ConfigurationTimeTypes.Days });
            var openForMoreThan101Hours = Search(new SearchSupportTicketReq { TerminalNodeId = node, OpenDurationValue = 101, OpenDurationType = (int)ConfigurationTimeTypes.Hours });
            // With IsAll the expected results hold only closed tickets, measured from request date
            // to close date. So 2 days gives closedQuickly (2h) and 101 hours gives closedSlowly
            // (120h), while recent and old are not returned.
            var closedWithinTwoDays = Search(new SearchSupportTicketReq { TerminalNodeId = node, IsAll = true, OpenDurationValue = 2, OpenDurationType = (int)ConfigurationTimeTypes.Days });
            var closedAfter101Hours = Search(new SearchSupportTicketReq { TerminalNodeId = node, IsAll = true, OpenDurationValue = 101, OpenDurationType = (int)ConfigurationTimeTypes.Hours });

            Assert.Equal(new[] { recent }, openForAtMostTwoDays.MerchantRequestList.Select(r => r.Id).ToArray());
            Assert.Equal(new[] { old }, openForMoreThan101Hours.MerchantRequestList.Select(r => r.Id).ToArray());
            Assert.Equal(new[] { closedQuickly }, closedWithinTwoDays.MerchantRequestList.Select(r => r.Id).ToArray());
            Assert.Equal(new[] { closedSlowly }, closedAfter101Hours.MerchantRequestList.Select(r => r.Id).ToArray());
        }

        [Fact]
        public void SaveTicketMessageWritesTheMessageAndMailsTheMerchantsUsers()
        {
            int merchant = NewMerchant();
            int node = TerminalOf(merchant);
            int id = Save(node);
            // A unique address lets the test pick this user's mail out of everything the receiver
            // writes.
            string email = Unique("merchant") + "@merchant.test";
            var request = AsMerchantUser(new SaveTicketMessageReq(), merchant, email);
            request.MerchantRequestMessage = new MerchantRequestMessage { MerchantRequestId = id, MessageDetails = "Still broken", MessageDate = DateTime.Now, UserId = request.CurrentUserId };
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

            SaveTicketMessageRes response;
            using (SmtpReceiverStandIn.Start("127.0.0.1", 2525, folder))
                response = service.SaveTicketMessage(request);

            Assert.Equal(SuccessEnum.Success, response.Success);
            // The message row must belong to this ticket and hold the text sent.
            Assert.Equal("Still broken", Scalar<string>("SELECT MessageDetails FROM MerchantRequestMessages WHERE Id = @id AND MerchantRequestId = @ticket", new { id = response.MerchantRequestMessageId, ticket = id }));
            // The folder may hold mails for other recipients. The mail is chosen by its
            // X-Envelope-To header, and Single requires exactly one match.
            string mail = Directory.GetFiles(folder, "*.eml").Select(File.ReadAllText).Single(m => m.Contains("X-Envelope-To: " + email));
            // The subject combines the ticket id with the request type name, for example "Support
            // ticket 42: Paper rolls request".
            Assert.Contains("Subject: Support ticket " + id + ": Paper rolls request", mail);
        }
    }
}
