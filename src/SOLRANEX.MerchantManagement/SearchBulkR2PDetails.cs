/*
 * Returns a page of bulk R2P detail rows together with their master and an estimate of the time
 * needed to send all rows. The total count is read from the first returned row. The estimate
 * allows 4 seconds per batch of rows sent in parallel and uses the same thread-count setting as
 * the save operation.
 */
using Common.Message.MerchantMessages;
using Framework.Core;
using Framework.Manager;
using SOLRANEX.DBHelper;
using System;
using System.Linq;

namespace SOLRANEX.MerchantManagement
{
    #region	SearchBulkR2PDetails(Generic Version)
    /// <summary>
    /// Non-generic form bound to the standard request and response types.
    /// </summary>
    public class SearchBulkR2PDetails : SearchBulkR2PDetails<SearchBulkR2PDetailsReq, SearchBulkR2PDetailsRes>
    {
    }
    #endregion
    public class SearchBulkR2PDetails<T, R> : TransformOperationBase<T, R>
        where T : SearchBulkR2PDetailsReq, new()
        where R : SearchBulkR2PDetailsRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            double totalCount = 0;
            responseParameter.BulkR2PDetails = BulkR2PDetailsDBHelper.SearchBulkR2PDetails(requestParameter);
            responseParameter.BulkR2PMaster = BulkR2PMasterDBHelper.GetBulkR2PMaster(requestParameter.BulkR2PMasterId);
            if (responseParameter.BulkR2PDetails.Count > 0)
            {
                // The total across all pages is carried on each row; with no rows the total stays
                // 0 and no estimate is set.
                totalCount = responseParameter.BulkR2PDetails.First().TotalCount;
                string maxAllowedThreads = SysConfigurationManager.GetConfParameterValue(Common.Constants.ConfParameterConstants.ThreadCountBulkR2PSave);
                double maxThreads = 0;
                double.TryParse(maxAllowedThreads, out maxThreads);

                if (maxThreads > 0 && totalCount > 1)
                {
                    // Adding 0.4 before rounding counts a partial batch as a whole one in cases
                    // like this: 10 rows at 4 threads gives Math.Round(2.9) = 3 batches, or 12
                    // seconds.
                    double threadGrps = Math.Round(totalCount / maxThreads + 0.4);
                    responseParameter.ExepectedExecutionTime = FormatDuration(threadGrps * 4);
                }
                else
                {
                    // Without a positive thread count, or with a single row, each row is timed at
                    // 4 seconds.
                    responseParameter.ExepectedExecutionTime = FormatDuration(totalCount * 4);
                }
            }
            responseParameter.TotalCount = (int)totalCount;

        }

        private static string FormatDuration(double seconds)
        {
            TimeSpan span = TimeSpan.FromSeconds(seconds);
            // Minutes and seconds come from a time of day and whole hours are prefixed separately,
            // so 3725 seconds gives "1 Hours,02 Mins,05 Seconds".
            string minsSecs = DateTime.Today.Add(span).ToString("mm 'Mins',ss 'Seconds'");
            return span.TotalHours >= 1 ? ((int)span.TotalHours) + " Hours," + minsSecs : minsSecs;
        }
    }
}
