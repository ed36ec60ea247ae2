/*
 * Searches application versions using the whole request as the criteria. It returns the matching
 * rows and a total count taken from the result rows themselves, then marks the response
 * successful.
 */
using Common.DbPropertyLayer;
using Common.Message.AppVersionMessages;
using Framework.Core;
using SOLRANEX.DBHelper;
using System.Linq;

namespace SOLRANEX.AppVersionManagement
{
    public class SearchAppVersion : SearchAppVersion<SearchAppVersionReq, SearchAppVersionRes>

    {
    }

    public class SearchAppVersion<T, R> : TransformOperationBase<T, R>
        where T : SearchAppVersionReq, new()
        where R : SearchAppVersionRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            int totalCount = 0;
            responseParameter.AppVersions = ApplicationVersionsDBHelper.SearchAppVersions(requestParameter);

            // An empty result keeps the total at 0. Otherwise only the first row's TotalCount is
            // used, so a page of 10 rows whose first row reports 57 yields 57.
            if (responseParameter.AppVersions.Count > 0)
                totalCount = responseParameter.AppVersions.First().TotalCount;

            responseParameter.TotalCount = totalCount;
            responseParameter.Success = Framework.Definitions.SuccessEnum.SUCCESS;
        }
    }
}
