-- UserProfileSurveysAnswerDBHelper: a user's filled survey (UserProfileSurveysAnswers).
DROP PROCEDURE IF EXISTS solranex_UserProfileSurveysAnswerInsert;
DELIMITER $$
CREATE PROCEDURE solranex_UserProfileSurveysAnswerInsert(IN CreateDate DATETIME(3), IN UserId INT, IN SurveyId INT)
BEGIN
    INSERT INTO UserProfileSurveysAnswers (CreateDate, UserId, SurveyId) VALUES (IFNULL(CreateDate, NOW(3)), UserId, SurveyId);
    SELECT LAST_INSERT_ID();
END$$
DELIMITER ;
