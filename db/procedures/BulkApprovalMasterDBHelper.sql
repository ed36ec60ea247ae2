-- BulkApprovalMasterDBHelper
-- Status values are those of BulkApprovalMasterStatus, ActionTypeId the pipeline status a bulk approval gives.
DROP PROCEDURE IF EXISTS solranex_BulkApprovalMasterSelect;
DROP PROCEDURE IF EXISTS solranex_BulkApprovalMasterSearch;
DROP PROCEDURE IF EXISTS solranex_BulkApprovalMasterInsert;
DROP PROCEDURE IF EXISTS solranex_BulkApprovalMasterUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_BulkApprovalMasterSelect(IN Id BIGINT)
BEGIN
    SELECT m.Id, m.Status, m.CreateDate, m.UpdateDate, m.UserId, m.ApprovalsCount, m.ActionTypeId
    FROM BulkApprovalMasters m WHERE m.Id = Id;
END$$

-- The bulk approvals of the user UserId, paged and sorted; Id and Status filter when given (null or 0 is no filter).
CREATE PROCEDURE solranex_BulkApprovalMasterSearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
    IN SortDir VARCHAR(8), IN Id BIGINT, IN UserId INT, IN Status INT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT m.Id, m.Status, m.CreateDate, m.UpdateDate, m.UserId, m.ApprovalsCount, m.ActionTypeId
        FROM BulkApprovalMasters m
        WHERE (IFNULL(UserId, 0) = 0 OR m.UserId = UserId)
          AND (IFNULL(Id, 0) = 0 OR m.Id = Id)
          AND (IFNULL(Status, 0) = 0 OR m.Status = Status);
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'Id');
END$$

CREATE PROCEDURE solranex_BulkApprovalMasterInsert(IN Status INT, IN CreateDate DATETIME(3), IN UserId INT,
    IN ApprovalsCount INT, IN ActionTypeId INT)
BEGIN
    INSERT INTO BulkApprovalMasters (Status, CreateDate, UserId, ApprovalsCount, ActionTypeId)
    VALUES (Status, CreateDate, UserId, IFNULL(ApprovalsCount, 0), ActionTypeId);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_BulkApprovalMasterUpdate(IN Id BIGINT, IN Status INT, IN UpdateDate DATETIME(3))
BEGIN
    UPDATE BulkApprovalMasters m SET m.Status = Status, m.UpdateDate = UpdateDate WHERE m.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
