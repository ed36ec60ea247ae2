-- QuestionsAnswerForSurveyDBHelper: the answers offered by a list or check-box question (QuestionsAnswerForSurveys).
DROP PROCEDURE IF EXISTS solranex_QuestionsAnswerForSurveySelectByQuestionsForSurveyId;
DROP PROCEDURE IF EXISTS solranex_QuestionsAnswerForSurveyDelete;
DROP PROCEDURE IF EXISTS solranex_QuestionsAnswerForSurveyInsert;
DROP PROCEDURE IF EXISTS solranex_QuestionsAnswerForSurveyUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_QuestionsAnswerForSurveySelectByQuestionsForSurveyId(IN QuestionsForSurveyId BIGINT)
BEGIN
    SELECT qa.* FROM QuestionsAnswerForSurveys qa WHERE qa.QuestionsForSurveyId = QuestionsForSurveyId ORDER BY qa.Id;
END$$

CREATE PROCEDURE solranex_QuestionsAnswerForSurveyDelete(IN Id BIGINT)
BEGIN
    DELETE qa FROM QuestionsAnswerForSurveys qa WHERE qa.Id = Id;
END$$

CREATE PROCEDURE solranex_QuestionsAnswerForSurveyInsert(IN QuestionsForSurveyId BIGINT, IN QuestionAnswer TEXT,
    IN QuestionAnswerAR TEXT)
BEGIN
    INSERT INTO QuestionsAnswerForSurveys (QuestionsForSurveyId, QuestionAnswer, QuestionAnswerAR)
    VALUES (QuestionsForSurveyId, QuestionAnswer, QuestionAnswerAR);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_QuestionsAnswerForSurveyUpdate(IN Id BIGINT, IN QuestionsForSurveyId BIGINT, IN QuestionAnswer TEXT,
    IN QuestionAnswerAR TEXT)
BEGIN
    UPDATE QuestionsAnswerForSurveys qa
    SET qa.QuestionsForSurveyId = QuestionsForSurveyId, qa.QuestionAnswer = QuestionAnswer, qa.QuestionAnswerAR = QuestionAnswerAR
    WHERE qa.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
