/*
 * Defines the contracts for loading survey questions in a chosen language and for saving a user's
 * answers. They build on the plain RequestBase and ResponseBase rather than on the Transform
 * bases. A SurveyQuestionsRes holds Questions, each with its QuestionAnswers. A
 * SaveUserSurveyRequest sends back one AnswerQuestion per question and refers to answers by their
 * long ids.
 */
using Common.Constants;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.SurveyManagement
{
    using Framework = global::Framework;
    #region Save User survey

    [DataContract]
    public class SaveUserSurveyRequest : Framework.Definitions.RequestBase
    {
        [DataMember]
        public List<AnswerQuestion> AnswerQuestions { get; set; }

        [DataMember]
        public int UserProfileId { get; set; }
    }

    [DataContract]
    public class AnswerQuestion
    {
        [DataMember]
        public long SurveyQuestionId { get; set; }

        /// <summary>
        /// Holds ids matching QuestionAnswer.QuestionsAnswerId; because it is a list, it can carry
        /// several picks for one question, next to the string QuestionAnswerValue.
        /// </summary>
        [DataMember]
        public List<Int64> QuestionAnswerIds { get; set; }

        [DataMember]
        public string QuestionAnswerValue { get; set; }
    }

    /// <summary>
    /// Adds no members, so everything it returns comes from ResponseBase.
    /// </summary>
    [DataContract]
    public class SaveUserSurveyResponse : Framework.Definitions.ResponseBase
    {

    }
    #endregion

    #region Get Survey Questions
    [DataContract]
    public class SurveyQuestionsRes : Framework.Definitions.ResponseBase
    {
        [DataMember]
        public List<Question> Questions { get; set; }
    }

    [DataContract]
    public class Question
    {
        [DataMember]
        public long SurveyQuestionId { get; set; }

        [DataMember]
        public string QuestionTitle { get; set; }

        [DataMember]
        public string QuestionTitleAR { get; set; }

        [DataMember]
        public int QuestionType { get; set; }

        [DataMember]
        public List<QuestionAnswer> QuestionAnswers { get; set; }
    }


    [DataContract]
    public class QuestionAnswer
    {
        [DataMember]
        public long QuestionsAnswerId { get; set; }

        [DataMember]
        public string QuestionAnswerValue { get; set; }

        [DataMember]
        public string QuestionAnswerValueAR { get; set; }
    }

    [DataContract]
    public class SurveyQuestionsReq : Framework.Definitions.RequestBase
    {
        [DataMember]
        public CUBELang lang { get; set; }
    }
    #endregion
}
