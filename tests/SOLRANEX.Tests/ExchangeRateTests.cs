/*
 * Exercises ExchangeRateService end to end. Rates are saved through the service, then read back by
 * id, by currency code or as a full list, updated, deleted, searched with paging and sorting, and
 * exported to a CSV file. Every request is wrapped in a test session, and Save asserts success and
 * a positive id so later steps can use the returned key. Currency codes and names come from
 * Unique. The export is written after Search returns, so its test polls the ExportedFilesDownloads
 * table before reading the file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.ExchangeRatesMessages;
using Framework.Definitions;
using SOLRANEX.Services.Transform;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    public class ExchangeRateTests
    {
        private readonly ExchangeRateService service = new ExchangeRateService();

        public ExchangeRateTests()
        {
            TestServer.Start();
        }

        /// <summary>
        /// Saving a rate without an Id inserts it; the default buy 1.5 and sell 2.25 serve tests
        /// that don't check the rates.
        /// </summary>
        private long Save(string name, string code, decimal buy = 1.5m, decimal sell = 2.25m)
        {
            var response = service.Save(WithSession(new SaveExchangeRateReq { ExRate = new ExchangeRate { CurrencyName = name, CurrencyCode = code, Buy = buy, Sell = sell } }));
            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.True(response.ExRateId > 0);
            return response.ExRateId;
        }

        /// <summary>
        /// Returns only the rate, which is null once the rate has been deleted.
        /// </summary>
        private ExchangeRate Fetch(long id)
        {
            return service.Fetch(WithSession(new FetchExchangeRateReq { Id = id })).ExRate;
        }

        [Fact]
        public void SaveThenFetchFindsTheRateByIdAndByCurrencyCode()
        {
            string code = Unique("C");
            long id = Save("Dollar", code, 30.5m, 31.25m);

            var byId = service.Fetch(WithSession(new FetchExchangeRateReq { Id = id }));
            var byCode = service.Fetch(WithSession(new FetchExchangeRateReq { CurrencyCode = code }));

            Assert.Equal(SuccessEnum.Success, byId.Success);
            Assert.Equal(new object[] { id, "Dollar", code, 30.5m, 31.25m }, new object[] { byId.ExRate.Id, byId.ExRate.CurrencyName, byId.ExRate.CurrencyCode, byId.ExRate.Buy, byId.ExRate.Sell });
            Assert.Equal(id, byCode.ExRate.Id);
        }

        [Fact]
        public void SaveWithAnIdUpdatesTheRate()
        {
            // The fetched rate has its Id set, so the next Save updates that row and returns the
            // same id.
            var rate = Fetch(Save("Euro", Unique("E")));
            rate.Buy = 40m;
            rate.Sell = 41.5m;

            var response = service.Save(WithSession(new SaveExchangeRateReq { ExRate = rate }));

            Assert.Equal(rate.Id, response.ExRateId);
            Assert.Equal(40m, Fetch(rate.Id).Buy);
            Assert.Equal(41.5m, Fetch(rate.Id).Sell);
        }

        [Fact]
        public void FetchAllReturnsEverySavedRate()
        {
            long first = Save("Pound", Unique("P"));
            long second = Save("Yen", Unique("Y"));

            var response = service.FetchAll(WithSession(new FetchAllExchangeRateReq()));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Contains(first, response.ExchangeRates.Select(r => r.Id));
            Assert.Contains(second, response.ExchangeRates.Select(r => r.Id));
        }

        [Fact]
        public void DeleteRemovesTheRate()
        {
            long id = Save("Franc", Unique("F"));

            var response = service.Delete(WithSession(new DeleteExchangeRateReq { ExRate = new ExchangeRate { Id = id } }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Null(Fetch(id));
            Assert.DoesNotContain(id, service.FetchAll(WithSession(new FetchAllExchangeRateReq())).ExchangeRates.Select(r => r.Id));
        }

        [Fact]
        public void DeleteAndFetchRefuseARequestThatNamesNoRate()
        {
            // A rate with no Id, and a fetch with neither Id nor CurrencyCode, name no rate; both
            // are refused with the single InvalidRequest error.
            var delete = service.Delete(WithSession(new DeleteExchangeRateReq { ExRate = new ExchangeRate() }));
            var fetch = service.Fetch(WithSession(new FetchExchangeRateReq()));

            Assert.Equal(SuccessEnum.SystemException, delete.Success);
            Assert.Equal(BusinessExceptionConstants.InvalidRequest, delete.Errors.Single());
            Assert.Equal(SuccessEnum.SystemException, fetch.Success);
            Assert.Equal(BusinessExceptionConstants.InvalidRequest, fetch.Errors.Single());
        }

        [Fact]
        public void SearchFiltersByNamePagesAndSorts()
        {
            string name = Unique("Search");
            string prefix = Unique("S");
            Save(name, prefix + "B");
            Save(name, prefix + "C");
            Save(name, prefix + "A");

            // The three codes sort descending as C, B, A. DisplayStart 1 skips the first and
            // DisplayLength 2 takes B and A, while TotalCount still counts all three matches.
            var response = service.Search(WithSession(new SearchExchangeRateReq { CurrencyName = name, SortCol = "CurrencyCode", SortDir = "desc", DisplayStart = 1, DisplayLength = 2 }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Equal(3, response.TotalCount);
            Assert.Equal(new[] { prefix + "B", prefix + "A" }, response.ExchangeRates.Select(r => r.CurrencyCode).ToArray());
        }

        [Fact]
        public void SearchForExportWritesTheFoundRatesToAnExportFileOfTheUser()
        {
            string code = Unique("X");
            Save("Riyal", code + "1", 3.75m, 3.8m);
            Save("Dinar", code + "2", 0.31m, 0.32m);
            // The filter code matches the saved codes code + "1" and code + "2"; with no SortDir
            // they come back ascending by code.
            var request = WithSession(new SearchExchangeRateReq { CurrencyCode = code, SortCol = "CurrencyCode", IsForExport = true });

            var response = service.Search(request);
            // The export row belongs to the user whose session made the request.
            string file = WaitForExportedFile(request.CurrentUserId.Value);

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.StartsWith(Path.GetFullPath(System.Configuration.ConfigurationManager.AppSettings["ExportFilesFolder"]), file);
            // Rates are written with four decimals, so 3.75 becomes 3.7500.
            Assert.Equal(new[]
            {
                "Currency_Name,Currency_Code,Buy_Rate,Sell_Rate",
                "Riyal," + code + "1,3.7500,3.8000",
                "Dinar," + code + "2,0.3100,0.3200"
            }, File.ReadAllLines(file));
        }

        /// <summary>The export runs after the search answers: waits until the user's export is recorded as written.</summary>
        private static string WaitForExportedFile(int userId)
        {
            var clock = Stopwatch.StartNew();
            string file;
            // Polls every 100 ms for this user's row with status 2 and a file path, and gives up
            // after 20 seconds; NotNull then fails the test.
            while ((file = Scalar<string>("SELECT ExportFileFullPath FROM ExportedFilesDownloads WHERE UserId = @userId AND Status = 2", new { userId })) == null
                   && clock.Elapsed < TimeSpan.FromSeconds(20))
                Thread.Sleep(100);
            Assert.NotNull(file);
            return file;
        }
    }
}
