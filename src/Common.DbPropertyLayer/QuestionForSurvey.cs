/*
 * Holds one survey question with English and Arabic titles, each limited by a character pattern,
 * and an integer QuestionType code.
 */
namespace Common.DbPropertyLayer
{
    public class QuestionForSurvey
    {
        public virtual long Id { get; set; }
        [System.ComponentModel.DataAnnotations.RegularExpression("^([a-zA-Z0-9 \\.\\&\\:\\'\\-\\@\\\\_\\\\]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string QuestionTitle { get; set; }

        /// <summary>
        /// Uses the same pattern as MerchantOld.MerchantNameAr, so Latin letters are rejected.
        /// </summary>
        [System.ComponentModel.DataAnnotations.RegularExpression("^[0-9\\u0600-\\u065F\\u066A-\\u06EF\\u06FA-\\u06FF]+[\\u0600-\\u065F\\u066A-\\u06EF\\u06FA-\\u06FF-_\\. ]*$", ErrorMessage = "Invalid Characters")]
        public virtual string QuestionTitleAr { get; set; }
        public virtual int QuestionType { get; set; }


    }
}
