-- ApprovalModuleAccessDBHelper
DROP PROCEDURE IF EXISTS solranex_ApprovalModuleAccessSelectByUserId;
DROP PROCEDURE IF EXISTS SOLRANEX_ApprovalModuleAccessDelete;
DROP PROCEDURE IF EXISTS SOLRANEX_ApprovalModuleAccessInsert;
DROP PROCEDURE IF EXISTS SOLRANEX_ApprovalModuleAccessUpdate;
DELIMITER $$
-- The operations whose pipelines the user may check.
CREATE PROCEDURE solranex_ApprovalModuleAccessSelectByUserId(IN UserId INT)
BEGIN
    SELECT ama.Id, ama.PipelineOperation, ama.UserId
    FROM ApprovalModuleAccesses ama
    WHERE ama.UserId = UserId
    ORDER BY ama.Id;
END$$

-- Deletes all the rights of a user (UserId given) or one right (Id given).
CREATE PROCEDURE SOLRANEX_ApprovalModuleAccessDelete(IN UserId INT, IN Id BIGINT)
BEGIN
    DELETE ama FROM ApprovalModuleAccesses ama
    WHERE (UserId IS NOT NULL AND ama.UserId = UserId)
       OR (Id IS NOT NULL AND ama.Id = Id);
END$$

CREATE PROCEDURE SOLRANEX_ApprovalModuleAccessInsert(IN PipelineOperation INT, IN UserId INT)
BEGIN
    INSERT INTO ApprovalModuleAccesses (PipelineOperation, UserId) VALUES (PipelineOperation, UserId);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE SOLRANEX_ApprovalModuleAccessUpdate(IN Id BIGINT, IN PipelineOperation INT, IN UserId INT)
BEGIN
    UPDATE ApprovalModuleAccesses ama
    SET ama.PipelineOperation = PipelineOperation, ama.UserId = UserId
    WHERE ama.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
