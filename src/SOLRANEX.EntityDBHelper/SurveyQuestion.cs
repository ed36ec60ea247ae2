/*
 * Links a question to a survey, with QuestionOrder giving its position among that survey's
 * questions.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class SurveyQuestion
    {
        public long Id { get; set; }
        public int SurveyId { get; set; }
        public long QuestionId { get; set; }
        public int QuestionOrder { get; set; }
    }
}
