/*
 * Searches questions for surveys, returning matching rows with a total count, and can also produce
 * a CSV export of them. The search runs on a pool thread. For a normal search Execute waits for
 * it. For an export Execute returns without waiting, and the same task goes on to build and save
 * the file through CallGetAndSaveExportFile.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message;
using Common.Message.SurveyMessages;
using Common.MwComponent.ConfigAndLoggingHelper;
using Framework.Core;
using Framework.Definitions.Transform;
using SOLRANEX.DBHelper;
using SOLRANEX.Utilities;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace SOLRANEX.SurveyManagement
{
    public class SearchQuestionsForSurvey : SearchQuestionsForSurvey<SearchQuestionsForSurveyReq, SearchQuestionsForSurveyRes>
    {
    }
    public class SearchQuestionsForSurvey<T, R> : TransformOperationBase<T, R>
        where T : SearchQuestionsForSurveyReq, new()
        where R : SearchQuestionsForSurveyRes, new()
    {
        public override string ReportFileName => "QuestionsForSurveyReport";
        protected override void Execute(T requestParameter, R responseParameter)
        {
            #region DalCode
            Task task = Task.Run(() =>
            {
                int totalCount = 0;
                responseParameter.Surveys = QuestionsForSurveyDBHelper.SearchQuestionsForSurvey(requestParameter);
                // Each row carries the overall TotalCount, so it is read from the first row, and
                // an empty result leaves it at 0.
                if (responseParameter.Surveys.Count > 0)
                    totalCount = responseParameter.Surveys.First().TotalCount;
                responseParameter.TotalCount = totalCount;
                if (requestParameter.IsForExport)
                {
                    CallGetAndSaveExportFile(requestParameter, responseParameter);
                }
            });
            // For an export the task is not awaited, so Success is set and Execute returns while
            // the response fields may still be unfilled.
            if (!requestParameter.IsForExport)
            {
                task.Wait();
            }
            #endregion DalCode
            responseParameter.Success = Framework.Definitions.SuccessEnum.Success;
        }
        public override StringBuilder GetExportFile(T requestParameter, R responseParameter)
        {
            StringBuilder sb = new StringBuilder();
            var surveys = responseParameter.Surveys.Select(u => new
            {
                Id = u.Id,
                QuestionTitle = u.QuestionTitle,
                QuestionTitleAr = u.QuestionTitleAr,
                QuestionType = (SurveyQuestionType)u.QuestionType
            });

            sb.AppendLine("Ticket_No,QuestionTitle,QuestionTitleAr,AnswerType");

            if (surveys.Any() && surveys.ToList().Count > 0)
            {
                var counter = 0;
                foreach (var row in surveys)
                {
                    counter++;
                    // QuestionType is cast to SurveyQuestionType, so string.Format writes the enum
                    // member's name, or the plain number when no member is defined for it.
                    sb.AppendLine(string.Format("{0},{1},{2},{3}", row.Id, row.QuestionTitle.UnicodeSpecialCharacters(), row.QuestionTitleAr.UnicodeSpecialCharacters(), row.QuestionType));
                }
            }
            // Every '=' that directly follows a comma is removed across the whole text; for
            // example "5,=abc" becomes "5,abc".
            sb = sb.Replace(",=", ",");
            return sb;
        }
    }
}
