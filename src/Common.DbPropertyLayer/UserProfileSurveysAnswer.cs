/*
 * Records that a user answered a survey, with the user, the survey and the creation date; the
 * answers themselves sit in UserProfileSurveysAnswerDetail rows.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class UserProfileSurveysAnswer
    {
        public virtual long Id { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual int UserId { get; set; }
        public virtual int SurveyId { get; set; }
    }

    
}
