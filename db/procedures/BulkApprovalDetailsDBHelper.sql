-- BulkApprovalDetailsDBHelper
-- RecordStatus values are those of BulkApprovalDetailsStatus (Saved = 3, Error = 4, Saving = 5).
DROP PROCEDURE IF EXISTS solranex_BulkApprovalDetailsSelect;
DROP PROCEDURE IF EXISTS solranex_BulkApprovalDetailsSearch;
DROP PROCEDURE IF EXISTS solranex_BulkApprovalDetailsInsert;
DROP PROCEDURE IF EXISTS solranex_BulkApprovalDetailsUpdate;
DELIMITER $$
-- One detail (Id), or the details of a bulk approval (BulkApprovalMasterId); null or 0 is no filter.
CREATE PROCEDURE solranex_BulkApprovalDetailsSelect(IN Id BIGINT, IN BulkApprovalMasterId BIGINT)
BEGIN
    SELECT d.Id, d.BulkApprovalMasterId, d.InsertionMessage, d.RecordStatus, d.CreateDate, d.UpdateDate, d.ApprovalId
    FROM BulkApprovalDetails d
    WHERE (IFNULL(Id, 0) = 0 OR d.Id = Id)
      AND (IFNULL(BulkApprovalMasterId, 0) = 0 OR d.BulkApprovalMasterId = BulkApprovalMasterId)
    ORDER BY d.Id;
END$$

-- The details of a bulk approval of the user UserId, each with its pipeline's maker, action, operation and reject
-- reason, paged and sorted. Status filters on RecordStatus; ValidRecord true: those not failed, false: the failed.
CREATE PROCEDURE solranex_BulkApprovalDetailsSearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
    IN SortDir VARCHAR(8), IN BulkApprovalMasterId BIGINT, IN UserId INT, IN Status INT, IN ValidRecord TINYINT(1))
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT d.Id, d.BulkApprovalMasterId, d.InsertionMessage, d.RecordStatus, d.CreateDate, d.UpdateDate, d.ApprovalId,
               mk.UserName AS MakerName, ap.ActionType, ap.OperationType, ap.RejectReason
        FROM BulkApprovalDetails d
            JOIN BulkApprovalMasters m ON m.Id = d.BulkApprovalMasterId
            LEFT JOIN ApprovalPipelines ap ON ap.Id = d.ApprovalId
            LEFT JOIN UserProfiles mk ON mk.UserId = ap.MakerId
        WHERE d.BulkApprovalMasterId = BulkApprovalMasterId
          AND (IFNULL(UserId, 0) = 0 OR m.UserId = UserId)
          AND (IFNULL(Status, 0) = 0 OR d.RecordStatus = Status)
          AND (ValidRecord IS NULL OR (ValidRecord = 1) = (IFNULL(d.RecordStatus, 0) <> 4));
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'Id');
END$$

CREATE PROCEDURE solranex_BulkApprovalDetailsInsert(IN BulkApprovalMasterId BIGINT, IN RecordStatus INT,
    IN CreateDate DATETIME(3), IN ApprovalID DECIMAL(20,4))
BEGIN
    INSERT INTO BulkApprovalDetails (BulkApprovalMasterId, RecordStatus, CreateDate, ApprovalId)
    VALUES (BulkApprovalMasterId, RecordStatus, CreateDate, ApprovalID);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_BulkApprovalDetailsUpdate(IN Id BIGINT, IN InsertionMessage TEXT, IN RecordStatus INT,
    IN UpdateDate DATETIME(3))
BEGIN
    UPDATE BulkApprovalDetails d
    SET d.InsertionMessage = InsertionMessage, d.RecordStatus = RecordStatus, d.UpdateDate = UpdateDate
    WHERE d.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
