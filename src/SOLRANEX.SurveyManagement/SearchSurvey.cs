/*
 * Searches surveys for a request, stores the matching surveys and their total on the response, and
 * can turn those surveys into CSV text for export. Execute runs the search on a background task. A
 * normal search waits for it, while an export request lets the task go on to produce the export
 * file and returns at once. GetExportFile reads the Surveys list that Execute stored.
 */
using Common.DbPropertyLayer;
using Common.Message.SurveyMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.DBHelper;
using SOLRANEX.Utilities;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace SOLRANEX.SurveyManagement
{
    public class SearchSurvey<T, R> : TransformOperationBase<T, R>
        where T : SearchSurveyReq, new()
        where R : SearchSurveyRes, new()
    {
        public override string ReportFileName
        {
            get
            {
                return "SurveyReport";
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            var task = Task.Run(() => 
            {
                var TotalCount = 0; 
                responseParameter.Surveys = SurveyDBHelper.SearchSurvey(requestParameter);
                if (responseParameter.Surveys.Count > 0)
                {
                    // The total comes from the first row's TotalCount, not from the list length;
                    // with no rows it stays zero.
                    TotalCount = responseParameter.Surveys.First().TotalCount;
                }
                responseParameter.TotalCount = TotalCount;

                if (requestParameter.IsForExport)
                {
                    CallGetAndSaveExportFile(requestParameter, responseParameter);
                }
            });

            // For an export the task is not waited on, so Success is set and Execute returns while
            // the search and file saving may still be running.
            if (!requestParameter.IsForExport)
            {
                task.Wait();
            }

            responseParameter.Success = SuccessEnum.Success;
        }

        public override StringBuilder GetExportFile(T requestParameter, R responseParameter)
        {
            var ds = new StringBuilder();

            // The date format puts a comma after the weekday, so CreateDate is wrapped in double
            // quotes to keep it in one CSV column.
            var x = (from u in responseParameter.Surveys
                     select new
                     {
                         Id = u.Id,
                         CreateDate = "\"" + u.CreateDate.ToString("dddd, dd MMMM yyyy HH:mm:ss") + "\"",
                         Title = u.Title,
                         Active = u.IsActive ? "Active" : "Non Active"
                     });

            ds.AppendLine("Ticket_No,Date,Title,Active");
            if (x.Any())
            {
                if (x.ToList().Count > 0)
                {
                    foreach (var child in x)
                    {
                        ds.AppendLine(string.Format("{0},{1},{2},{3}", child.Id,
                                child.CreateDate,
                                child.Title.UnicodeSpecialCharacters(),
                                child.Active
                                ));
                    }
                }
            }
            // Removes any equals sign that directly follows a comma anywhere in the text, so a
            // title "=X" is written as "X"; the first field of each row is unaffected.
            var res = ds.Replace(",=", ",");
            return res;
        }
    }
}
