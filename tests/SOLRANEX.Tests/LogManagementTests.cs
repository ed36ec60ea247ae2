/*
 * Checks LogManagementService's reads of the logs the program writes: exceptions logged through
 * LogManager, exception and communication logs fetched from the PWMS host over HTTP, audit entries
 * made when a user change is held for approval, and Benefit errors stored without a session. Cases
 * that change shared system parameters, such as maintenance mode or the log folder, restore them
 * in finally blocks so other cases see the usual values. The PWMS cases then read the journal file
 * the host writes, one JSON object per line, to see exactly what the service forwarded and in what
 * order.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.AuditLogMessagess;
using Common.Message.CommnuicationLogMessages;
using Common.Message.ExecptionLogMessages;
using Common.Message.IntegrationMessages.Benefit;
using Common.Message.TahweelMessages;
using Common.Message.UserMessages;
using Framework.Definitions;
using Framework.Manager;
using Newtonsoft.Json.Linq;
using SOLRANEX.Services.Transform;
using Stubs.Pwms;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    /// <summary>The exception, PWMS and audit logs that the portal searches, and the Benefit errors it keeps.</summary>
    public class LogManagementTests
    {
        private readonly LogManagementService service = new LogManagementService();

        public LogManagementTests()
        {
            TestServer.Start();
        }

        /// <summary>An exception thrown and caught, as the program logs it; returns its ticket number.</summary>
        private static long LogThrownException(string message, long communicationLogId = 0)
        {
            try
            {
                // Throwing for real gives the exception a stack trace that names this method,
                // which the search case looks for.
                throw new InvalidOperationException(message);
            }
            catch (InvalidOperationException ex)
            {
                // Returns the id LogException assigns, which the searches use as the ticket
                // number. With the default communicationLogId of 0, the exception stays out of the
                // communication-log filter, as the first case shows.
                return LogManager.LogException(ex, communicationLogId, "10.1.2.3");
            }
        }

        private static JObject[] Journal(string file)
        {
            // Each journal line is parsed as one JSON object, keeping the order in which the host
            // wrote them.
            return File.ReadAllLines(file).Select(JObject.Parse).ToArray();
        }

        [Fact]
        public void FetchAllExceptionLogReturnsEveryLoggedExceptionOrThoseOfACommunicationLog()
        {
            // A communication log row is made first so that one exception can be tied to its id.
            long communicationLogId = LogManager.LogCommunicationMessage(internalRequest: "{}", serviceName: "LogManagementTests");
            long alone = LogThrownException("alone " + Guid.NewGuid());
            long withMessage = LogThrownException("with message " + Guid.NewGuid(), communicationLogId);

            var all = service.FetchAllExceptionLog(WithSession(new FetchAllExceptionLogReq()));
            var ofMessage = service.FetchAllExceptionLog(WithSession(new FetchAllExceptionLogReq { CommunicationogId = communicationLogId }));

            Assert.Equal(SuccessEnum.Success, all.Success);
            Assert.Contains(alone, all.ExceptionLogs.Select(l => l.Id));
            Assert.Contains(withMessage, all.ExceptionLogs.Select(l => l.Id));
            // The filtered search returns only the linked exception, while the unfiltered search
            // holds both.
            Assert.Equal(new[] { withMessage }, ofMessage.ExceptionLogs.Select(l => l.Id).ToArray());
        }

        [Fact]
        public void LogBenefitErrorKeepsTheErrorWithoutASessionEvenInMaintenanceMode()
        {
            var id = Guid.NewGuid();
            // Maintenance mode is on only around the call. The finally turns it off even if the
            // call throws, so it cannot leak into other cases.
            SetSystemParameter(ConfParameterConstants.MaintenanceMode, "true");
            BenefitErrorRes response;
            try
            {
                // There is no WithSession here: the request carries no session and must still be
                // stored.
                response = service.LogBenefitError(new BenefitErrorReq { Id = id, PaymentId = "PAY-17", Error = "Card declined by issuer" });
            }
            finally
            {
                SetSystemParameter(ConfParameterConstants.MaintenanceMode, "false");
            }

            Assert.Equal(SuccessEnum.Success, response.Success);
            // The lookup passes the Guid in its string form.
            Assert.Equal("PAY-17|Card declined by issuer", Scalar<string>("SELECT CONCAT(PaymentId, '|', Error) FROM BenefitErrors WHERE Id = @id", new { id = id.ToString() }));
        }

        [Fact]
        public void SearchExceptionLogFindsTheTicketAndReadsItsDetailsFromTheLogFile()
        {
            string message = "search me " + Guid.NewGuid();
            string logFolder = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.PathToSaveLogs);
            // The search reads log details from files under PathToSaveLogs. For this case the
            // folder points at a new temp directory, and the finally restores the old value.
            SetSystemParameter(ConfParameterConstants.PathToSaveLogs, Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            long ticket;
            SearchExceptionLogRes byTicket, byDate;
            try
            {
                ticket = LogThrownException(message);

                // A ticket search needs no dates; DisplayLength only sizes the page.
                byTicket = service.SearchExceptionLog(WithSession(new SearchExceptionLogReq { TicketNo = ticket, DisplayLength = 10 }));
                // Searching today's range sorted by Id descending with a page of 1000 puts the
                // newest tickets first, so this ticket is reached even after many earlier logs
                // that day.
                byDate = service.SearchExceptionLog(WithSession(new SearchExceptionLogReq { DateFrom = DateTime.Today, DateTo = DateTime.Today, SortCol = "Id", SortDir = "desc", DisplayLength = 1000 }));
            }
            finally
            {
                SetSystemParameter(ConfParameterConstants.PathToSaveLogs, logFolder);
            }

            Assert.Equal(SuccessEnum.Success, byTicket.Success);
            Assert.Equal(1, byTicket.TotalCount);
            var log = byTicket.Logs.Single();
            Assert.Equal(ticket, log.Id);
            Assert.Equal(message + " -- IP: 10.1.2.3", log.Message);
            Assert.Equal(typeof(InvalidOperationException).FullName, log.ExceptionType);
            // The stack trace names LogThrownException because the exception was really thrown
            // there.
            Assert.Contains(nameof(LogThrownException), log.StackTrace);
            Assert.Contains(ticket, byDate.Logs.Select(l => l.Id));
        }

        [Fact]
        public void SearchExceptionLogPWMSForwardsTheSearchAndReturnsTheHostsExceptionLog()
        {
            // GetTempFileName creates an empty file, which is given to the host as its journal
            // path.
            string journal = Path.GetTempFileName();
            using (var host = PwmsStandIn.Start(PwmsStandIn.DefaultPrefix, journal))
            {
                // A bare POST with an empty body to the host's SearchExceptionLog action makes the
                // host record one exception, which the service's search then returns.
                using (var client = new WebClient())
                    client.UploadString(host.Prefix + "SearchExceptionLog", "POST", "");

                var response = service.SearchExceptionLogPWMS(WithSession(new SearchExceptionLogReq { DateFrom = DateTime.Today, DisplayLength = 10 }));

                Assert.Equal(SuccessEnum.Success, response.Success);
                Assert.Equal(1, response.TotalCount);
                Assert.Equal("The request is not valid: no body.", response.Logs.Single().Message);
            }
            // The last journal entry is the service's forwarded search, made after the bare POST.
            var forwarded = Journal(journal).Last();
            Assert.Equal("SearchExceptionLog", (string)forwarded["Action"]);
            // The forwarded request carries ChannelId 1, the search's DateFrom and a non-empty
            // SecureHash. The host checks that hash against its key, as the refused-search case
            // shows.
            Assert.Equal(1, (int)forwarded["Request"]["ChannelId"]);
            Assert.Equal(DateTime.Today, (DateTime)forwarded["Request"]["DateFrom"]);
            Assert.False(string.IsNullOrEmpty((string)forwarded["Request"]["SecureHash"]));
        }

        [Fact]
        public void SearchCommunicationLogPWMSReturnsTheRequestsTheHostReceived()
        {
            string journal = Path.GetTempFileName();
            using (PwmsStandIn.Start(PwmsStandIn.DefaultPrefix, journal))
            {
                // A first search gives the host one request to record, so the communication log
                // search finds exactly that one.
                Assert.Equal(SuccessEnum.Success, service.SearchExceptionLogPWMS(WithSession(new SearchExceptionLogReq { DisplayLength = 10 })).Success);

                var response = service.SearchCommunicationLogPWMS(WithSession(new CommunicationLogSearchPWMSReq { ClientId = "1", DateFrom = DateTime.Today, DisplayLength = 10 }));

                Assert.Equal(SuccessEnum.Success, response.Success);
                Assert.Equal(1, response.TotalCount);
                // InternalRequest and InternalResponse hold the JSON of the earlier exception-log
                // search and of the host's successful reply to it.
                Assert.Contains("\"ChannelId\":1", response.Logs.Single().InternalRequest);
                Assert.Contains("\"Success\":true", response.Logs.Single().InternalResponse);
            }
            var forwarded = Journal(journal);
            // Both searches reach the host and are journaled in the order they were called.
            Assert.Equal(new[] { "SearchExceptionLog", "SearchCommunicationLog" }, forwarded.Select(l => (string)l["Action"]).ToArray());
            Assert.Equal("1", (string)forwarded.Last()["Request"]["ClientId"]);
        }

        [Fact]
        public void APwmsSearchThatTheHostRefusesIsABusinessError()
        {
            string journal = Path.GetTempFileName();
            // The host is started with a different key, so the SecureHash the service computes
            // does not match and the host refuses both searches.
            using (PwmsStandIn.Start(PwmsStandIn.DefaultPrefix, journal, "another key"))
            {
                var exceptions = service.SearchExceptionLogPWMS(WithSession(new SearchExceptionLogReq { DisplayLength = 10 }));
                var communications = service.SearchCommunicationLogPWMS(WithSession(new CommunicationLogSearchPWMSReq { DisplayLength = 10 }));

                Assert.Equal(SuccessEnum.BusinessError, exceptions.Success);
                // The host's refusal text is passed through as the single error, with
                // BusinessError rather than a system failure.
                Assert.Equal("Invalid secure hash.", exceptions.Errors.Single());
                Assert.Equal(SuccessEnum.BusinessError, communications.Success);
                Assert.Equal("Invalid secure hash.", communications.Errors.Single());
            }
            // Both refused requests were still journaled, so the refusal happens at the host after
            // the requests arrive.
            Assert.Equal(2, Journal(journal).Length);
        }

        [Fact]
        public void SearchAuditDetailsLogFindsTheAuditOfAUserChangeHeldForApproval()
        {
            // RequestIp is set so that the audit row records it; the assertions look for it in
            // both the row and the export file.
            var request = WithSession(new SaveUserReq
            {
                RequestIp = "10.9.8.7",
                User = new UserProfile { UserName = "audited" + Guid.NewGuid().ToString("N").Substring(0, 8), FullName = "Audited", BankId = 1, UserType = "BankUser" }
            });
            // SaveUser holds the new user for approval instead of saving it, and the audit entry
            // is written at that point.
            var held = new UserManagementService().SaveUser(request);
            Assert.True(held.IsSubmittedForApproval);

            // The audit's UserName equals the request's SessionId, so filtering on that value
            // isolates this case's entry.
            var response = service.SearchAuditDetailsLog(WithSession(new SearchAuditDetailsLogReq { UserName = request.SessionId, DisplayLength = 10 }));
            // Filtering by the pipeline id, the Waiting status and the User operation type finds
            // the same audit row.
            var byPipeline = service.SearchAuditDetailsLog(WithSession(new SearchAuditDetailsLogReq
            {
                ApprovalId = held.PipelineId.Value, ApprovalStatus = (int)PipelineStatus.Waiting, OperationTypeList = ((int)PipelineOperations.User).ToString(), DisplayLength = 10
            }));
            // Asking for the Merchant operation type on the same pipeline finds nothing, so
            // OperationTypeList really narrows the search.
            var otherOperation = service.SearchAuditDetailsLog(WithSession(new SearchAuditDetailsLogReq
            {
                ApprovalId = held.PipelineId.Value, OperationTypeList = ((int)PipelineOperations.Merchant).ToString(), DisplayLength = 10
            }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Equal(1, response.TotalCount);
            var audit = response.AuditDetailsLog.Single();
            Assert.Equal(request.SessionId, audit.UserName);
            Assert.Equal("10.9.8.7", audit.IPAddress);
            Assert.Equal((int)PipelineOperations.User, audit.OperationType);
            Assert.Equal((int)PipelineActions.Add, audit.ActionType);
            // For an Add, the serialized data still names the user fields, such as User.UserName.
            Assert.Contains("User.UserName", audit.OldDataUpdateSerialized);
            Assert.Equal(audit.AuditLogId, byPipeline.AuditDetailsLog.Single().AuditLogId);
            Assert.Empty(otherOperation.AuditDetailsLog);
            // The search also writes an export file. Its URL is a file URI whose local path holds
            // the audit rows, including the IP.
            Assert.Contains("10.9.8.7", File.ReadAllText(new Uri(response.ExportFileUrl).LocalPath));
        }
    }
}
