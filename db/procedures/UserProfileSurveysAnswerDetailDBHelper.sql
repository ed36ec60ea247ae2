-- UserProfileSurveysAnswerDetailDBHelper: one answer of a user's filled survey (UserProfileSurveysAnswerDetails): the
-- answer chosen (QuestionsAnswerForSurveyId) or the value written (AnswerValue) for a survey question.
DROP PROCEDURE IF EXISTS solranex_UserProfileSurveysAnswerDetailInsert;
DELIMITER $$
CREATE PROCEDURE solranex_UserProfileSurveysAnswerDetailInsert(IN UserProfileSurveysAnswerId BIGINT, IN SurveyQuestionId BIGINT,
    IN QuestionsAnswerForSurveyId BIGINT, IN AnswerValue TEXT)
BEGIN
    INSERT INTO UserProfileSurveysAnswerDetails (UserProfileSurveysAnswerId, SurveyQuestionId, QuestionsAnswerForSurveyId, AnswerValue)
    VALUES (UserProfileSurveysAnswerId, SurveyQuestionId, QuestionsAnswerForSurveyId, AnswerValue);
    SELECT LAST_INSERT_ID();
END$$
DELIMITER ;
