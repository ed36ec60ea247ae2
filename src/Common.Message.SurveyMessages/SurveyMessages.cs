/*
 * Defines the request and response contracts for managing surveys and their questions. They cover
 * fetching all questions, fetching one question with its answers, saving a question, a survey or a
 * survey's question order, and searching surveys and questions. Most pairs travel over the
 * Transform bases and carry DbPropertyLayer entities directly, so a change to those entity types
 * changes these contracts too. Search requests inherit their common filters from
 * SearchRequestBase, and search responses return rows with a separate TotalCount that need not
 * equal the list length.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.SurveyMessages
{
    using Framework = global::Framework;
    #region FetchAll Survey Questions
    [DataContract]
    public class FetchAllSurveyQuestionsReq : Framework.Definitions.Transform.TransformRequestBase
    {
        /// <summary>
        /// Nullable, so it can be left unset; what an unset value means is decided by whoever
        /// handles the request.
        /// </summary>
        [DataMember]
        public int? SurveyId { get; set; }


    }

    /// <summary>
    /// Carries no members of its own and pairs with FetchAllQuestionsForSurveyRes, which returns a
    /// QuestionForSurvey list.
    /// </summary>
    [DataContract]
    public class FetchAllQuestionsForSurveyReq : Framework.Definitions.Transform.TransformRequestBase
    {

    }

    [DataContract]
    public class FetchAllSurveyQuestionsRes : Framework.Definitions.Transform.TransformResponseBase
    {
        [DataMember]
        public List<DbPropertyLayer.SurveyQuestion> SurveyQuestions { get; set; }
    }
    #endregion


    #region FetchSurveyQuestions
    [DataContract]
    public class FetchQuestionsForSurveyReq : Framework.Definitions.Transform.TransformRequestBase
    {
        [DataMember]
        public int? Id { get; set; }
    }

    [DataContract]
    public class FetchAllQuestionsForSurveyRes : Framework.Definitions.Transform.TransformResponseBase
    {
        [DataMember]
        public List<DbPropertyLayer.QuestionForSurvey> QuestionForSurvey { get; set; }
    }

    /// <summary>
    /// Returns the question and its answers as two sibling members, the same shape as
    /// SaveQuestionsForSurveyReq, so a fetched pair can be sent back to save.
    /// </summary>
    [DataContract]
    public class FetchQuestionsForSurveyRes : Framework.Definitions.Transform.TransformResponseBase
    {
        [DataMember]
        public DbPropertyLayer.QuestionForSurvey QuestionForSurvey { get; set; }

        [DataMember]
        public List<DbPropertyLayer.QuestionsAnswerForSurvey> QuestionsAnswerForSurvey { get; set; }
    }
    #endregion


    #region SaveQuestionsForSurvey

    [DataContract]
    public class SaveQuestionsForSurveyReq : Framework.Definitions.Transform.TransformRequestBase
    {
        [DataMember]
        public DbPropertyLayer.QuestionForSurvey QuestionForSurvey { get; set; }

        [DataMember]
        public List<DbPropertyLayer.QuestionsAnswerForSurvey> QuestionsAnswerForSurvey { get; set; }
    }

    [DataContract]
    public class SaveSurveyQuestionsReq : Framework.Definitions.Transform.TransformRequestBase
    {
        [DataMember]
        public int SurveyId { get; set; }

        /// <summary>
        /// A single string carries the question order; its format is not checked here and must
        /// match what the handler parses.
        /// </summary>
        [DataMember]
        public string OrderQuestions { get; set; }
    }

    [DataContract]
    public class SaveSurveyReq : Framework.Definitions.Transform.TransformRequestBase
    {
        [DataMember]
        public DbPropertyLayer.Survey Survey { get; set; }
    }
    /// <summary>
    /// Id is a long while the fetch requests take an int?, so feeding a saved Id back into a fetch
    /// needs an explicit narrowing cast.
    /// </summary>
    [DataContract]
    public class SaveQuestionsForSurveyRes : Framework.Definitions.Transform.TransformResponseBase
    {
        [DataMember]
        public long Id { get; set; }
    }

    [DataContract]
    public class SaveSurveyQuestionsRes : Framework.Definitions.Transform.TransformResponseBase
    {
        [DataMember]
        public long Id { get; set; }
    }

    [DataContract]
    public class SaveSurveyRes : Framework.Definitions.Transform.TransformResponseBase
    {
        [DataMember]
        public long Id { get; set; }
    }

    #endregion


    #region Fetch  Survey questions
    [DataContract]
    public class FetchSurveyReq : Framework.Definitions.Transform.TransformRequestBase
    {
        [DataMember]
        public int? Id { get; set; }

    }

    #endregion

    #region  Search Survey Questions
    /// <summary>
    /// Adds no filters, so a question search relies only on what SearchRequestBase carries.
    /// </summary>
    [DataContract]
    public class SearchQuestionsForSurveyReq : SearchRequestBase
    {
    }
    #endregion

    #region Search survey form
    [DataContract]
    public class SearchSurveyReq : SearchRequestBase
    {
        [DataMember]
        public DateTime? DateFrom { get; set; }

        [DataMember]
        public DateTime? DateTo { get; set; }

        [DataMember]
        public int? TicketNo { get; set; }

        /// <summary>
        /// TotalCountParam is a request-side input, separate from the TotalCount returned in
        /// SearchSurveyRes.
        /// </summary>
        [DataMember]
        public int? TotalCountParam { get; set; }
    }

    [DataContract]
    public class FetchSurveyRes : Framework.Definitions.Transform.TransformResponseBase
    {
        [DataMember]
        public DbPropertyLayer.Survey Survey { get; set; }
    }

    [DataContract]
    public class SearchQuestionsForSurveyRes : Framework.Definitions.Transform.TransformResponseBase
    {
        [DataMember]
        public List<DbPropertyLayer.SearchQuestionsForSurvey> Surveys { get; set; }

        [DataMember]
        public int TotalCount { get; set; }
    }

    [DataContract]
    public class SearchSurveyRes : Framework.Definitions.Transform.TransformResponseBase
    {
        [DataMember]
        public List<DbPropertyLayer.SearchSurvey> Surveys { get; set; }

        [DataMember]
        public int TotalCount { get; set; }
    }
    #endregion
}
