/*
 * Searches exchange rates using the request's criteria and, when asked, produces a CSV export of
 * the results. Execute runs the database search on a background task and takes the total count
 * from the first result row. For export requests it calls CallGetAndSaveExportFile from inside
 * that same task. GetExportFile turns the stored results into CSV text with a header line.
 */
#region Namespace Import
using Common.DbPropertyLayer;
using Common.Message.ExchangeRatesMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.DBHelper;
using SOLRANEX.Utilities;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
#endregion

namespace SOLRANEX.ExchangeRateManagement
{
    public class SearchExchangeRate : SearchExchangeRate<SearchExchangeRateReq, SearchExchangeRateRes>
    {
    }

    public class SearchExchangeRate<T, R> : TransformOperationBase<T, R>
        where T : SearchExchangeRateReq, new()
        where R : SearchExchangeRateRes, new()
    {
        /// <summary>
        /// Report name this operation supplies through the base-class override.
        /// </summary>
        public override string ReportFileName => "ExchangeRateReport";

        protected override void Execute(T requestParameter, R responseParameter)
        {
            Task taskSp = Task.Run(() =>
            {
                int totalCount = 0;
                responseParameter.ExchangeRates = ExchangeRateDBHelper.SearchExchangeRate(requestParameter);
                // The total is read from the first row's TotalCount rather than from the list
                // size; when there are no rows it stays 0.
                if (responseParameter.ExchangeRates.Count > 0)
                {
                    totalCount = responseParameter.ExchangeRates.First().TotalCount;
                }
                responseParameter.TotalCount = totalCount;

                if (requestParameter.IsForExport)
                {
                    CallGetAndSaveExportFile(requestParameter, responseParameter);
                }
            });

            // Only non-export requests wait for the search; for exports Execute returns at once,
            // and Success is set while the search and file export may still be running on the
            // task.
            if (!requestParameter.IsForExport)
            {
                taskSp.Wait();
            }
            responseParameter.Success = SuccessEnum.success;
        }

        public override StringBuilder GetExportFile(T requestParameter, R responseParameter)
        {
            var query = from e in responseParameter.ExchangeRates
                        select new
                        {
                            // Names and codes go through UnicodeSpecialCharacters before being
                            // written, while the rates are written in their default string form.
                            Currency_Name = e.CurrencyName.UnicodeSpecialCharacters(),
                            Currency_Code = e.CurrencyCode.UnicodeSpecialCharacters(),
                            Buy_Rate = e.Buy,
                            Sell_Rate = e.Sell
                        };

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Currency_Name,Currency_Code,Buy_Rate,Sell_Rate");

            if (query.Any())
            {
                if (query.ToList().Count > 0)
                {
                    foreach (var item in query)
                    {
                        // Fields are joined with commas in header order, one line per rate, so an
                        // empty result yields only the header line.
                        sb.AppendLine(string.Format("{0},{1},{2},{3}",
                            item.Currency_Name,
                            item.Currency_Code,
                            item.Buy_Rate,
                            item.Sell_Rate
                        ));
                    }
                }
            }

            return sb;
        }
    }
}
