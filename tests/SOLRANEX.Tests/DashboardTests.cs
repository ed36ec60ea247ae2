/*
 * Checks the dashboard service against rows the tests insert themselves. Each test builds a fresh
 * bank with a default currency, then merchants with settlement rows, terminals linked to
 * merchants, and transactions. It then calls one DashboardService fetch inside a session and
 * compares the counts, sums and chart points that come back. Most rows go straight into the tables
 * by SQL, but the currency, support tickets and system preferences are saved through their own
 * services. Generated keys such as MerchantId and TerminalId are read back with Scalar to build
 * the chart titles the assertions expect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.ConfParamaterMessages;
using Common.Message.DasboardMessages;
using Common.Message.SupportTicketMessages;
using Common.Message.SysPrefrencesMessages;
using Framework.Definitions;
using Framework.Manager;
using SOLRANEX.Services.Transform;
using SOLRANEX.Utilities;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    /// <summary>The bank and merchant dashboards: counts and sums of the transactions and terminals in the database.</summary>
    public class DashboardTests
    {
        /// <summary>
        /// Id under which the account summary test inserts its wallet transaction type and tags one
        /// wallet transaction.
        /// </summary>
        private const int WalletTransactionType = 990;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own service.
        /// </summary>
        private readonly DashboardService service = new DashboardService();

        /// <summary>
        /// Runs before each test, since xUnit calls the constructor once per test.
        /// </summary>
        public DashboardTests()
        {
            TestServer.Start();
        }

        /// <summary>
        /// Creates a bank and saves its default currency code, as a string, through
        /// ConfParamService. The assertion stops the test at setup when that save fails. Tests that
        /// pass 414 later expect DecimalFraction 3.
        /// </summary>
        private static long NewBank(int currency = 818)
        {
            long bankId = TestDatabase.NewBank();
            var saved = new ConfParamService().Save(WithSession(new SaveConfParamReq
            {
                ConfParameter = new ConfParameter { BankId = bankId, ParamKey = ConfParameterConstants.DefaultCurrencyCode, ParamValue = currency.ToString() }
            }));
            Assert.Equal(SuccessEnum.Success, saved.Success);
            return bankId;
        }

        /// <summary>
        /// Inserts a settlement row holding the currency as text, then a merchant pointing at it.
        /// Returns the merchant's auto-increment key, which the tests use as MerchantRefId.
        /// MerchantId is a random nine-digit number from 100000000 to 999999999, and the name ends
        /// in six hex characters of a GUID.
        /// </summary>
        private static int NewMerchant(long bankId, int settlementCurrency = 818, bool qrLink = false)
        {
            long settlementId = Scalar<long>("INSERT INTO MerchantSettlements (SettCurrency) VALUES (@currency); SELECT LAST_INSERT_ID();",
                new { currency = settlementCurrency.ToString() });
            return Scalar<int>(
                "INSERT INTO Merchants (MerchantId, MerchantName, BankId, SettlementId, QRLink, CreationDate) " +
                "VALUES (FLOOR(RAND() * 900000000) + 100000000, @name, @bankId, @settlementId, @qrLink, NOW(3)); SELECT LAST_INSERT_ID();",
                new { name = "Shop " + Guid.NewGuid().ToString("N").Substring(0, 6), bankId, settlementId, qrLink });
        }

        /// <summary>
        /// Inserts a terminal with a random eight-digit TerminalId and status 1, and returns its
        /// NodeId. It is linked as the merchant's primary terminal only when merchantRefId is above
        /// zero, with a null branch unless one is given. With the default 0 the terminal belongs to
        /// no merchant.
        /// </summary>
        private static int NewTerminal(long bankId, int merchantRefId = 0, int terminalTypeId = 102, long? branchId = null)
        {
            int nodeId = Scalar<int>(
                "INSERT INTO Terminals (TerminalId, Name, BankId, Status, TerminalTypeId) " +
                "VALUES (FLOOR(RAND() * 90000000) + 10000000, 'Dashboard terminal', @bankId, 1, @terminalTypeId); SELECT LAST_INSERT_ID();",
                new { bankId, terminalTypeId });
            if (merchantRefId > 0)
                Execute("INSERT INTO TerminalMerchants (MerchantRefId, NodeId, MerchantBranchId, IsPrimary) VALUES (@merchantRefId, @nodeId, @branchId, 1)",
                    new { merchantRefId, nodeId, branchId });
            return nodeId;
        }

        /// <summary>
        /// INSERT ... SELECT copies TerminalId and NodeId from the terminal row and looks up
        /// MerchantId from the merchant, so a nodeId with no terminal inserts nothing. The tests
        /// treat response code 0 as approved and others, such as 5 or 51, as declined.
        /// </summary>
        private static void Transaction(int nodeId, int merchantRefId, decimal amount, int responseCode = 0, DateTime? date = null,
            int txnTypeId = 1, int methodId = 1, decimal tip = 0, long? branchId = null)
        {
            // Without a date the row is stamped five seconds before now, which puts it ahead of
            // the service call that follows.
            Execute(
                "INSERT INTO Transactions (Date, Amount, TipAmount, MerchantRefId, MerchantId, ResponseCode, TerminalId, TerminalNodeId, " +
                "TxnTypeId, TransactionMethodId, MerchantBranchId) " +
                "SELECT @date, @amount, @tip, @merchantRefId, (SELECT MerchantId FROM Merchants WHERE MerchantRefId = @merchantRefId), " +
                "@responseCode, te.TerminalId, te.NodeId, @txnTypeId, @methodId, @branchId FROM Terminals te WHERE te.NodeId = @nodeId",
                new { date = date ?? DateTime.Now.AddSeconds(-5), amount, tip, merchantRefId, responseCode, nodeId, txnTypeId, methodId, branchId });
        }

        /// <summary>
        /// Saves a merchant request for the given bank through SupportTicketService; the dashboards
        /// count it in UnHandledRequests.
        /// </summary>
        private static void OpenSupportTicket(long bankId, int merchantRefId, int nodeId)
        {
            var saved = new SupportTicketService().Save(WithSession(new SaveSupportTicketReq
            {
                MerchantRequest = new MerchantRequest { RequestTypeId = 1, RequestDateTime = DateTime.Now, MerchantRefId = merchantRefId, TerminalNodeId = nodeId, Details = "Paper roll" }
            }, bankId));
            Assert.Equal(SuccessEnum.Success, saved.Success);
        }

        /// <summary>
        /// The window runs from the start of yesterday to one minute after now. isCount chooses
        /// whether the threshold is compared with transaction counts or with amounts.
        /// </summary>
        private static SystemPrefrence Preference(decimal threshold, bool isCount)
        {
            return new SystemPrefrence { ActivityTransactionThreshold = threshold, ActivityIsCount = isCount, DateFrom = DateTime.Today.AddDays(-1), DateTo = DateTime.Now.AddMinutes(1) };
        }

        /// <summary>
        /// Shapes a chart point as milliseconds since 1 Jan 1970 plus a long value. DateTime
        /// subtraction ignores Kind, so local midnight is counted as if it were UTC; for 2 Jan 1970
        /// the first element is 86400000.
        /// </summary>
        private static object[] Point(DateTime day, long value)
        {
            return new object[] { (long)(day - new DateTime(1970, 1, 1)).TotalMilliseconds, value };
        }

        /// <summary>
        /// Single throws, failing the test, when no series has that tooltip title or when the
        /// series holds other than exactly one point.
        /// </summary>
        private static object[] SinglePoint(TimelineChartModel chart, string tipTitle)
        {
            return chart.ChartSeriesList.Single(s => s.TipTitle == tipTitle).ChartData.Single();
        }

        [Fact]
        public void FetchDashboardCountsTheBanksTransactionsOfToday()
        {
            long bankId = NewBank();
            int merchant = NewMerchant(bankId);
            int pos = NewTerminal(bankId, merchant, (int)TerminalTypes.POS);
            int miniPos = NewTerminal(bankId, merchant, (int)TerminalTypes.MiniPOS);
            // Two approved rows today on two terminal types, one declined today and one approved
            // yesterday. Only the first two make today's 2 approved and 1000 + 500 = 1500.
            Transaction(pos, merchant, 1000);
            Transaction(miniPos, merchant, 500);
            Transaction(pos, merchant, 700, responseCode: 51);
            Transaction(pos, merchant, 900, date: DateTime.Today.AddDays(-1));
            OpenSupportTicket(bankId, merchant, pos);

            var response = service.FetchDashboard(WithSession(new FetchBankDashboardReq { BankId = bankId }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            var dashboard = response.Dashboard;
            Assert.Equal(2, dashboard.TodayApprovedTransactions);
            Assert.Equal(1500m, dashboard.TodayApprovedTransactionsAmount);
            // Each series is expected to hold only today's point, so yesterday's transaction lies
            // outside the charted days.
            Assert.Equal(Point(DateTime.Today, 2), SinglePoint(dashboard.TransactionsPerDay, "Approved Transactions"));
            Assert.Equal(Point(DateTime.Today, 1), SinglePoint(dashboard.TransactionsPerDay, "Decliend Transactions"));
            // This series carries approved counts per terminal type, not amounts: 2 for all, 1
            // each for POS and MiniPOS, and a zero point for Web Terminal, which has no terminal
            // here. The declined POS row is not counted.
            Assert.Equal(Point(DateTime.Today, 2), SinglePoint(dashboard.TransactionsAmountsPerDay, "All Terminals"));
            Assert.Equal(Point(DateTime.Today, 1), SinglePoint(dashboard.TransactionsAmountsPerDay, "POS"));
            Assert.Equal(Point(DateTime.Today, 1), SinglePoint(dashboard.TransactionsAmountsPerDay, "MiniPOS"));
            Assert.Equal(Point(DateTime.Today, 0), SinglePoint(dashboard.TransactionsAmountsPerDay, "Web Terminal"));
            long merchantId = Scalar<long>("SELECT MerchantId FROM Merchants WHERE MerchantRefId = @merchant", new { merchant });
            // The merchant timeline is titled with the random MerchantId, read back from the
            // table.
            Assert.Equal(Point(DateTime.Today, 2), SinglePoint(dashboard.TerminalsTimeline, "Merchant # " + merchantId));
            Assert.Equal(1, dashboard.UnHandledRequests);
            Assert.Equal(1, dashboard.MerchantCount);
        }

        [Fact]
        public void FetchMerchantDashboardShowsTheMerchantsBalanceTransactionsAndOpenTickets()
        {
            long bankId = NewBank();
            // With settlement currency 414 the response reports three decimals, so the stored
            // balance 12345 is shown as 12.345. qrLink true makes the response carry a QR link
            // URL.
            int merchant = NewMerchant(bankId, settlementCurrency: 414, qrLink: true);
            int other = NewMerchant(bankId);
            int node = NewTerminal(bankId, merchant);
            // The balance row is inserted directly, keyed by MerchantRefID.
            Execute("INSERT INTO AMSBalances (MerchantRefID, Balance, LastUpdateDate) VALUES (@merchant, 12345, NOW(3))", new { merchant });
            Transaction(node, merchant, 3000);
            Transaction(node, merchant, 2000);
            Transaction(node, merchant, 100, responseCode: 5);
            // The other merchant's 4000 on its own terminal must stay out of this dashboard.
            Transaction(NewTerminal(bankId, other), other, 4000);
            OpenSupportTicket(bankId, merchant, node);

            var response = service.FetchMerchantDashboard(WithSession(new FetchMerchantDashboardReq { MerchantRefId = merchant, BankId = bankId }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Equal(3, response.DecimalFraction);
            var dashboard = response.Dashboard;
            Assert.Equal(12345m, dashboard.MerchantBalance);
            Assert.Equal("12.345", dashboard.MerchantBalanceFormatted);
            // Only this merchant's approved rows count, 3000 + 2000 = 5000; the declined 100
            // appears in the declined series instead.
            Assert.Equal(2, dashboard.TodayApprovedTransactions);
            Assert.Equal(5000m, dashboard.TodayApprovedTransactionsAmount);
            Assert.Equal(Point(DateTime.Today, 1), SinglePoint(dashboard.TransactionsPerDay, "Decliend Transactions"));
            long terminalId = Scalar<long>("SELECT TerminalId FROM Terminals WHERE NodeId = @node", new { node });
            // The terminal timeline counts all three rows of the terminal, the declined one
            // included.
            Assert.Equal(3L, SinglePoint(dashboard.TerminalsTimeline, "Terminal # " + terminalId)[1]);
            Assert.Equal(1, dashboard.UnHandledRequests);
            long merchantId = Scalar<long>("SELECT MerchantId FROM Merchants WHERE MerchantRefId = @merchant", new { merchant });
            // The QR link ends with the merchant's MerchantId and name joined by an underscore.
            Assert.EndsWith("/?q=" + merchantId + "_" + Scalar<string>("SELECT MerchantName FROM Merchants WHERE MerchantRefId = @merchant", new { merchant }), response.QRLinkURL);
        }

        [Fact]
        public void FetchMerchantDashboardOfABranchCountsOnlyTheBranchsTransactions()
        {
            long bankId = NewBank(414);
            int merchant = NewMerchant(bankId);
            // The branch is inserted directly for the merchant, and its id goes to the branch
            // terminal's link row and its transaction.
            long branchId = Scalar<long>("INSERT INTO MerchantBranches (Code, Name, InsertionDate, MerchantRefId) VALUES ('B1', 'Branch', NOW(3), @merchant); SELECT LAST_INSERT_ID();", new { merchant });
            int branchTerminal = NewTerminal(bankId, merchant, branchId: branchId);
            Transaction(branchTerminal, merchant, 800);
            // A second terminal of the same merchant without a branch; its 600 must not reach the
            // branch dashboard.
            Transaction(NewTerminal(bankId, merchant), merchant, 600);

            // The request names only the branch and no MerchantRefId, and the test still expects
            // three decimals with the bank's default currency at 414.
            var response = service.FetchMerchantDashboard(WithSession(new FetchMerchantDashboardReq { MerchantBranchId = branchId, BankId = bankId }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Equal(3, response.DecimalFraction);
            Assert.Equal(1, response.Dashboard.TodayApprovedTransactions);
            Assert.Equal(800m, response.Dashboard.TodayApprovedTransactionsAmount);
            Assert.Equal("Branch Transaction", response.Dashboard.TransactionsPerDay.ChartTitle);
        }

        [Fact]
        public void FetchActiveTerminalSplitsTheBanksTerminalsByTheActivityThreshold()
        {
            long bankId = NewBank();
            int merchant = NewMerchant(bankId);
            int busy = NewTerminal(bankId, merchant);
            int quiet = NewTerminal(bankId, merchant);
            // A third terminal with no transactions at all.
            NewTerminal(bankId, merchant);
            Transaction(busy, merchant, 100);
            Transaction(busy, merchant, 100);
            Transaction(quiet, merchant, 1500);

            // Worked split over three terminals holding 2 × 100, 1 × 1500 and nothing. By count
            // with threshold 2 only the first qualifies: 1 of 3 active gives 33.33 and 66.67. By
            // amount with threshold 200 the first (200) and second (1500) qualify, giving 66.67
            // and 33.33. Each name carries its count in brackets.
            var byCount = service.FetchActiveTerminal(WithSession(new FetchActiveTerminalsReq { BankId = bankId, RequestPref = Preference(2, true) }));
            var byAmount = service.FetchActiveTerminal(WithSession(new FetchActiveTerminalsReq { BankId = bankId, RequestPref = Preference(200, false) }));

            Assert.Equal(SuccessEnum.Success, byCount.Success);
            Assert.Equal(new[] { "Active(1)|33.33", "Inactive(2)|66.67" }, byCount.Result.Select(v => v.ElementName + "|" + v.Value).ToArray());
            Assert.Equal(new[] { "Active(2)|66.67", "Inactive(1)|33.33" }, byAmount.Result.Select(v => v.ElementName + "|" + v.Value).ToArray());
        }

        [Fact]
        public void FetchInactiveTerminalListsTheTerminalsBelowTheThreshold()
        {
            long bankId = NewBank();
            int merchant = NewMerchant(bankId);
            int busy = NewTerminal(bankId, merchant);
            int quiet = NewTerminal(bankId, merchant);
            int idle = NewTerminal(bankId, merchant);
            Transaction(busy, merchant, 100);
            Transaction(busy, merchant, 100);
            Transaction(quiet, merchant, 100);

            // With a count threshold of 1, the terminals holding 1 and 0 transactions are listed
            // and the one with 2 is not. The list comes back ordered by TerminalId, which the
            // expected array rebuilds from the NodeIds.
            var response = service.FetchInactiveTerminal(WithSession(new FetchInactiveTerminalTableReq { BankId = bankId, RequestPref = Preference(1, true) }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Equal(new[] { quiet, idle }.OrderBy(n => Scalar<long>("SELECT TerminalId FROM Terminals WHERE NodeId = @n", new { n })).ToArray(),
                response.Terminals.Select(t => t.NodeId).ToArray());
            Assert.Equal(1, response.Terminals.Single(t => t.NodeId == quiet).TransactionsCount);
        }

        [Fact]
        public void TerminalActivityNeedsThePreferences()
        {
            // Neither request carries RequestPref, and both are expected to come back as a
            // SystemException with the single InvalidRequest error.
            var active = service.FetchActiveTerminal(WithSession(new FetchActiveTerminalsReq { BankId = 1 }));
            var inactive = service.FetchInactiveTerminal(WithSession(new FetchInactiveTerminalTableReq { BankId = 1 }));

            Assert.Equal(SuccessEnum.SystemException, active.Success);
            Assert.Equal(MwServerConstants.InvalidRequest, active.Errors.Single());
            Assert.Equal(SuccessEnum.SystemException, inactive.Success);
            Assert.Equal(MwServerConstants.InvalidRequest, inactive.Errors.Single());
        }

        [Fact]
        public void FetchAccountSummarySumsTheMerchantsApprovedTransactionsOfTheLastMonthByChannel()
        {
            // INSERT IGNORE leaves an existing row alone, so reruns against the same database
            // don't fail. The cached type list is reloaded only when it lacks the id.
            Execute("INSERT IGNORE INTO TransactionTypes (TransactionTypeId, TransactionType, DisplayName, TransactionChannel) VALUES (@id, 'WalletPayment', 'Wallet payment', 2)",
                new { id = WalletTransactionType });
            if (!CacheManager.Instance.TransactionTypesList.Any(t => t.TransactionTypeId == WalletTransactionType))
                CacheManager.Instance.Init();
            long bankId = NewBank(414);
            int merchant = NewMerchant(bankId);
            int node = NewTerminal(bankId, merchant);
            // Worked sums: POS is 1000 plus its tip 100 = 1100 with method 1, e-commerce is 2000
            // with method 0, and wallet is 500 by transaction type. The declined 7000 and the 9000
            // of two months ago are left out.
            Transaction(node, merchant, 1000, tip: 100, methodId: 1);
            Transaction(node, merchant, 2000, methodId: 0);
            Transaction(node, merchant, 500, txnTypeId: WalletTransactionType);
            Transaction(node, merchant, 7000, responseCode: 5, methodId: 0);
            Transaction(node, merchant, 9000, date: DateTime.Now.AddMonths(-2));

            // Here the bank comes from the session argument, not from the request.
            var response = service.FetchAccountSummary(WithSession(new FetchAccountSummaryReq { MerchantRefId = merchant }, bankId));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Equal(1100m, response.POSTotal);
            Assert.Equal(2000m, response.EcommerceTotal);
            Assert.Equal(500m, response.WalletTotal);
            Assert.Equal(3, response.DecimalFraction);
        }

        [Fact]
        public void FetchActiveMerchantCountsTheMerchantsThatReachTheBanksThreshold()
        {
            long bankId = NewBank();
            // A threshold of two transactions is saved as the bank's system preference, since the
            // request below carries no preference of its own.
            var preference = Preference(2, true);
            preference.BankId = bankId;
            Assert.Equal(SuccessEnum.Success, new SysPrefrenceService().Save(WithSession(new SaveSysPrefrenceReq { SystemPrefrence = preference })).Success);
            int active = NewMerchant(bankId);
            int declined = NewMerchant(bankId);
            NewMerchant(bankId);
            int activeNode = NewTerminal(bankId, active);
            int declinedNode = NewTerminal(bankId, declined);
            // The active merchant has two approved rows, today and at 01:00 yesterday, both inside
            // the window. The second has one approved and one declined row, so it stays below 2,
            // and the third has none. That gives 3 merchants, 1 active.
            Transaction(activeNode, active, 100);
            Transaction(activeNode, active, 100, date: DateTime.Today.AddDays(-1).AddHours(1));
            Transaction(declinedNode, declined, 100);
            Transaction(declinedNode, declined, 100, responseCode: 51);

            var response = service.FetchActiveMerchant(WithSession(new FetchActiveMerchantReq { BankId = bankId }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Equal(3, response.TotalMerchantsCount);
            Assert.Equal(1, response.TotalActiveMerchantsCount);
        }
    }
}
