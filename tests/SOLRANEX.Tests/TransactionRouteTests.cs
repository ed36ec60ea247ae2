/*
 * Tests TransactionRouteService adding, updating, fetching, listing, deleting and searching
 * routes, each call made with a new logged-in session. A route ties a BIN to a bank and a host
 * reference. Tests use random BINs, and where a search or uniqueness check depends on it, a new
 * bank, so rows from other tests or runs do not interfere. Only the search test saves a real host,
 * because only it checks a joined host name.
 */
using System;
using System.Linq;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.HostMessages;
using Common.Message.TransactionRouteMessages;
using Framework.Definitions;
using SOLRANEX.Services.Transform;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    public class TransactionRouteTests
    {
        /// <summary>
        /// Shared across instances, so successive NewBin calls draw from one sequence.
        /// </summary>
        private static readonly Random random = new Random();
        private readonly TransactionRouteService service = new TransactionRouteService();

        public TransactionRouteTests()
        {
            TestServer.Start();
        }

        private static string NewBin()
        {
            // Six digits then four, so 123456 and 7890 give the ten-digit string 1234567890.
            return random.Next(100000, 999999).ToString() + random.Next(1000, 9999);
        }

        private static int NewHost(string name)
        {
            // Saves a real host whose name the search must return; other tests use host ids 77 and
            // 78, which nothing here creates.
            var saved = new HostService().Save(WithSession(new SaveHostReq { Host = new Host { HostName = name, ServerIp1 = "127.0.0.1", ServerPort1 = 9100, CommunicationMessageFormatId = (int)MessageFormat.ISO8583 } }));
            Assert.Equal(SuccessEnum.Success, saved.Success);
            return saved.HostId;
        }

        private SaveTransactionRouteRes Save(long bankId, int hostRefId, string bin, long id = 0)
        {
            // Id 0 adds a new route, and a non-zero Id updates that route.
            return service.Save(WithSession(new SaveTransactionRouteReq { Route = new TransactionRoute { Id = id, BankId = bankId, HostRefId = hostRefId, Bin = bin } }));
        }

        private TransactionRoute Fetch(long id)
        {
            // Returns only the Route, which is null once the route is gone.
            return service.Fetch(WithSession(new FetchTransactionRouteReq { Id = id })).Route;
        }

        [Fact]
        public void SaveThenFetchReturnsTheRoute()
        {
            string bin = NewBin();

            var saved = Save(1, 77, bin);
            var fetched = service.Fetch(WithSession(new FetchTransactionRouteReq { Id = saved.Id }));

            Assert.Equal(SuccessEnum.Success, saved.Success);
            Assert.Equal(SuccessEnum.Success, fetched.Success);
            // Compared as one array so a single assertion covers all four fields; 1L matches
            // BankId's long type, since a boxed int would not equal a boxed long.
            Assert.Equal(new object[] { saved.Id, 1L, 77, bin }, new object[] { fetched.Route.Id, fetched.Route.BankId, fetched.Route.HostRefId, fetched.Route.Bin });
        }

        [Fact]
        public void FetchAllReturnsEverySavedRoute()
        {
            long first = Save(1, 77, NewBin()).Id;
            long second = Save(1, 78, NewBin()).Id;

            var response = service.FetchAll(WithSession(new FetchAllTransactionRouteReq()));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Contains(first, response.Routes.Select(r => r.Id));
            Assert.Contains(second, response.Routes.Select(r => r.Id));
        }

        [Fact]
        public void DeleteRemovesTheRoute()
        {
            long id = Save(1, 77, NewBin()).Id;

            var response = service.Delete(WithSession(new DeleteTransactionRouteReq { Id = id }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Null(Fetch(id));
        }

        [Fact]
        public void SearchReturnsTheRoutesOfABankWithBankAndHostNamesPagedAndSorted()
        {
            long bankId = NewBank();
            string hostName = "route" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int hostRefId = NewHost(hostName);
            // Saved out of order, so the sort rather than insertion order decides the page.
            Save(bankId, hostRefId, "200");
            Save(bankId, hostRefId, "300");
            Save(bankId, hostRefId, "100");

            // Sorting by Bin descending gives 300, 200, 100; DisplayStart 1 skips one row and
            // DisplayLength 2 takes two, so the page holds 200 and 100 while TotalCount still
            // counts all 3.
            var page = service.Search(WithSession(new SearchTransactionRouteReq { BankId = bankId, SortCol = "Bin", SortDir = "desc", DisplayStart = 1, DisplayLength = 2 }));
            // A Bin filter on the same bank; the single match carries the bank's name and the
            // host's name.
            var byBin = service.Search(WithSession(new SearchTransactionRouteReq { BankId = bankId, Bin = "300" }));

            Assert.Equal(SuccessEnum.Success, page.Success);
            Assert.Equal(3, page.TotalCount);
            Assert.Equal(new[] { "200", "100" }, page.Routes.Select(r => r.Bin).ToArray());
            var route = byBin.Routes.Single();
            Assert.Equal(new object[] { "300", Scalar<string>("SELECT Name FROM Banks WHERE Id = @bankId", new { bankId }), hostName },
                new object[] { route.Bin, route.BankName, route.HostName });
        }

        [Fact]
        public void SaveRefusesABinAlreadyRoutedForTheBankButResavesTheSameRoute()
        {
            long bankId = NewBank();
            string bin = NewBin();
            long id = Save(bankId, 77, bin).Id;

            // The same bank and BIN under a new route is refused.
            var duplicate = Save(bankId, 78, bin);
            // Passing the first route's id makes this an update of that route, which is allowed
            // and moves it to host 78.
            var sameRoute = Save(bankId, 78, bin, id);
            // The same BIN is accepted for a different bank, so uniqueness holds per bank.
            var otherBank = Save(NewBank(), 77, bin);

            Assert.Equal(SuccessEnum.BusinessError, duplicate.Success);
            Assert.Equal("This BIN already used before with this bank!", duplicate.Errors.Single());
            Assert.Equal(SuccessEnum.Success, sameRoute.Success);
            Assert.Equal(78, Fetch(id).HostRefId);
            Assert.Equal(SuccessEnum.Success, otherBank.Success);
            // One row for the bank and BIN: the refused save added nothing and the update did not
            // duplicate the route.
            Assert.Equal(1, Scalar<int>("SELECT COUNT(*) FROM TransactionRoutes WHERE BankId = @bankId AND Bin = @bin", new { bankId, bin }));
        }
    }
}
