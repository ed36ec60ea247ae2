/*
 * Holds one answer option for a survey question, linked through QuestionsForSurveyId, with two
 * answer-text columns.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class QuestionsAnswerForSurvey
    {
        public long Id { get; set; }
        public long QuestionsForSurveyId { get; set; }
        public string QuestionAnswer { get; set; }
        public string QuestionAnswerAR { get; set; }
    }
}
