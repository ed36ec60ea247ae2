/*
 * Runs a search of exported-file download records and returns the matching rows with a total
 * count. The total is read from the first returned row, which carries it alongside the data; with
 * no rows it is 0.
 */
using Common.Message.ReportMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.DBHelper;
using System.Linq;

namespace SOLRANEX.ReportMangment
{
    public class SearchExportedFilesDownloads : SearchExportedFilesDownloads<SearchExportedFilesDownloadReq, SearchExportedFilesDownloadRes>
    { }
    /// <summary>
    /// Generic over the request and response so derived message types can reuse this search.
    /// </summary>
    public class SearchExportedFilesDownloads<T, R> : TransformOperationBase<T, R>
        where T : SearchExportedFilesDownloadReq, new() where R : SearchExportedFilesDownloadRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            var totalCount = 0;
            // The request object itself is passed to the search.
            responseParameter.ExportedFilesDownloads = ExportedFilesDownloadsDBHelper.SearchExportedFilesDownloads(requestParameter);
            if(responseParameter.ExportedFilesDownloads.Count >0)
            {
                // Takes the total from the first row only, so every row is expected to carry the
                // same TotalCount.
                totalCount = responseParameter.ExportedFilesDownloads.FirstOrDefault().TotalCount;
            }

            // Stays 0 when the search returns no rows.
            responseParameter.TotalCount = totalCount;
            responseParameter.Success = SuccessEnum.Success;
           
        }

        
    }
}
