/*
 * A survey header with a title, creation time and active flag; SurveyQuestion rows refer to it by
 * SurveyId.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class Survey
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public System.DateTime CreateDate { get; set; }
        public bool IsActive { get; set; }
    }
}
