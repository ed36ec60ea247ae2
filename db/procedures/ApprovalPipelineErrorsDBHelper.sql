-- ApprovalPipelineErrorsDBHelper
DROP PROCEDURE IF EXISTS solranex_ApprovalPipelineErrorsInsert;
DELIMITER $$
-- Why a checker's approval of a pipeline failed.
CREATE PROCEDURE solranex_ApprovalPipelineErrorsInsert(IN PipelineId BIGINT, IN RequestDate DATETIME(3), IN CheckerId INT,
    IN MessageError TEXT)
BEGIN
    INSERT INTO ApprovalPipelineErrors (PipelineId, RequestDate, CheckerId, MessageError)
    VALUES (PipelineId, RequestDate, CheckerId, MessageError);
    SELECT LAST_INSERT_ID();
END$$
DELIMITER ;
