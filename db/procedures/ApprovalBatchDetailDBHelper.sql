-- ApprovalBatchDetailDBHelper
-- The transactions of an approval batch. No MDR is kept per transaction: a detail's net amount is the transaction's
-- amount and its MDR 0. A list of ids reaches a procedure as the text "1,2,3".
DROP PROCEDURE IF EXISTS solranex_BulkApprovalBatchDetailInsert;
DROP PROCEDURE IF EXISTS solranex_ApprovalBatchDetailSearch;
DELIMITER $$
-- Puts the transactions IDs ("1,2,3") that exist into the batch BatchId, with the status StatusId.
CREATE PROCEDURE solranex_BulkApprovalBatchDetailInsert(IN IDs TEXT, IN BatchId INT, IN StatusId INT)
BEGIN
    INSERT INTO ApprovalBatchDetails (BatchId, TxnId, StatusId)
    SELECT BatchId, t.ID, StatusId FROM Transactions t WHERE FIND_IN_SET(t.ID, IDs) > 0;
END$$

-- The transactions of a batch, paged and sorted, with their merchant, terminal and amounts; settled (an approved
-- settle batch) or suspect (an approved suspect batch), and whether they are withdrawals. TxnId, MerchantRefId and
-- TerminalNodeId filter when given (0 is no filter).
CREATE PROCEDURE solranex_ApprovalBatchDetailSearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
    IN SortDir VARCHAR(8), IN BatchId INT, IN TxnId BIGINT, IN MerchantRefId INT, IN TerminalNodeId INT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT d.TxnId, CAST(t.MerchantId AS CHAR) AS MerchantId, t.MerchantName, CAST(t.TerminalId AS CHAR) AS TerminalId,
               IFNULL(t.Amount, 0) AS NetAmount, CAST(0 AS DECIMAL(20,4)) AS MDRCalcValue,
               IFNULL(t.Amount, 0) + IFNULL(t.TipAmount, 0) + IFNULL(t.FeeAmount, 0) AS ConsumerAmount,
               (b.Status = 2 AND b.IsSettle = 1) AS IsSettled, (b.Status = 2 AND b.IsSettle = 0) AS IsSuspect,
               d.StatusId, t.TxnTypeId IN (999, 1000) AS IsWithdrawal, d.Message,
               IFNULL(t.CurrencyId, 0) AS CurrencyID, IFNULL(c.DecimalPlace, 2) AS DecimalPlace
        FROM ApprovalBatchDetails d
            JOIN ApprovalBatches b ON b.ID = d.BatchId
            LEFT JOIN Transactions t ON t.ID = d.TxnId
            LEFT JOIN Currencies c ON c.Id = t.CurrencyId
        WHERE d.BatchId = BatchId
          AND (IFNULL(TxnId, 0) = 0 OR d.TxnId = TxnId)
          AND (IFNULL(MerchantRefId, 0) = 0 OR t.MerchantRefId = MerchantRefId)
          AND (IFNULL(TerminalNodeId, 0) = 0 OR t.TerminalNodeId = TerminalNodeId);
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'TxnId');
END$$
DELIMITER ;
