-- AMSBalanceAuditDBHelper: the audit of the AMS balances (AMSBalanceAudits), each row naming its merchant.
DROP PROCEDURE IF EXISTS solranex_GetAMSBalanceAudit;
DELIMITER $$
-- Audit rows of the merchants of bank bankId (0: any), of merchant MerchantRefId (0 or null: any), made from fromDate
-- to toDate (a toDate without a time of day takes in that whole day). One page, newest first unless SortCol says
-- otherwise.
CREATE PROCEDURE solranex_GetAMSBalanceAudit(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
    IN SortDir VARCHAR(8), IN bankId BIGINT, IN MerchantRefId BIGINT, IN fromDate DATETIME(3), IN toDate DATETIME(3))
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT au.AuditId, CAST(a.MerchantRefID AS SIGNED) AS MerchantRefId, au.AuditMessage, au.CreateDate, m.MerchantName,
               CAST(NULL AS SIGNED) AS MethodId, CAST(NULL AS SIGNED) AS TransactionTypeId
        FROM AMSBalanceAudits au
        JOIN AMSBalances a ON a.AMSBalanceId = au.AMSBalanceId
        LEFT JOIN Merchants m ON m.MerchantRefId = a.MerchantRefID
        WHERE (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
          AND (IFNULL(MerchantRefId, 0) = 0 OR a.MerchantRefID = MerchantRefId)
          AND (fromDate IS NULL OR au.CreateDate >= fromDate)
          AND (toDate IS NULL OR au.CreateDate < IF(TIME(toDate) = '00:00:00', toDate + INTERVAL 1 DAY,
                                                    toDate + INTERVAL 1 MICROSECOND));
    CALL solranex_PageResult(SortCol, IF(IFNULL(SortCol, '') = '', 'desc', SortDir), DisplayStart, DisplayLength, 'CreateDate');
END$$
DELIMITER ;
