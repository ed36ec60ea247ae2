/*
 * Declares the survey search operation by closing the generic SearchSurvey over SearchSurveyReq
 * and SearchSurveyRes.
 */
using Common.Constants;
using Common.Exceptions;
using Common.Message;
using Common.Message.SurveyMessages;
using Common.MwComponent.ConfigAndLoggingHelper;
using Framework.Core;
using Framework.Definitions.Transform;
using SOLRANEX.DBHelper;

namespace SOLRANEX.SurveyManagement
{
    public class SearchSurvey : SearchSurvey<SearchSurveyReq, SearchSurveyRes>
    {
    }
}
