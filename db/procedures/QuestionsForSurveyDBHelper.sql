-- QuestionsForSurveyDBHelper: the questions that surveys can ask (QuestionsForSurveys); QuestionType is a
-- SurveyQuestionType.
DROP PROCEDURE IF EXISTS solranex_QuestionsForSurveySelect;
DROP PROCEDURE IF EXISTS solranex_QuestionsForSurveySelectAll;
DROP PROCEDURE IF EXISTS solranex_QuestionsForSurveySearch;
DROP PROCEDURE IF EXISTS solranex_QuestionsForSurveyInsert;
DROP PROCEDURE IF EXISTS solranex_QuestionsForSurveyUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_QuestionsForSurveySelect(IN Id BIGINT)
BEGIN
    SELECT q.* FROM QuestionsForSurveys q WHERE q.Id = Id;
END$$

CREATE PROCEDURE solranex_QuestionsForSurveySelectAll()
BEGIN
    SELECT q.* FROM QuestionsForSurveys q ORDER BY q.Id;
END$$

-- Every question, one page.
CREATE PROCEDURE solranex_QuestionsForSurveySearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
    IN SortDir VARCHAR(8))
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT q.Id, q.QuestionTitle, q.QuestionTitleAr, q.QuestionType FROM QuestionsForSurveys q;
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'Id');
END$$

CREATE PROCEDURE solranex_QuestionsForSurveyInsert(IN QuestionTitle TEXT, IN QuestionTitleAr TEXT, IN QuestionType INT)
BEGIN
    INSERT INTO QuestionsForSurveys (QuestionTitle, QuestionTitleAr, QuestionType)
    VALUES (QuestionTitle, QuestionTitleAr, IFNULL(QuestionType, 0));
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_QuestionsForSurveyUpdate(IN Id BIGINT, IN QuestionTitle TEXT, IN QuestionTitleAr TEXT,
    IN QuestionType INT)
BEGIN
    UPDATE QuestionsForSurveys q
    SET q.QuestionTitle = QuestionTitle, q.QuestionTitleAr = QuestionTitleAr, q.QuestionType = IFNULL(QuestionType, 0)
    WHERE q.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
