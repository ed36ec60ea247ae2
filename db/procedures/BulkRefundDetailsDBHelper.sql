-- BulkRefundDetailsDBHelper
DROP PROCEDURE IF EXISTS solranex_BulkRefundDetailsInsert;
DELIMITER $$
CREATE PROCEDURE solranex_BulkRefundDetailsInsert(IN BulkRefundMasterId BIGINT, IN SystemReference TEXT, IN TransactionAmount TEXT, IN RefundReason TEXT, IN Status TEXT, IN Message TEXT, IN CreateDate DATETIME(3), IN RowNum INT, IN ExternalTxnId TEXT)
BEGIN
    INSERT INTO BulkRefundDetails (BulkRefundMasterId, SystemReference, TransactionAmount, RefundReason, Status, Message, CreateDate, RowNum, ExternalTxnId)
    VALUES (BulkRefundMasterId, SystemReference, TransactionAmount, RefundReason, Status, Message, CreateDate, RowNum, ExternalTxnId);
    SELECT LAST_INSERT_ID();
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_BulkRefundDetailsUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_BulkRefundDetailsUpdate(IN Id BIGINT, IN Status TEXT, IN Message TEXT, IN UpdateDate DATETIME(3), IN ExternalTxnId TEXT)
BEGIN
    UPDATE BulkRefundDetails t
    SET t.Status = Status,
        t.Message = Message,
        t.UpdateDate = UpdateDate,
        t.ExternalTxnId = ExternalTxnId
    WHERE t.Id = Id;
    SELECT Id;
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_BulkRefundDetailsSelect;
DELIMITER $$
CREATE PROCEDURE solranex_BulkRefundDetailsSelect(IN Id BIGINT, IN BulkRefundMasterId BIGINT)
BEGIN
    SELECT d.* FROM BulkRefundDetails d
    WHERE (IFNULL(Id, 0) = 0 OR d.Id = Id) AND (BulkRefundMasterId IS NULL OR d.BulkRefundMasterId = BulkRefundMasterId)
    ORDER BY d.RowNum, d.Id;
END$$
DELIMITER ;
