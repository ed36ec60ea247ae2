/*
 * One answer row: the answer header and question it belongs to, an optional answer reference, and
 * a text value.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class UserProfileSurveysAnswerDetail
    {
        public long Id { get; set; }
        public long UserProfileSurveysAnswerId { get; set; }
        public long SurveyQuestionId { get; set; }
        /// <summary>
        /// Nullable, so a row can exist without it and carry only AnswerValue.
        /// </summary>
        public Nullable<long> QuestionsAnswerForSurveyId { get; set; }
        public string AnswerValue { get; set; }
    }
}
