-- RefundTransactionDetailsDBHelper: why and by whom a refund was made.
DROP PROCEDURE IF EXISTS solranex_RefundTransactionDetailsInsert;
DROP PROCEDURE IF EXISTS solranex_RefundTransactionDetailsUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_RefundTransactionDetailsInsert(IN RefundReason TEXT, IN RefundSource INT, IN RefundUserCreatorId INT,
    IN OriginalTxnId BIGINT)
BEGIN
    INSERT INTO RefundTransactionDetails (RefundReason, RefundSource, RefundUserCreatorId, OriginalTxnId)
    VALUES (RefundReason, IFNULL(RefundSource, 0), RefundUserCreatorId, OriginalTxnId);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_RefundTransactionDetailsUpdate(IN Id BIGINT, IN RefundReason TEXT, IN RefundSource INT,
    IN RefundUserCreatorId INT, IN OriginalTxnId BIGINT)
BEGIN
    UPDATE RefundTransactionDetails r SET r.RefundReason = RefundReason, r.RefundSource = IFNULL(RefundSource, 0),
        r.RefundUserCreatorId = RefundUserCreatorId, r.OriginalTxnId = OriginalTxnId
    WHERE r.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
