-- ApprovalBatchDBHelper
-- A batch of transactions to settle (IsSettle) or to suspect; Status 0 while it waits for a checker, else a value of
-- ApprovalPipelineStatus. A list of ids reaches a procedure as the text "1,2,3".
DROP PROCEDURE IF EXISTS solranex_ApprovalBatchSearchFill;
DROP PROCEDURE IF EXISTS solranex_ApprovalBatchSearch;
DROP PROCEDURE IF EXISTS solranex_ApprovalBatchIdsSearch;
DROP PROCEDURE IF EXISTS solranex_ApprovalBatchSelect;
DROP PROCEDURE IF EXISTS solranex_ApprovalBatchSelectByIds;
DROP PROCEDURE IF EXISTS solranex_ApprovalBatchInsert;
DROP PROCEDURE IF EXISTS solranex_UpdateApprovalBatchTotalNetAmount;
DELIMITER $$
-- Fills SearchResult with the batches that match a search, each with its maker's and checker's names. A filter applies
-- when given (null or 0 is no filter): BatchId, BatchNo, TransactionId (batches holding it), startDate/endDate (the
-- creation date; an endDate without a time takes in that whole day), MakerUserId, CheckerUserId, StatusId.
CREATE PROCEDURE solranex_ApprovalBatchSearchFill(IN BatchId BIGINT, IN BatchNo TEXT, IN TransactionId INT,
    IN startDate DATETIME(3), IN endDate DATETIME(3), IN MakerUserId BIGINT, IN CheckerUserId BIGINT, IN StatusId INT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT b.ID, b.Status, b.CreateDate, b.UpdateDate, b.MakerId, b.CheckerId, b.Count, b.BatchNo, b.IsSettle,
               b.RejectReason, b.ParentId, b.AMSId, b.TotalNetAmount, mk.UserName AS MakerName, ck.UserName AS CheckerName,
               CAST(NULL AS CHAR) AS MessageError
        FROM ApprovalBatches b
            LEFT JOIN UserProfiles mk ON mk.UserId = b.MakerId
            LEFT JOIN UserProfiles ck ON ck.UserId = b.CheckerId
        WHERE (IFNULL(BatchId, 0) = 0 OR b.ID = BatchId)
          AND (IFNULL(BatchNo, '') = '' OR b.BatchNo = BatchNo)
          AND (IFNULL(TransactionId, 0) = 0 OR EXISTS (SELECT 1 FROM ApprovalBatchDetails d
                                                        WHERE d.BatchId = b.ID AND d.TxnId = TransactionId))
          AND (startDate IS NULL OR b.CreateDate >= startDate)
          AND (endDate IS NULL OR b.CreateDate < IF(TIME(endDate) = '00:00:00', endDate + INTERVAL 1 DAY,
                                                     endDate + INTERVAL 1 MICROSECOND))
          AND (IFNULL(MakerUserId, 0) = 0 OR b.MakerId = MakerUserId)
          AND (IFNULL(CheckerUserId, 0) = 0 OR b.CheckerId = CheckerUserId)
          AND (IFNULL(StatusId, 0) = 0 OR b.Status = StatusId);
END$$

CREATE PROCEDURE solranex_ApprovalBatchSearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
    IN SortDir VARCHAR(8), IN BatchId BIGINT, IN BatchNo TEXT, IN TransactionId INT, IN startDate DATETIME(3),
    IN endDate DATETIME(3), IN MakerUserId BIGINT, IN CheckerUserId BIGINT, IN StatusId INT)
BEGIN
    CALL solranex_ApprovalBatchSearchFill(BatchId, BatchNo, TransactionId, startDate, endDate, MakerUserId,
        CheckerUserId, StatusId);
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'ID');
END$$

-- The ids of the batches that match the search and wait for a checker (StatusId, when given, in place of waiting).
CREATE PROCEDURE solranex_ApprovalBatchIdsSearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
    IN SortDir VARCHAR(8), IN BatchId BIGINT, IN BatchNo TEXT, IN TransactionId INT, IN startDate DATETIME(3),
    IN endDate DATETIME(3), IN MakerUserId BIGINT, IN CheckerUserId BIGINT, IN StatusId INT)
BEGIN
    CALL solranex_ApprovalBatchSearchFill(BatchId, BatchNo, TransactionId, startDate, endDate, MakerUserId,
        CheckerUserId, StatusId);
    IF IFNULL(StatusId, 0) = 0 THEN
        DELETE FROM SearchResult WHERE IFNULL(Status, 0) NOT IN (0, 1);
    END IF;
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'ID');
END$$

CREATE PROCEDURE solranex_ApprovalBatchSelect(IN ID INT)
BEGIN
    SELECT b.ID, b.Status, b.CreateDate, b.UpdateDate, b.MakerId, b.CheckerId, b.Count, b.BatchNo, b.IsSettle,
           b.RejectReason, b.ParentId, b.AMSId, b.TotalNetAmount
    FROM ApprovalBatches b WHERE b.ID = ID;
END$$

-- The batches IDs ("1,2,3"), each with its maker's name, reject reason and status.
CREATE PROCEDURE solranex_ApprovalBatchSelectByIds(IN IDs TEXT)
BEGIN
    SELECT b.ID AS BatchlId, b.Status AS RecordStatus, b.RejectReason, mk.UserName AS MakerName,
           COUNT(*) OVER () AS TotalCount
    FROM ApprovalBatches b
        LEFT JOIN UserProfiles mk ON mk.UserId = b.MakerId
    WHERE FIND_IN_SET(b.ID, IDs) > 0
    ORDER BY b.ID;
END$$

CREATE PROCEDURE solranex_ApprovalBatchInsert(IN Status INT, IN CreateDate DATETIME(3), IN MakerId INT, IN Count INT,
    IN BatchNo VARCHAR(32), IN IsSettle TINYINT(1), IN ParentId INT)
BEGIN
    INSERT INTO ApprovalBatches (Status, CreateDate, MakerId, Count, BatchNo, IsSettle, ParentId)
    VALUES (Status, CreateDate, MakerId, IFNULL(Count, 0), BatchNo, IFNULL(IsSettle, 0), ParentId);
    SELECT LAST_INSERT_ID();
END$$

-- The batch's total: the sum of the amounts of the transactions IDs ("1,2,3").
CREATE PROCEDURE solranex_UpdateApprovalBatchTotalNetAmount(IN IDs TEXT, IN BatchId INT)
BEGIN
    UPDATE ApprovalBatches b
    SET b.TotalNetAmount = (SELECT IFNULL(SUM(t.Amount), 0) FROM Transactions t WHERE FIND_IN_SET(t.ID, IDs) > 0)
    WHERE b.ID = BatchId;
END$$
DELIMITER ;
