-- AMSBalanceDBHelper: a merchant's AMS balance (AMSBalances, minor units).
DROP PROCEDURE IF EXISTS solranex_AMSBalanceSelectByMerchantRefId;
DELIMITER $$
-- The balance of merchant MerchantRefID and, when ParentId is given, the balances of that merchant's child
-- merchants. A merchant that has no balance row yet has a balance of 0 (AMSBalanceId 0: saving it makes the row).
CREATE PROCEDURE solranex_AMSBalanceSelectByMerchantRefId(IN MerchantRefID INT, IN ParentId BIGINT)
BEGIN
    SELECT r.* FROM (
        SELECT a.AMSBalanceId, a.MerchantRefID, a.Balance, a.LastUpdateDate, a.MaxBalanceLimit
        FROM AMSBalances a
        WHERE a.MerchantRefID = MerchantRefID
           OR (ParentId IS NOT NULL
               AND a.MerchantRefID IN (SELECT m.MerchantRefId FROM Merchants m WHERE m.MerchantParentId = ParentId))
        UNION ALL
        SELECT 0, m.MerchantRefId, 0, NULL, NULL
        FROM Merchants m
        WHERE (m.MerchantRefId = MerchantRefID OR (ParentId IS NOT NULL AND m.MerchantParentId = ParentId))
          AND NOT EXISTS (SELECT 1 FROM AMSBalances a WHERE a.MerchantRefID = m.MerchantRefId)) r
    ORDER BY r.MerchantRefID <> MerchantRefID, r.MerchantRefID, r.AMSBalanceId DESC;
END$$
DELIMITER ;

-- Merchant management
DROP PROCEDURE IF EXISTS solranex_AMSBalanceInsert;
DELIMITER $$
CREATE PROCEDURE solranex_AMSBalanceInsert(IN Balance BIGINT, IN LastUpdateDate DATETIME(3), IN MerchantRefID INT, IN MaxBalanceLimit DECIMAL(20,4))
BEGIN
    INSERT INTO AMSBalances (Balance, LastUpdateDate, MerchantRefID, MaxBalanceLimit)
    VALUES (Balance, LastUpdateDate, MerchantRefID, MaxBalanceLimit);
    SELECT LAST_INSERT_ID();
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_AMSBalanceUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_AMSBalanceUpdate(IN TrxnNetAmount BIGINT, IN LastUpdateDate DATETIME(3), IN MerchantRefID INT, IN MaxBalanceLimit DECIMAL(20,4), IN Balance BIGINT, IN IsMigrate TINYINT(1))
BEGIN
    -- A migration sets the balance; otherwise the transaction's net amount is added to it.
    UPDATE AMSBalances b
    SET b.Balance = IF(IFNULL(IsMigrate, 0) = 1, Balance, b.Balance + IFNULL(TrxnNetAmount, 0)),
        b.MaxBalanceLimit = MaxBalanceLimit,
        b.LastUpdateDate = LastUpdateDate
    WHERE b.MerchantRefID = MerchantRefID;
    SELECT b.AMSBalanceId FROM AMSBalances b WHERE b.MerchantRefID = MerchantRefID LIMIT 1;
END$$
DELIMITER ;
