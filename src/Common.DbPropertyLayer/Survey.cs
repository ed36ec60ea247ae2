/*
 * Holds one survey with a title, creation date and IsActive flag; its questions are linked through
 * SurveyQuestion rows.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class Survey
    {
        public virtual int Id { get; set; }
        public virtual string Title { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual bool IsActive { get; set; }
        
    }
}
