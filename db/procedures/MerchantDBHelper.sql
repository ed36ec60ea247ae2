-- MerchantDBHelper
DROP PROCEDURE IF EXISTS solranex_MerchantSelect;
DROP PROCEDURE IF EXISTS solranex_MerchantSelectByMerchantId;
DROP PROCEDURE IF EXISTS solranex_MerchantSelectByAcquirerId;
DROP PROCEDURE IF EXISTS solranex_MerchantSelectByMerchantName;
DROP PROCEDURE IF EXISTS solranex_MerchantSelectByAggregatorId;
DROP PROCEDURE IF EXISTS solranex_MerchantSelectAllCustom;
DROP PROCEDURE IF EXISTS solranex_MerchantSelectChildIds;
DROP PROCEDURE IF EXISTS solranex_MerchantSelectAggregatorChildIds;
DROP PROCEDURE IF EXISTS solranex_MerchantSelectChildRefIds;
DROP PROCEDURE IF EXISTS solranex_MerchantSelectSubMerchantIds;
DROP PROCEDURE IF EXISTS solranex_MerchantCheckAggregatorSubMerchant;
DROP PROCEDURE IF EXISTS solranex_MerchantLimitSelectByAggregatorId;
DROP PROCEDURE IF EXISTS solranex_MerchantCountmVisaAccountByBank;
DROP PROCEDURE IF EXISTS solranex_MerchantSelectByTerminalNodeId;
DROP PROCEDURE IF EXISTS solranex_MerchantAssignedTerminals;
DROP PROCEDURE IF EXISTS solranex_MerchantActiveCount;
DROP PROCEDURE IF EXISTS solranex_MerchantUpdateMerchantIdReferences;
DELIMITER $$
-- A merchant row comes with the name of its bank and the number of terminals assigned to it.
CREATE PROCEDURE solranex_MerchantSelect(IN MerchantRefId INT, IN IncludeDeleted TINYINT(1))
BEGIN
    SELECT m.*, b.Name AS BankName,
           (SELECT COUNT(*) FROM TerminalMerchants tm WHERE tm.MerchantRefId = m.MerchantRefId) AS Terminals
    FROM Merchants m LEFT JOIN Banks b ON b.Id = m.BankId
    WHERE m.MerchantRefId = MerchantRefId AND (IFNULL(IncludeDeleted, 0) = 1 OR m.IsDeleted = 0);
END$$

CREATE PROCEDURE solranex_MerchantSelectByMerchantId(IN MerchantId DECIMAL(20,0), IN IncludeDeleted TINYINT(1))
BEGIN
    SELECT m.*, b.Name AS BankName,
           (SELECT COUNT(*) FROM TerminalMerchants tm WHERE tm.MerchantRefId = m.MerchantRefId) AS Terminals
    FROM Merchants m LEFT JOIN Banks b ON b.Id = m.BankId
    WHERE m.MerchantId = MerchantId AND (IFNULL(IncludeDeleted, 0) = 1 OR m.IsDeleted = 0)
    ORDER BY m.IsDeleted, m.MerchantRefId DESC;
END$$

CREATE PROCEDURE solranex_MerchantSelectByAcquirerId(IN AcquirerId TEXT, IN BankId BIGINT)
BEGIN
    SELECT m.*, b.Name AS BankName,
           (SELECT COUNT(*) FROM TerminalMerchants tm WHERE tm.MerchantRefId = m.MerchantRefId) AS Terminals
    FROM Merchants m LEFT JOIN Banks b ON b.Id = m.BankId
    WHERE m.AcquirerId = AcquirerId AND m.IsDeleted = 0 AND (IFNULL(BankId, 0) = 0 OR m.BankId = BankId)
    ORDER BY m.MerchantRefId;
END$$

CREATE PROCEDURE solranex_MerchantSelectByMerchantName(IN MerchantName TEXT, IN BankId BIGINT)
BEGIN
    SELECT m.*, b.Name AS BankName,
           (SELECT COUNT(*) FROM TerminalMerchants tm WHERE tm.MerchantRefId = m.MerchantRefId) AS Terminals
    FROM Merchants m LEFT JOIN Banks b ON b.Id = m.BankId
    WHERE m.MerchantName = MerchantName AND m.IsDeleted = 0 AND (IFNULL(BankId, 0) = 0 OR m.BankId = BankId)
    ORDER BY m.MerchantRefId;
END$$

CREATE PROCEDURE solranex_MerchantSelectByAggregatorId(IN AggregatorId DECIMAL(20,0))
BEGIN
    SELECT m.*, b.Name AS BankName,
           (SELECT COUNT(*) FROM TerminalMerchants tm WHERE tm.MerchantRefId = m.MerchantRefId) AS Terminals
    FROM Merchants m LEFT JOIN Banks b ON b.Id = m.BankId
    WHERE m.AggregatorId = AggregatorId AND m.IsDeleted = 0
    ORDER BY m.MerchantRefId;
END$$

CREATE PROCEDURE solranex_MerchantSelectAllCustom(IN IncludeDeleted TINYINT(1))
BEGIN
    SELECT m.MerchantRefId, m.MerchantId, m.MerchantName, m.IsTerminalsActive, m.BankId, m.AcquirerId, m.IsDeleted,
           m.MerchantParentId, m.AggregatorId
    FROM Merchants m
    WHERE IFNULL(IncludeDeleted, 0) = 1 OR m.IsDeleted = 0
    ORDER BY m.MerchantRefId;
END$$

-- The merchant first, then its child merchants (MerchantParentId), comma separated.
CREATE PROCEDURE solranex_MerchantSelectChildIds(IN MerchantRefId DECIMAL(20,0))
BEGIN
    SELECT GROUP_CONCAT(m.MerchantRefId ORDER BY m.MerchantRefId <> MerchantRefId, m.MerchantRefId SEPARATOR ',')
    FROM Merchants m
    WHERE m.MerchantRefId = MerchantRefId OR (m.MerchantParentId = MerchantRefId AND m.IsDeleted = 0);
END$$

-- The aggregator first, then the merchants under it (AggregatorId), comma separated.
CREATE PROCEDURE solranex_MerchantSelectAggregatorChildIds(IN MerchantRefId INT)
BEGIN
    SELECT GROUP_CONCAT(m.MerchantRefId ORDER BY m.MerchantRefId <> MerchantRefId, m.MerchantRefId SEPARATOR ',')
    FROM Merchants m
    WHERE m.MerchantRefId = MerchantRefId OR (m.AggregatorId = MerchantRefId AND m.IsDeleted = 0);
END$$

CREATE PROCEDURE solranex_MerchantSelectChildRefIds(IN MerchantRefId INT)
BEGIN
    SELECT m.MerchantRefId
    FROM Merchants m
    WHERE m.MerchantParentId = MerchantRefId AND m.IsDeleted = 0
    ORDER BY m.MerchantRefId;
END$$

CREATE PROCEDURE solranex_MerchantSelectSubMerchantIds(IN MerchantRefId INT)
BEGIN
    SELECT m.MerchantId
    FROM Merchants m
    WHERE m.MerchantParentId = MerchantRefId AND m.IsDeleted = 0
    ORDER BY m.MerchantRefId;
END$$

CREATE PROCEDURE solranex_MerchantCheckAggregatorSubMerchant(IN AggregatorId INT)
BEGIN
    SELECT m.MerchantRefId
    FROM Merchants m
    WHERE m.AggregatorId = AggregatorId AND m.IsDeleted = 0
    LIMIT 1;
END$$

-- The transaction limits of the merchants under an aggregator.
CREATE PROCEDURE solranex_MerchantLimitSelectByAggregatorId(IN AggregatorId INT)
BEGIN
    SELECT m.MerchantRefId, tl.MinTxnAmount, tl.MaxTxnLimit, tl.DailyLimitAmount, tl.MonthlyLimitAmount, tl.MaxTxnCountDay
    FROM Merchants m JOIN TransactionLimits tl ON tl.Id = m.TransactionLimitId
    WHERE m.AggregatorId = AggregatorId AND m.IsDeleted = 0
    ORDER BY m.MerchantRefId;
END$$

CREATE PROCEDURE solranex_MerchantCountmVisaAccountByBank(IN BankId BIGINT)
BEGIN
    SELECT COUNT(*)
    FROM Merchants m
    WHERE m.BankId = BankId AND m.mVisaAccountId IS NOT NULL;
END$$

-- The merchants a terminal is assigned to.
CREATE PROCEDURE solranex_MerchantSelectByTerminalNodeId(IN NodeId INT)
BEGIN
    SELECT m.*, b.Name AS BankName,
           (SELECT COUNT(*) FROM TerminalMerchants c WHERE c.MerchantRefId = m.MerchantRefId) AS Terminals
    FROM TerminalMerchants tm
         JOIN Merchants m ON m.MerchantRefId = tm.MerchantRefId
         LEFT JOIN Banks b ON b.Id = m.BankId
    WHERE tm.NodeId = NodeId AND m.IsDeleted = 0
    ORDER BY tm.IsPrimary DESC, m.MerchantRefId;
END$$

-- The terminals assigned to a merchant, of one terminal type and one branch when they are given.
CREATE PROCEDURE solranex_MerchantAssignedTerminals(IN MerchantRefId BIGINT, IN TerminalTypeId INT, IN MerchantBranchId BIGINT)
BEGIN
    SELECT t.NodeId, t.TerminalId
    FROM TerminalMerchants tm JOIN Terminals t ON t.NodeId = tm.NodeId
    WHERE tm.MerchantRefId = MerchantRefId AND t.IsDeleted = 0
      AND (TerminalTypeId IS NULL OR t.TerminalTypeId = TerminalTypeId)
      AND (IFNULL(MerchantBranchId, 0) = 0 OR tm.MerchantBranchId = MerchantBranchId)
    ORDER BY t.NodeId;
END$$

-- The merchants of the bank whose approved transactions (ResponseCode 0) from DateFrom to the end of DateTo's day
-- reach the threshold: in number of transactions when IsCount, else in amount.
CREATE PROCEDURE solranex_MerchantActiveCount(IN BankId BIGINT, IN DateFrom DATETIME(3), IN DateTo DATETIME(3),
                                              IN IsCount TINYINT(1), IN Threshold DECIMAL(20,4))
BEGIN
    SELECT COUNT(*)
    FROM (SELECT t.MerchantRefId, COUNT(*) AS TxnCount, SUM(IFNULL(t.Amount, 0)) AS TxnAmount
          FROM Transactions t JOIN Merchants m ON m.MerchantRefId = t.MerchantRefId
          WHERE m.BankId = BankId AND m.IsDeleted = 0 AND t.ResponseCode = 0
            AND t.Date >= DateFrom AND t.Date < DATE_ADD(DATE(DateTo), INTERVAL 1 DAY)
          GROUP BY t.MerchantRefId) a
    WHERE IF(IsCount = 1, a.TxnCount, a.TxnAmount) >= Threshold;
END$$

-- A merchant's merchant id changed: the merchant data rows that name the old id (as the merchant, its parent or its
-- aggregator) name the new one.
CREATE PROCEDURE solranex_MerchantUpdateMerchantIdReferences(IN OldMerchantId DECIMAL(20,0), IN NewMerchantId DECIMAL(20,0))
BEGIN
    UPDATE MerchantDatas md
    SET md.MerchantID = IF(md.MerchantID = OldMerchantId, NewMerchantId, md.MerchantID),
        md.ParentMerchantId = IF(md.ParentMerchantId = OldMerchantId, NewMerchantId, md.ParentMerchantId),
        md.AggregatorMerchantId = IF(md.AggregatorMerchantId = OldMerchantId, NewMerchantId, md.AggregatorMerchantId)
    WHERE md.MerchantID = OldMerchantId OR md.ParentMerchantId = OldMerchantId OR md.AggregatorMerchantId = OldMerchantId;
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_MerchantSelectCached;
DELIMITER $$
CREATE PROCEDURE solranex_MerchantSelectCached()
BEGIN
    SELECT m.MerchantRefId, m.MerchantId, m.BankId, ms.SettlementAccountType, m.IsDeleted
    FROM Merchants m LEFT JOIN MerchantSettlements ms ON ms.Id = m.SettlementId
    ORDER BY m.MerchantRefId;
END$$
DELIMITER ;

-- Merchant management
DROP PROCEDURE IF EXISTS solranex_MerchantSelectMaxMerchantId;
DELIMITER $$
CREATE PROCEDURE solranex_MerchantSelectMaxMerchantId(IN BankId BIGINT, IN MerchantIdFrom DECIMAL(20,0), IN MerchantIdTo DECIMAL(20,0))
BEGIN
    -- The highest merchant id of the bank's merchants within the range; 0 where it has none.
    SELECT IFNULL(MAX(m.MerchantID), 0) FROM Merchants m
    WHERE m.BankId = BankId AND m.MerchantID BETWEEN MerchantIdFrom AND MerchantIdTo;
END$$
DELIMITER ;
