-- SurveyQuestionsDBHelper: the questions a survey asks (SurveyQuestions), in QuestionOrder.
DROP PROCEDURE IF EXISTS solranex_SurveyQuestionsSelectAll;
DROP PROCEDURE IF EXISTS solranex_SurveyQuestionsDelete;
DROP PROCEDURE IF EXISTS solranex_SurveyQuestionsDeleteBySurveyId;
DROP PROCEDURE IF EXISTS solranex_SurveyQuestionsInsert;
DROP PROCEDURE IF EXISTS solranex_SurveyQuestionsUpdate;
DELIMITER $$
-- The questions of survey SurveyId (null: of every survey).
CREATE PROCEDURE solranex_SurveyQuestionsSelectAll(IN SurveyId BIGINT)
BEGIN
    SELECT sq.* FROM SurveyQuestions sq
    WHERE SurveyId IS NULL OR sq.SurveyId = SurveyId
    ORDER BY sq.SurveyId, sq.QuestionOrder, sq.Id;
END$$

CREATE PROCEDURE solranex_SurveyQuestionsDelete(IN Id BIGINT)
BEGIN
    DELETE sq FROM SurveyQuestions sq WHERE sq.Id = Id;
END$$

CREATE PROCEDURE solranex_SurveyQuestionsDeleteBySurveyId(IN SurveyId INT)
BEGIN
    DELETE sq FROM SurveyQuestions sq WHERE sq.SurveyId = SurveyId;
END$$

CREATE PROCEDURE solranex_SurveyQuestionsInsert(IN SurveyId INT, IN QuestionId BIGINT, IN QuestionOrder INT)
BEGIN
    INSERT INTO SurveyQuestions (SurveyId, QuestionId, QuestionOrder) VALUES (SurveyId, QuestionId, IFNULL(QuestionOrder, 0));
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_SurveyQuestionsUpdate(IN Id BIGINT, IN QuestionOrder INT)
BEGIN
    UPDATE SurveyQuestions sq SET sq.QuestionOrder = IFNULL(QuestionOrder, 0) WHERE sq.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
