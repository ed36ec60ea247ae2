/*
 * Request contract that submits a user's survey answers as a list of AnswerQuestion items.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Common.Message.SurveyManagement;

    [DataContract]
    public class SaveUserSurveyReq : PayLinkRequestBase
    {
        [DataMember]
        public List<AnswerQuestion> AnswerQuestions { get; set; }
    }
}
