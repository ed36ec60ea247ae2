/*
 * Header row of one user's answers to one survey, with when it was created.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class UserProfileSurveysAnswer
    {
        public long Id { get; set; }
        public System.DateTime CreateDate { get; set; }
        public int UserId { get; set; }
        public int SurveyId { get; set; }
    }
}
