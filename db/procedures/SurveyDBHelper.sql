-- SurveyDBHelper: surveys (Surveys). A survey's questions are its SurveyQuestions rows, in QuestionOrder; the rows
-- of a survey's questions carry one row per answer of a list or check-box question (QuestionsAnswerId null for a
-- question without answers). The last survey is the newest active one.
DROP PROCEDURE IF EXISTS solranex_SurveySelect;
DROP PROCEDURE IF EXISTS solranex_SurveyQuestionsSelectBySurveyQuestionId;
DROP PROCEDURE IF EXISTS solranex_SurveySelectLastSurveyQuestions;
DROP PROCEDURE IF EXISTS solranex_SurveySearch;
DROP PROCEDURE IF EXISTS solranex_SurveyInsert;
DROP PROCEDURE IF EXISTS solranex_SurveyUpdate;
DROP PROCEDURE IF EXISTS solranex_SurveyQuestionsWithAnswers;
DELIMITER $$
CREATE PROCEDURE solranex_SurveySelect(IN Id INT)
BEGIN
    SELECT s.* FROM Surveys s WHERE s.Id = Id;
END$$

-- The questions, with their answers, of survey SurveyId.
CREATE PROCEDURE solranex_SurveyQuestionsWithAnswers(IN SurveyId INT)
BEGIN
    SELECT s.Id AS SurveyId, s.Title, sq.Id AS SurveyQuestionId, q.QuestionTitle, q.QuestionTitleAr, q.QuestionType,
           qa.Id AS QuestionsAnswerId, qa.QuestionAnswer, qa.QuestionAnswerAR
    FROM Surveys s
    JOIN SurveyQuestions sq ON sq.SurveyId = s.Id
    JOIN QuestionsForSurveys q ON q.Id = sq.QuestionId
    LEFT JOIN QuestionsAnswerForSurveys qa ON qa.QuestionsForSurveyId = q.Id
    WHERE s.Id = SurveyId
    ORDER BY sq.QuestionOrder, sq.Id, qa.Id;
END$$

-- The questions, with their answers, of the survey that holds survey question SurveyQuestionId.
CREATE PROCEDURE solranex_SurveyQuestionsSelectBySurveyQuestionId(IN SurveyQuestionId BIGINT)
BEGIN
    DECLARE survey INT DEFAULT (SELECT sq.SurveyId FROM SurveyQuestions sq WHERE sq.Id = SurveyQuestionId);
    CALL solranex_SurveyQuestionsWithAnswers(survey);
END$$

-- The questions, with their answers, of the newest active survey.
CREATE PROCEDURE solranex_SurveySelectLastSurveyQuestions()
BEGIN
    DECLARE survey INT DEFAULT (SELECT s.Id FROM Surveys s WHERE s.IsActive = 1
                                ORDER BY s.CreateDate DESC, s.Id DESC LIMIT 1);
    CALL solranex_SurveyQuestionsWithAnswers(survey);
END$$

-- Surveys made from DateFrom to DateTo (a DateTo without a time of day takes in that whole day); TicketNo is a
-- survey id. Null filters are left out. One page.
CREATE PROCEDURE solranex_SurveySearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
    IN SortDir VARCHAR(8), IN DateFrom DATETIME(3), IN DateTo DATETIME(3), IN TicketNo INT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT s.Id, s.Title, s.CreateDate, s.IsActive
        FROM Surveys s
        WHERE (DateFrom IS NULL OR s.CreateDate >= DateFrom)
          AND (DateTo IS NULL OR s.CreateDate < IF(TIME(DateTo) = '00:00:00', DateTo + INTERVAL 1 DAY,
                                                   DateTo + INTERVAL 1 MICROSECOND))
          AND (IFNULL(TicketNo, 0) = 0 OR s.Id = TicketNo);
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'Id');
END$$

CREATE PROCEDURE solranex_SurveyInsert(IN Title TEXT, IN CreateDate DATETIME(3), IN IsActive TINYINT(1))
BEGIN
    INSERT INTO Surveys (Title, CreateDate, IsActive) VALUES (Title, IFNULL(CreateDate, NOW(3)), IFNULL(IsActive, 0));
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_SurveyUpdate(IN Id INT, IN Title TEXT, IN IsActive TINYINT(1))
BEGIN
    UPDATE Surveys s SET s.Title = Title, s.IsActive = IFNULL(IsActive, 0) WHERE s.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
