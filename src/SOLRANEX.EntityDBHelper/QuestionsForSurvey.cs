/*
 * A survey question row with a key, two title texts and an integer question type.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class QuestionsForSurvey
    {
        public long Id { get; set; }
        public string QuestionTitle { get; set; }
        public string QuestionTitleAr { get; set; }
        public int QuestionType { get; set; }
    }
}
