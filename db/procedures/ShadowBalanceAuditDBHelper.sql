-- ShadowBalanceAuditDBHelper: the audit of the shadow balances (ShadowBalanceAudits), each row naming its merchant.
DROP PROCEDURE IF EXISTS solranex_GetShadowBalanceAudit;
DELIMITER $$
-- Audit rows of the merchants of bank bankId (0: any), of merchant MerchantRefId (0 or null: any), made from fromDate
-- to toDate (a toDate without a time of day takes in that whole day), of transaction method MethodId and transaction
-- type TransactionTypeId (null: any). One page, newest first unless SortCol says otherwise.
CREATE PROCEDURE solranex_GetShadowBalanceAudit(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
    IN SortDir VARCHAR(8), IN bankId BIGINT, IN MerchantRefId BIGINT, IN fromDate DATETIME(3), IN toDate DATETIME(3),
    IN MethodId INT, IN TransactionTypeId INT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT sa.ShadowBalanceAuditId, CAST(sa.MerchantRefId AS SIGNED) AS MerchantRefId, sa.OriginalTrxnId, sa.AuditMessage,
               sa.CreateDate, m.MerchantName, sa.MethodId, sa.TransactionTypeId
        FROM ShadowBalanceAudits sa
        LEFT JOIN Merchants m ON m.MerchantRefId = sa.MerchantRefId
        WHERE (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
          AND (IFNULL(MerchantRefId, 0) = 0 OR sa.MerchantRefId = MerchantRefId)
          AND (fromDate IS NULL OR sa.CreateDate >= fromDate)
          AND (toDate IS NULL OR sa.CreateDate < IF(TIME(toDate) = '00:00:00', toDate + INTERVAL 1 DAY,
                                                    toDate + INTERVAL 1 MICROSECOND))
          AND (MethodId IS NULL OR sa.MethodId = MethodId)
          AND (TransactionTypeId IS NULL OR sa.TransactionTypeId = TransactionTypeId);
    CALL solranex_PageResult(SortCol, IF(IFNULL(SortCol, '') = '', 'desc', SortDir), DisplayStart, DisplayLength, 'CreateDate');
END$$
DELIMITER ;
