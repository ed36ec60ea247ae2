/*
 * Runs a paged transaction route search and, when the request asks for export, builds a CSV report
 * of the results. Execute runs the search on a worker task. Ordinary searches wait for it, so
 * Routes and TotalCount are set on return. Exports return at once, and the task later calls
 * CallGetAndSaveExportFile, which uses GetExportFile.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Common.Message.TransactionRouteMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.DBHelper;
using SOLRANEX.Utilities;

namespace SOLRANEX.TransactionRouteManagement
{
    public class SearchTransactionRoute : SearchTransactionRoute<SearchTransactionRouteReq, SearchTransactionRouteRes>
    {

    }

    public class SearchTransactionRoute<T, R> : Framework.Core.TransformOperationBase<T, R>
        where T : SearchTransactionRouteReq, new()
        where R : SearchTransactionRouteRes, new()
    {
        public override string ReportFileName => "RoutesReport";
        /// <summary>
        /// Process the request and provides paginated transaction routes
        /// </summary>

        protected override void Execute(T requestParameter, R responseParameter)
        {
            Task temp = Task.Run(() =>
            {
                Int32 totalCount = 0;
                responseParameter.Routes = TransactionRouteDBHelper.SearchRoutes(requestParameter);
                if (responseParameter.Routes.Count > 0)
                {
                    // The total match count is read from the first row of the page; an empty page
                    // leaves it at 0.
                    totalCount = responseParameter.Routes.First().TotalCount;
                }
                responseParameter.TotalCount = totalCount;
                if (requestParameter.IsForExport)
                {
                    CallGetAndSaveExportFile(requestParameter, responseParameter);
                }
            });

            if (!requestParameter.IsForExport)
            {
                // In export mode the task is not awaited, so Success is set and the response may
                // return before Routes is filled.
                temp.Wait();
            }
            responseParameter.Success = SuccessEnum.Successful;
        }

        public override StringBuilder GetExportFile(T requestParameter, R responseParameter)
        {
            var exportDataList = responseParameter.Routes.Select
            (
                currList => new
                {
                    Route_ID = currList.Id,
                    Bank_Code = currList.BankCode.UnicodeSpecialCharacters(),
                    bank_Name = currList.BankName.UnicodeSpecialCharacters(),
                    Host_Name = currList.HostName.UnicodeSpecialCharacters(),
                    Bin = currList.Bin.UnicodeSpecialCharacters()
                }
            );

            var sbCSVContent = new StringBuilder();
            // The header is always written, so an empty result yields a CSV with only this line.
            sbCSVContent.AppendLine("Route_ID,Bank_Code,bank_Name,Host_Name,Bin");
            if (exportDataList.Any())
            {
                var routList = exportDataList.ToList();
                if (routList.Count > 0)
                {
                    var line = 0;
                    foreach (var list in exportDataList)
                    {
                        line++;
                        // Each route becomes one comma-separated line. For example, Id 7 gives a
                        // line starting with 7, followed by its bank code, bank name, host name
                        // and BIN, each passed through UnicodeSpecialCharacters.
                        sbCSVContent.AppendLine($"{list.Route_ID},{list.Bank_Code},{list.bank_Name},{list.Host_Name},{list.Bin}");
                    }
                }
            }

            return sbCSVContent;
        }
    }
}
