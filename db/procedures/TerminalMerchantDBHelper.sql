-- TerminalMerchantDBHelper: the links between terminals and their merchants (and merchant branches).
DROP PROCEDURE IF EXISTS solranex_TerminalMerchantSelectByNodeId;
DROP PROCEDURE IF EXISTS solranex_TerminalMerchantSelectByMerchantRefID;
DROP PROCEDURE IF EXISTS solranex_TerminalMerchantHeartBeatsSelectByMerchantId;
DROP PROCEDURE IF EXISTS solranex_TerminalMerchantInsert;
DROP PROCEDURE IF EXISTS solranex_TerminalMerchantUpdate;
DROP PROCEDURE IF EXISTS solranex_CheckTerminalsBeforeMerchantDelete;
DROP PROCEDURE IF EXISTS solranex_DeleteTerminalMerchant;
DROP PROCEDURE IF EXISTS solranex_DeleteTerminalMerchantRecords;
DROP PROCEDURE IF EXISTS solranex_MomoPayValidateMerchantWithMasterMerchant;
DELIMITER $$
-- The terminal's merchant links, the primary first; only the link to MerchantRefID when it is given.
CREATE PROCEDURE solranex_TerminalMerchantSelectByNodeId(IN NodeId INT, IN MerchantRefID INT)
BEGIN
    SELECT tm.*, IFNULL(m.IsPayLink, 0) AS IsPayLink
    FROM TerminalMerchants tm LEFT JOIN Merchants m ON m.MerchantRefId = tm.MerchantRefId
    WHERE tm.NodeId = NodeId AND (MerchantRefID IS NULL OR tm.MerchantRefId = MerchantRefID)
    ORDER BY tm.IsPrimary DESC, tm.Id;
END$$

-- The merchant's links to terminals that are not deleted.
CREATE PROCEDURE solranex_TerminalMerchantSelectByMerchantRefID(IN MerchantRefID INT)
BEGIN
    SELECT tm.*, IFNULL(m.IsPayLink, 0) AS IsPayLink
    FROM TerminalMerchants tm
    JOIN Terminals t ON t.NodeId = tm.NodeId
    LEFT JOIN Merchants m ON m.MerchantRefId = tm.MerchantRefId
    WHERE tm.MerchantRefId = MerchantRefID AND t.IsDeleted = 0
    ORDER BY tm.Id;
END$$

-- The merchant's terminal links with the last heart beat of each terminal.
CREATE PROCEDURE solranex_TerminalMerchantHeartBeatsSelectByMerchantId(IN MerchantRefID BIGINT)
BEGIN
    SELECT tm.*, hb.LastBeatTime
    FROM TerminalMerchants tm
    JOIN Terminals t ON t.NodeId = tm.NodeId
    LEFT JOIN TerminalsHeartBeats hb ON hb.TerminalNodeId = tm.NodeId
    WHERE tm.MerchantRefId = MerchantRefID AND t.IsDeleted = 0
    ORDER BY tm.Id;
END$$

CREATE PROCEDURE solranex_TerminalMerchantInsert(IN MerchantRefID INT, IN NodeId INT, IN MerchantBranchId BIGINT,
                                                 IN IsPrimary TINYINT(1))
BEGIN
    INSERT INTO TerminalMerchants (MerchantRefId, NodeId, MerchantBranchId, IsPrimary)
    VALUES (MerchantRefID, NodeId, MerchantBranchId, IFNULL(IsPrimary, 0));
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_TerminalMerchantUpdate(IN Id BIGINT, IN MerchantRefID INT, IN NodeId INT, IN MerchantBranchId BIGINT,
                                                 IN IsPrimary TINYINT(1))
BEGIN
    UPDATE TerminalMerchants tm
    SET tm.MerchantRefId = MerchantRefID, tm.NodeId = NodeId, tm.MerchantBranchId = MerchantBranchId,
        tm.IsPrimary = IFNULL(IsPrimary, 0)
    WHERE tm.Id = Id;
    SELECT Id;
END$$

-- A row for each terminal (not deleted) that the merchant still has: none means the merchant may be deleted.
-- The terminals that keep a merchant from being deleted: those assigned to it, but for its own default terminals
-- (web, digital QR, VPOS), which the merchant's delete deletes with it.
CREATE PROCEDURE solranex_CheckTerminalsBeforeMerchantDelete(IN MerchantRefID DECIMAL(20,0))
BEGIN
    SELECT tm.NodeId
    FROM TerminalMerchants tm JOIN Terminals t ON t.NodeId = tm.NodeId
    WHERE tm.MerchantRefId = MerchantRefID AND t.IsDeleted = 0 AND IFNULL(t.IsDefaultTerminal, 0) = 0;
END$$

CREATE PROCEDURE solranex_DeleteTerminalMerchant(IN Id BIGINT)
BEGIN
    DELETE tm FROM TerminalMerchants tm WHERE tm.Id = Id;
END$$

CREATE PROCEDURE solranex_DeleteTerminalMerchantRecords(IN MerchantRefID INT)
BEGIN
    DELETE tm FROM TerminalMerchants tm WHERE tm.MerchantRefId = MerchantRefID;
END$$

-- 1 when the merchant MerchantID of bank BankId may use terminal TerminalID: the terminal belongs to the merchant
-- itself or to its master (parent or aggregator) merchant; else 0.
CREATE PROCEDURE solranex_MomoPayValidateMerchantWithMasterMerchant(IN MerchantID BIGINT, IN TerminalID BIGINT, IN BankId BIGINT)
BEGIN
    SELECT EXISTS (
        SELECT 1
        FROM Merchants m
        JOIN Terminals t ON t.TerminalId = TerminalID AND t.IsDeleted = 0 AND t.BankId = BankId
        JOIN TerminalMerchants tm ON tm.NodeId = t.NodeId
        WHERE m.MerchantId = MerchantID AND m.BankId = BankId AND m.IsDeleted = 0
          AND tm.MerchantRefId IN (m.MerchantRefId, IFNULL(m.MerchantParentId, 0), IFNULL(m.AggregatorId, 0))
    ) AS IsValid;
END$$
DELIMITER ;
