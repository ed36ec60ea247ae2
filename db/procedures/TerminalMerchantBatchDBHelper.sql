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
CREATE PROCEDURE solranex_TerminalMerchantBatchSelectByMIdAndTId(IN MerchantRefId INT, IN NodeId INT, IN BatchId INT)
BEGIN
    SELECT b.* FROM TerminalMerchantBatches b
    WHERE b.MerchantRefId = MerchantRefId AND b.NodeId = NodeId AND b.BatchId = BatchId ORDER BY b.Id DESC LIMIT 1;
END$$
DELIMITER ;
