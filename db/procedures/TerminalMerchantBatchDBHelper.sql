-- TerminalMerchantBatchDBHelper
DROP PROCEDURE IF EXISTS solranex_TerminalMerchantBatchSelect;
DELIMITER $$
CREATE PROCEDURE solranex_TerminalMerchantBatchSelect(IN Id BIGINT)
BEGIN
    SELECT b.* FROM TerminalMerchantBatches b WHERE b.Id = Id;
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_TerminalMerchantBatchSelectByMIdAndTId;
DELIMITER $$
-- The batch of a terminal with a merchant: the one of BatchId, or the last one where BatchId is null.
CREATE PROCEDURE solranex_TerminalMerchantBatchSelectByMIdAndTId(IN MerchantRefId INT, IN NodeId INT, IN BatchId INT)
BEGIN
    SELECT b.* FROM TerminalMerchantBatches b
    WHERE b.MerchantRefId = MerchantRefId AND b.NodeId = NodeId AND (BatchId IS NULL OR b.BatchId = BatchId) ORDER BY b.Id DESC LIMIT 1;
END$$
DELIMITER ;

-- Terminal (Cube) jobs
DROP PROCEDURE IF EXISTS solranex_TerminalMerchantBatchInsert;
DROP PROCEDURE IF EXISTS solranex_TerminalMerchantBatchUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_TerminalMerchantBatchInsert(IN NodeId INT, IN MerchantRefId INT, IN BatchId DECIMAL(20,4), IN Status INT)
BEGIN
    INSERT INTO TerminalMerchantBatches (NodeId, MerchantRefId, BatchId, Status, OpenDate)
    VALUES (NodeId, MerchantRefId, BatchId, Status, NOW(3));
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_TerminalMerchantBatchUpdate(IN Id BIGINT, IN NodeId INT, IN MerchantRefId INT, IN BatchId DECIMAL(20,4),
    IN Status INT, IN CloseDate DATETIME(3), IN ClosedBy TEXT)
BEGIN
    UPDATE TerminalMerchantBatches b
    SET b.NodeId = NodeId, b.MerchantRefId = MerchantRefId, b.BatchId = BatchId, b.Status = Status, b.CloseDate = CloseDate,
        b.ClosedBy = ClosedBy
    WHERE b.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
