/*
 * Checks ReportService and BalanceManagementService against rows the tests insert straight into
 * the database, calling each service with a session from WithSession. The fraud tests build a
 * bank, merchant, terminal and transaction for a past day. They then check the cycle row written
 * to FraudReports, the file names and the "!~"-separated report lines. The export test runs an
 * exchange-rate export in one session and polls the export list until its file appears. The
 * balance tests seed AMS and shadow audits and check filtering by audit type, merchant, date and
 * transaction type, as well as refusal of bad requests.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Common.Constants;
using Common.Message.BalanceManagement;
using Common.Message.ExchangeRatesMessages;
using Common.Message.ReportMessages;
using Framework.Definitions;
using SOLRANEX.Services.Transform;
using SOLRANEX.Utilities;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    /// <summary>The fraud reports, the files that the portal's exports wrote, and the balance audits.</summary>
    public class ReportTests
    {
        private readonly ReportService service = new ReportService();

        public ReportTests()
        {
            TestServer.Start();
        }

        /// <summary>
        /// Inserts a merchant with a random nine-digit MerchantId (100000000 to 999999999) and
        /// acquirer 4455. It returns the generated MerchantRefId through LAST_INSERT_ID.
        /// </summary>
        private static int NewMerchant(long bankId, DateTime creationDate)
        {
            return Scalar<int>(
                "INSERT INTO Merchants (MerchantId, MerchantName, BankId, CreationDate, AcquirerId) " +
                "VALUES (FLOOR(RAND() * 900000000) + 100000000, 'Fraud shop', @bankId, @creationDate, '4455'); SELECT LAST_INSERT_ID();",
                new { bankId, creationDate });
        }

        /// <summary>
        /// Copies the user id and session id from another request, so several calls run as one
        /// session. The export test needs this to see that session's files.
        /// </summary>
        private static T AsUser<T>(T request, Framework.Definitions.Transform.TransformRequestBase session) where T : Framework.Definitions.Transform.TransformRequestBase
        {
            request.CurrentUserId = session.CurrentUserId;
            request.SessionId = session.SessionId;
            return request;
        }

        [Fact]
        public void FetchFraudReportsStartsACycleAndReportsTheDaysMerchantsAndTransactions()
        {
            // A random bank name keeps the file names distinct, since the name is part of each
            // report file name.
            string bankName = "Fraud" + Guid.NewGuid().ToString("N").Substring(0, 8);
            long bankId = NewBank(bankName);
            DateTime day = DateTime.Today.AddDays(-3);
            int merchant = NewMerchant(bankId, day.AddHours(9));
            long merchantId = Scalar<long>("SELECT MerchantId FROM Merchants WHERE MerchantRefId = @merchant", new { merchant });
            int node = NewTerminal(bankId);
            // Field 7 of the transaction line is checked against the type set here.
            Execute("UPDATE Terminals SET TerminalTypeId = 102 WHERE NodeId = @node", new { node });
            // One transaction of 2500 at ten o'clock on the report day. Its masked card number and
            // RRN 998877 must show up in the report line.
            Execute("INSERT INTO Transactions (Date, Amount, MerchantRefId, ResponseCode, TerminalId, TerminalNodeId, TxnTypeId, RRN, CardNo) " +
                    "SELECT @date, 2500, @merchant, 0, te.TerminalId, te.NodeId, 1, 998877, '512345******1234' FROM Terminals te WHERE te.NodeId = @node",
                new { date = day.AddHours(10), merchant, node });

            var response = service.FetchFraudReports(WithSession(new FetchFraudReportReq { BankId = bankId, ReportDate = day, ReportType = (int)ReportType.All }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            // The cycle row written for this bank and day supplies the id that ends both file
            // names.
            int cycle = Scalar<int>("SELECT Id FROM FraudReports WHERE BankId = @bankId AND ReportDate = @day", new { bankId, day });
            var merchantReport = response.ReportData.Single(r => r.ReportType == ReportType.FraudMerchant);
            // The file name is the report kind, then the bank name, then the date as yyyMMdd, then
            // the cycle id and ".txt". The yyy format still prints a four-digit year in full.
            Assert.Equal("MerchantFraud" + bankName + day.ToString("yyyMMdd") + cycle + ".txt", merchantReport.FileName);
            Assert.StartsWith("C!~M!~" + merchantId + "!~!~4455!~Fraud shop!~", merchantReport.ReportLogs);
            var transactionReport = response.ReportData.Single(r => r.ReportType == ReportType.FraudTransaction);
            Assert.Equal("TransactionFraud" + bankName + day.ToString("yyyMMdd") + cycle + ".txt", transactionReport.FileName);
            // Splitting on "!~" gives field 0 as the merchant id, 4 the masked card, 7 the
            // channel, 11 the amount and 17 the RRN.
            string[] fields = transactionReport.ReportLogs.TrimEnd().Split(new[] { "!~" }, StringSplitOptions.None);
            Assert.Equal(merchantId.ToString(), fields[0]);
            Assert.Equal("512345******1234", fields[4]);
            Assert.Equal("POS", fields[7]);
            Assert.Equal(2500m, decimal.Parse(fields[11]));
            Assert.Equal("998877", fields[17]);
        }

        [Fact]
        public void FetchFraudReportsReportsTheDayAfterTheLastCycle()
        {
            long bankId = NewBank();
            DateTime firstDay = DateTime.Today.AddDays(-5);
            // The first call records a cycle for firstDay.
            service.FetchFraudReports(WithSession(new FetchFraudReportReq { BankId = bankId, ReportDate = firstDay, ReportType = (int)ReportType.FraudMerchant }));

            // Even though today is asked for, the service reports the day after the last cycle.
            var next = service.FetchFraudReports(WithSession(new FetchFraudReportReq { BankId = bankId, ReportDate = DateTime.Today, ReportType = (int)ReportType.FraudMerchant }));

            Assert.Equal(SuccessEnum.Success, next.Success);
            Assert.Equal(firstDay.AddDays(1), next.ReportData.Single().ReportDate);
            // The cycles table then holds exactly those two days, in insertion order.
            Assert.Equal(firstDay.ToString("yyyy-MM-dd") + "," + firstDay.AddDays(1).ToString("yyyy-MM-dd"),
                Scalar<string>("SELECT GROUP_CONCAT(DATE_FORMAT(ReportDate, '%Y-%m-%d') ORDER BY Id) FROM FraudReports WHERE BankId = @bankId", new { bankId }));
        }

        [Fact]
        public void FetchFraudReportsRefusesABankThatDoesNotExist()
        {
            // int.MaxValue serves as a bank id with no row. The refusal is a SystemException, and
            // no cycle row is written.
            var response = service.FetchFraudReports(WithSession(new FetchFraudReportReq { BankId = int.MaxValue, ReportDate = DateTime.Today, ReportType = (int)ReportType.All }));

            Assert.Equal(SuccessEnum.SystemException, response.Success);
            Assert.Equal(MwServerConstants.InvalidRequest, response.Errors.Single());
            Assert.Equal(0, Scalar<int>("SELECT COUNT(*) FROM FraudReports WHERE BankId = @bankId", new { bankId = int.MaxValue }));
        }

        [Fact]
        public void SearchExportedFilesDownloadsListsTheFilesThatTheUsersExportsWrote()
        {
            // An empty request used only to get a session. Every later search reuses its user and
            // session through AsUser.
            var session = WithSession(new SearchExportedFilesDownloadReq());
            var export = new ExchangeRateService().Search(AsUser(new SearchExchangeRateReq { IsForExport = true, DisplayLength = 10 }, session));
            Assert.Equal(SuccessEnum.Success, export.Success);

            SearchExportedFilesDownloadRes found = null;
            var clock = Stopwatch.StartNew();
            // The export file is written asynchronously. This loop polls every 100 ms for an entry
            // with Status 2 and gives up after 20 seconds; found keeps the last response either
            // way.
            while (clock.Elapsed < TimeSpan.FromSeconds(20))
            {
                found = service.SearchExportedFilesDownloads(AsUser(new SearchExportedFilesDownloadReq { Status = 2, DisplayLength = 10 }, session));
                if (found.TotalCount > 0)
                    break;
                Thread.Sleep(100);
            }
            // This session must have no entry with Status 3, and a fresh session must see none of
            // this user's files.
            var failed = service.SearchExportedFilesDownloads(AsUser(new SearchExportedFilesDownloadReq { Status = 3, DisplayLength = 10 }, session));
            var otherUser = service.SearchExportedFilesDownloads(WithSession(new SearchExportedFilesDownloadReq { DisplayLength = 10 }));

            Assert.Equal(SuccessEnum.Success, found.Success);
            Assert.Equal(1, found.TotalCount);
            var file = found.ExportedFilesDownloads.Single();
            Assert.StartsWith("ExchangeRateReport_", file.ExportFileName);
            Assert.StartsWith("Currency_Name,Currency_Code,Buy_Rate,Sell_Rate", File.ReadAllText(file.ExportFileFullPath));
            Assert.Equal(0, failed.TotalCount);
            Assert.Equal(0, otherUser.TotalCount);
        }

        [Fact]
        public void SearchBalanceManagementSearchesTheAmsOrTheShadowBalanceAudit()
        {
            long bankId = NewBank();
            int merchant = NewMerchant(bankId, DateTime.Now);
            // A balance of 100 for the merchant with two audits, one three days old and one made
            // now.
            long balanceId = Scalar<long>("INSERT INTO AMSBalances (MerchantRefID, Balance, LastUpdateDate) VALUES (@merchant, 100, NOW(3)); SELECT LAST_INSERT_ID();", new { merchant });
            Execute("INSERT INTO AMSBalanceAudits (AuditMessage, AMSBalanceId, CreateDate) VALUES ('limit raised', @balanceId, NOW(3) - INTERVAL 3 DAY), ('balance topped up', @balanceId, NOW(3))", new { balanceId });
            Execute("INSERT INTO ShadowBalanceAudits (MerchantRefId, OriginalTrxnId, AuditMessage, CreateDate, MethodId, TransactionTypeId) " +
                    "VALUES (@merchant, 11, 'sale held', NOW(3), 1, 1), (@merchant, 12, 'refund held', NOW(3), 1, 2)", new { merchant });
            var balances = new BalanceManagementService();

            // AuditType 1 reads the AMS audits, linked to the merchant through its balance.
            // AuditType 2 reads the shadow audits.
            var ams = balances.SearchBalanceManagement(WithSession(new SearchBalanceManagementReq { BankId = bankId, AuditType = 1, DisplayLength = 10 }));
            var amsToday = balances.SearchBalanceManagement(WithSession(new SearchBalanceManagementReq { BankId = bankId, AuditType = 1, MerchantRefId = merchant, StartDate = DateTime.Today, DisplayLength = 10 }));
            var shadowRefunds = balances.SearchBalanceManagement(WithSession(new SearchBalanceManagementReq { BankId = bankId, AuditType = 2, TransactionTypeId = 2, DisplayLength = 10 }));

            Assert.Equal(SuccessEnum.Success, ams.Success);
            Assert.Equal(2, ams.TotalCount);
            // Newest first: the audit made now comes before the three-day-old one.
            Assert.Equal(new[] { "balance topped up", "limit raised" }, ams.BalanceAudit.Select(a => a.AuditMessage).ToArray());
            Assert.Equal(merchant, ams.BalanceAudit.First().MerchantRefId);
            Assert.Equal("Fraud shop", ams.BalanceAudit.First().MerchantName);
            // A StartDate of today drops the three-day-old audit.
            Assert.Equal(new[] { "balance topped up" }, amsToday.BalanceAudit.Select(a => a.AuditMessage).ToArray());
            // TransactionTypeId 2 keeps only the second shadow row.
            Assert.Equal(1, shadowRefunds.TotalCount);
            Assert.Equal("refund held", shadowRefunds.BalanceAudit.Single().AuditMessage);
        }

        [Fact]
        public void SearchBalanceManagementNeedsAnAuditTypeAndABank()
        {
            var balances = new BalanceManagementService();

            // A missing AuditType and a negative bank id are each refused as a business error with
            // InvalidRequest.
            var noType = balances.SearchBalanceManagement(WithSession(new SearchBalanceManagementReq { BankId = 1, DisplayLength = 10 }));
            var negativeBank = balances.SearchBalanceManagement(WithSession(new SearchBalanceManagementReq { BankId = -1, AuditType = 1, DisplayLength = 10 }));

            Assert.Equal(SuccessEnum.BusinessError, noType.Success);
            Assert.Equal(BusinessExceptionConstants.InvalidRequest, noType.Errors.Single());
            Assert.Equal(SuccessEnum.BusinessError, negativeBank.Success);
            Assert.Equal(BusinessExceptionConstants.InvalidRequest, negativeBank.Errors.Single());
        }
    }
}
