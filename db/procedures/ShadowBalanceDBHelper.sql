-- ShadowBalanceDBHelper
DROP PROCEDURE IF EXISTS solranex_ShadowBalanceCheckRunningTrxn;
DROP PROCEDURE IF EXISTS solranex_UpdateShadowBalance;
DELIMITER $$
-- 1 while a transaction is under way: a shadow balance of a merchant (of the bank, where BankId is given) holds a
-- running credit or debit; else 0.
CREATE PROCEDURE solranex_ShadowBalanceCheckRunningTrxn(IN BankId BIGINT)
BEGIN
    SELECT EXISTS (SELECT 1
                   FROM ShadowBalances sb
                        LEFT JOIN Merchants m ON m.MerchantRefId = sb.MerchantRefId
                   WHERE (sb.RunningCR <> 0 OR sb.RunningDR <> 0)
                     AND (BankId IS NULL OR m.BankId = BankId)) AS IsRunningTransaction;
END$$

-- Posts a transaction to the merchant's balance (a merchant without one starts at 0): TrxnAction 1 (CR) adds
-- TrxnAmount, 0 (DR) takes it off. Refused, and the balance left as it is, when a credit would take the balance past
-- its BalanceLimit (a limit above 0, unless ExcludeBalanceLimit): TransactionLimitStatus 7; or when a debit that
-- CheckBalanceWithWithdrawal checks would take it below 0: TransactionLimitStatus 8 (values of
-- Common.Constants.TransactionLimitStatus). MethodId 0 posts at once; a transaction under way is held first (1: the
-- amount is checked against the balance with the credits or debits already held, and held as a running credit
-- RunningCR or debit RunningDR), then completed (2: the hold ends and its net amount, TrxnNetAmount or else the amount,
-- is posted) or released (3: the hold ends).
CREATE PROCEDURE solranex_UpdateShadowBalance(IN MerchantRefId INT, IN TrxnAmount DECIMAL(20,4), IN TrxnAction INT,
    IN CheckBalanceWithWithdrawal TINYINT(1), IN ExcludeBalanceLimit TINYINT(1), IN MethodId INT, IN TrxnNetAmount DECIMAL(20,4))
BEGIN
    DECLARE oldBalance DECIMAL(20,4);
    DECLARE newBalance DECIMAL(20,4);
    DECLARE balanceLimit DECIMAL(20,4);
    DECLARE runningCR DECIMAL(20,4);
    DECLARE runningDR DECIMAL(20,4);
    DECLARE checkedBalance DECIMAL(20,4);
    DECLARE limitStatus INT DEFAULT 0;
    DECLARE method INT DEFAULT IFNULL(MethodId, 0);
    INSERT INTO ShadowBalances (MerchantRefId)
    SELECT MerchantRefId FROM DUAL
    WHERE NOT EXISTS (SELECT 1 FROM ShadowBalances sb WHERE sb.MerchantRefId = MerchantRefId);
    SELECT sb.CurrentBalance, sb.BalanceLimit, sb.RunningCR, sb.RunningDR INTO oldBalance, balanceLimit, runningCR, runningDR
    FROM ShadowBalances sb WHERE sb.MerchantRefId = MerchantRefId ORDER BY sb.Id LIMIT 1 FOR UPDATE;
    SET newBalance = oldBalance + IF(method IN (0, 2), IF(TrxnAction = 1, 1, -1) * IF(method = 2, IFNULL(TrxnNetAmount, TrxnAmount), TrxnAmount), 0);
    SET checkedBalance = IF(method = 1, oldBalance + IF(TrxnAction = 1, runningCR + TrxnAmount, -runningDR - TrxnAmount), newBalance);
    IF method IN (0, 1) AND TrxnAction = 1 AND balanceLimit > 0 AND NOT IFNULL(ExcludeBalanceLimit, 0) AND checkedBalance > balanceLimit THEN
        SET limitStatus = 7;
    ELSEIF method IN (0, 1) AND TrxnAction <> 1 AND IFNULL(CheckBalanceWithWithdrawal, 0) AND checkedBalance < 0 THEN
        SET limitStatus = 8;
    END IF;
    IF limitStatus = 0 THEN
        UPDATE ShadowBalances sb
        SET sb.CurrentBalance = newBalance,
            sb.RunningCR = GREATEST(sb.RunningCR + IF(TrxnAction = 1, CASE method WHEN 1 THEN TrxnAmount WHEN 0 THEN 0 ELSE -TrxnAmount END, 0), 0),
            sb.RunningDR = GREATEST(sb.RunningDR + IF(TrxnAction <> 1, CASE method WHEN 1 THEN TrxnAmount WHEN 0 THEN 0 ELSE -TrxnAmount END, 0), 0),
            sb.UpdateDate = NOW(3)
        WHERE sb.MerchantRefId = MerchantRefId;
    END IF;
    SELECT limitStatus = 0 AS TrxnStatus, IF(limitStatus = 0, newBalance, oldBalance) AS CurrentBalance,
           oldBalance AS OldBalance, limitStatus AS TransactionLimitStatus;
END$$
DELIMITER ;

-- Merchant management
DROP PROCEDURE IF EXISTS solranex_GetMerchantBalance;
DELIMITER $$
CREATE PROCEDURE solranex_GetMerchantBalance(IN MerchantRefId INT)
BEGIN
    SELECT m.MerchantRefId, m.MerchantID AS MerchantId, m.AcquirerId, m.MerchantName, m.IsSVAAccount,
           IFNULL(a.Balance, 0) AS amsBalance, IFNULL(s.CurrentBalance, 0) AS shadowBalance, a.MaxBalanceLimit,
           IFNULL(s.BookedBalance, 0) AS BookedBalance
    FROM Merchants m LEFT JOIN AMSBalances a ON a.MerchantRefID = m.MerchantRefId
    LEFT JOIN ShadowBalances s ON s.MerchantRefId = m.MerchantRefId
    WHERE m.MerchantRefId = MerchantRefId;
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_GetMerchantNegativeBalance;
DELIMITER $$
CREATE PROCEDURE solranex_GetMerchantNegativeBalance(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128), IN SortDir VARCHAR(8), IN BankId BIGINT, IN MerchantRefId INT)
BEGIN
    -- The bank's merchants whose balance (account or shadow) is below zero.
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
    SELECT m.MerchantRefId, m.MerchantID AS MerchantId, m.AcquirerId, m.MerchantName, m.IsSVAAccount,
           IFNULL(a.Balance, 0) AS amsBalance, IFNULL(s.CurrentBalance, 0) AS shadowBalance, a.MaxBalanceLimit,
           IFNULL(s.BookedBalance, 0) AS BookedBalance
    FROM Merchants m LEFT JOIN AMSBalances a ON a.MerchantRefID = m.MerchantRefId
    LEFT JOIN ShadowBalances s ON s.MerchantRefId = m.MerchantRefId
    WHERE m.IsDeleted = 0 AND (IFNULL(BankId, 0) = 0 OR m.BankId = BankId)
      AND (IFNULL(MerchantRefId, 0) = 0 OR m.MerchantRefId = MerchantRefId)
      AND (IFNULL(a.Balance, 0) < 0 OR IFNULL(s.CurrentBalance, 0) < 0);
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'MerchantRefId');
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_UpdateShadowBalanceMerchantData;
DELIMITER $$
CREATE PROCEDURE solranex_UpdateShadowBalanceMerchantData(IN MerchantRefId INT, IN AccType INT, IN BalanceLimit DECIMAL(20,4))
BEGIN
    -- The merchant's shadow balance, opened where it has none, with its account type and balance limit.
    IF NOT EXISTS (SELECT 1 FROM ShadowBalances s WHERE s.MerchantRefId = MerchantRefId) THEN
        INSERT INTO ShadowBalances (MerchantRefId, AccType, CurrentBalance, RunningCR, RunningDR, BalanceLimit, RecStatus, UpdateDate, BookedBalance)
        VALUES (MerchantRefId, AccType, 0, 0, 0, BalanceLimit, 1, NOW(3), 0);
    ELSE
        UPDATE ShadowBalances s SET s.AccType = AccType, s.BalanceLimit = BalanceLimit, s.UpdateDate = NOW(3)
        WHERE s.MerchantRefId = MerchantRefId;
    END IF;
    SELECT s.* FROM ShadowBalances s WHERE s.MerchantRefId = MerchantRefId;
END$$
DELIMITER ;
