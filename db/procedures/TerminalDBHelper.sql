-- TerminalDBHelper
DROP PROCEDURE IF EXISTS solranex_AssignTerminalToAppVersion;
DELIMITER $$
CREATE PROCEDURE solranex_AssignTerminalToAppVersion(IN NodeId INT, IN ApplicationVersionId INT, IN IsUpdateNow TINYINT(1),
    IN UpdateStartDate DATETIME(3), IN UpdateTimeFrom TIME, IN UpdateTimeTo TIME)
BEGIN
    UPDATE Terminals t
    SET t.ApplicationVersionId = ApplicationVersionId, t.IsUpdateNow = IsUpdateNow, t.UpdateStartDate = UpdateStartDate,
        t.UpdateTimeFrom = UpdateTimeFrom, t.UpdateTimeTo = UpdateTimeTo, t.IsUpdated = 0
    WHERE t.NodeId = NodeId;
    SELECT ROW_COUNT();
END$$
DELIMITER ;

-- Terminals: selects, existence checks, saves, deletes and searches.
-- A digital QR terminal has TerminalTypeId 104 (the code's "type 104" terminal); its relative (Tahweel, mVisa and
-- web) terminals point at it through DigQRNodeId. A terminal belongs to merchants through TerminalMerchants.
DROP PROCEDURE IF EXISTS solranex_GetMaxTerminalId;
DROP PROCEDURE IF EXISTS solranex_GetTerminalByQRNodeId;
DROP PROCEDURE IF EXISTS solranex_TerminalSelect;
DROP PROCEDURE IF EXISTS solranex_TerminalSelectByTerminalId;
DROP PROCEDURE IF EXISTS solranex_TerminalR2PSelectByTerminalId;
DROP PROCEDURE IF EXISTS solranex_TerminalSelectByMerchantRefId;
DROP PROCEDURE IF EXISTS solranex_TerminalIsExistByTerminalId;
DROP PROCEDURE IF EXISTS solranex_TerminalIsExistByTerminalName;
DROP PROCEDURE IF EXISTS solranex_GetMerchantDigitalQRTerminal;
DROP PROCEDURE IF EXISTS solranex_GetMerchantDigitalQRTerminalByTerminalID;
DROP PROCEDURE IF EXISTS solranex_GetMerchantDigitalQRTerminalWithNoChannel;
DROP PROCEDURE IF EXISTS solranex_GetTerminalBymVisaAccountId;
DROP PROCEDURE IF EXISTS solranex_TerminalSelectIds;
DROP PROCEDURE IF EXISTS solranex_GetAllTerminalByMerchantAndTerminalTypeName;
DROP PROCEDURE IF EXISTS solranex_TerminalActivitySelect;
DROP PROCEDURE IF EXISTS solranex_TerminalSelectByAppVersion;
DROP PROCEDURE IF EXISTS SOLRANEX_TerminalSelectByBank;
DROP PROCEDURE IF EXISTS SOLRANEX_TerminalSelectByBankAndInvetoryAllowed;
DROP PROCEDURE IF EXISTS solranex_SuspendServiceDigitalQRTerminalByMerchantRefId;
DROP PROCEDURE IF EXISTS solranex_TerminalSearchFill;
DROP PROCEDURE IF EXISTS solranex_TerminalSearch;
DROP PROCEDURE IF EXISTS solranex_TerminalSearch_Grid;
DROP PROCEDURE IF EXISTS solranex_TerminalDelete;
DROP PROCEDURE IF EXISTS solranex_TerminalDigitalQRDeleteRelativeTerminals;
DROP PROCEDURE IF EXISTS solranex_TerminalDigitalQRDeleteRelativeTerminalsFormVisa;
DROP PROCEDURE IF EXISTS solranex_TerminalDigitalQRDelete;
DROP PROCEDURE IF EXISTS solranex_GetTerminalByAcquirerTerminalId;
DROP PROCEDURE IF EXISTS solranex_SelectOneDefaultTerminalByMerchantRefId;
DROP PROCEDURE IF EXISTS solranex_TerminalInsert;
DROP PROCEDURE IF EXISTS solranex_TerminalUpdate;
DELIMITER $$
-- The highest terminal id ever given (deleted terminals included), 0 when there is none.
CREATE PROCEDURE solranex_GetMaxTerminalId()
BEGIN
    SELECT IFNULL(MAX(t.TerminalId), 0) FROM Terminals t;
END$$

-- The web terminal made for a digital QR terminal.
CREATE PROCEDURE solranex_GetTerminalByQRNodeId(IN QRNodeId INT)
BEGIN
    SELECT t.* FROM Terminals t
    WHERE t.DigQRNodeId = QRNodeId AND t.IsDeleted = 0 AND t.TerminalTypeId = 103
    ORDER BY t.NodeId
    LIMIT 1;
END$$

-- One terminal by NodeId, or all terminals that are not deleted when NodeId is null.
CREATE PROCEDURE solranex_TerminalSelect(IN NodeId INT)
BEGIN
    SELECT t.* FROM Terminals t
    WHERE (NodeId IS NULL AND t.IsDeleted = 0) OR t.NodeId = NodeId
    ORDER BY t.NodeId;
END$$

CREATE PROCEDURE solranex_TerminalSelectByTerminalId(IN TerminalId DECIMAL(20,0))
BEGIN
    SELECT t.* FROM Terminals t
    WHERE t.TerminalId = TerminalId AND t.IsDeleted = 0
    ORDER BY t.NodeId;
END$$

-- Type and status of a terminal and whether it is linked to its primary merchant.
CREATE PROCEDURE solranex_TerminalR2PSelectByTerminalId(IN TerminalId DECIMAL(20,0))
BEGIN
    SELECT t.TerminalTypeId, t.Status, CAST(t.TerminalId AS DECIMAL(20,0)) AS TerminalID,
           IFNULL((SELECT MAX(tm.IsPrimary) FROM TerminalMerchants tm WHERE tm.NodeId = t.NodeId), 0) AS IsPrimary
    FROM Terminals t
    WHERE t.TerminalId = TerminalId AND t.IsDeleted = 0
    ORDER BY t.NodeId
    LIMIT 1;
END$$

CREATE PROCEDURE solranex_TerminalSelectByMerchantRefId(IN MerchantRefId INT)
BEGIN
    SELECT t.* FROM Terminals t
    WHERE t.IsDeleted = 0
      AND EXISTS (SELECT 1 FROM TerminalMerchants tm WHERE tm.NodeId = t.NodeId AND tm.MerchantRefId = MerchantRefId)
    ORDER BY t.NodeId;
END$$

-- Existence checks: a row when the terminal exists, none otherwise.
CREATE PROCEDURE solranex_TerminalIsExistByTerminalId(IN TerminalId DECIMAL(20,0))
BEGIN
    SELECT t.NodeId FROM Terminals t
    WHERE t.TerminalId = TerminalId AND t.IsDeleted = 0
    LIMIT 1;
END$$

CREATE PROCEDURE solranex_TerminalIsExistByTerminalName(IN TerminalName VARCHAR(255), IN BankId BIGINT)
BEGIN
    SELECT t.NodeId FROM Terminals t
    WHERE t.Name = TerminalName AND t.IsDeleted = 0 AND (IFNULL(BankId, 0) = 0 OR t.BankId = BankId)
    LIMIT 1;
END$$

-- The merchant's digital QR terminal that serves a channel (Tahweel or mVisa).
CREATE PROCEDURE solranex_GetMerchantDigitalQRTerminal(IN MerchantRefID INT)
BEGIN
    SELECT t.* FROM Terminals t
    WHERE t.TerminalTypeId = 104 AND t.IsDeleted = 0 AND (IFNULL(t.IsTahweel, 0) = 1 OR IFNULL(t.IsMVisa, 0) = 1)
      AND EXISTS (SELECT 1 FROM TerminalMerchants tm WHERE tm.NodeId = t.NodeId AND tm.MerchantRefId = MerchantRefID)
    ORDER BY IFNULL(t.IsDefaultTerminal, 0) DESC, t.NodeId
    LIMIT 1;
END$$

CREATE PROCEDURE solranex_GetMerchantDigitalQRTerminalByTerminalID(IN MerchantRefID INT, IN TerminalId DECIMAL(20,0))
BEGIN
    SELECT t.* FROM Terminals t
    WHERE t.TerminalTypeId = 104 AND t.IsDeleted = 0 AND t.TerminalId = TerminalId
      AND EXISTS (SELECT 1 FROM TerminalMerchants tm WHERE tm.NodeId = t.NodeId AND tm.MerchantRefId = MerchantRefID)
    ORDER BY t.NodeId
    LIMIT 1;
END$$

-- The merchant's digital QR terminal that serves no channel (neither Tahweel nor mVisa).
CREATE PROCEDURE solranex_GetMerchantDigitalQRTerminalWithNoChannel(IN MerchantRefID INT)
BEGIN
    SELECT t.* FROM Terminals t
    WHERE t.TerminalTypeId = 104 AND t.IsDeleted = 0 AND IFNULL(t.IsTahweel, 0) = 0 AND IFNULL(t.IsMVisa, 0) = 0
      AND EXISTS (SELECT 1 FROM TerminalMerchants tm WHERE tm.NodeId = t.NodeId AND tm.MerchantRefId = MerchantRefID)
    ORDER BY IFNULL(t.IsDefaultTerminal, 0) DESC, t.NodeId
    LIMIT 1;
END$$

CREATE PROCEDURE solranex_GetTerminalBymVisaAccountId(IN AccountId VARCHAR(255))
BEGIN
    SELECT t.* FROM Terminals t
    JOIN mVisaAccounts mv ON mv.Id = t.mVisaAccountId
    WHERE mv.AccountId = AccountId AND t.IsDeleted = 0
    ORDER BY t.NodeId
    LIMIT 1;
END$$

CREATE PROCEDURE solranex_TerminalSelectIds()
BEGIN
    SELECT t.TerminalId FROM Terminals t WHERE t.IsDeleted = 0 ORDER BY t.TerminalId;
END$$

CREATE PROCEDURE solranex_GetAllTerminalByMerchantAndTerminalTypeName(IN MerchantRefID INT, IN terminalTypeId INT)
BEGIN
    SELECT t.* FROM Terminals t
    WHERE t.IsDeleted = 0 AND t.TerminalTypeId = terminalTypeId
      AND EXISTS (SELECT 1 FROM TerminalMerchants tm WHERE tm.NodeId = t.NodeId AND tm.MerchantRefId = MerchantRefID)
    ORDER BY t.NodeId;
END$$

-- The bank's terminals with the count and sum of their transactions between startDate and endDate (either may be
-- null; an endDate without a time of day takes in that whole day).
CREATE PROCEDURE solranex_TerminalActivitySelect(IN BankId BIGINT, IN startDate DATETIME(3), IN endDate DATETIME(3))
BEGIN
    SELECT t.*, COUNT(tx.ID) AS TransactionsCount, IFNULL(SUM(tx.Amount), 0) AS TransactionsAmount
    FROM Terminals t
    LEFT JOIN Transactions tx ON tx.TerminalNodeId = t.NodeId
        AND (startDate IS NULL OR tx.Date >= startDate)
        AND (endDate IS NULL OR tx.Date < IF(TIME(endDate) = '00:00:00', endDate + INTERVAL 1 DAY, endDate + INTERVAL 1 MICROSECOND))
    WHERE t.IsDeleted = 0 AND (IFNULL(BankId, 0) = 0 OR t.BankId = BankId)
    GROUP BY t.NodeId
    ORDER BY t.NodeId;
END$$

CREATE PROCEDURE solranex_TerminalSelectByAppVersion(IN AppVersionId BIGINT)
BEGIN
    SELECT t.* FROM Terminals t
    WHERE t.ApplicationVersionId = AppVersionId AND t.IsDeleted = 0
    ORDER BY t.NodeId;
END$$

CREATE PROCEDURE SOLRANEX_TerminalSelectByBank(IN bankId BIGINT)
BEGIN
    SELECT t.* FROM Terminals t
    WHERE t.BankId = bankId AND t.IsDeleted = 0
    ORDER BY t.NodeId;
END$$

-- The bank's terminals whose type is (or is not) kept in the inventory.
CREATE PROCEDURE SOLRANEX_TerminalSelectByBankAndInvetoryAllowed(IN bankId BIGINT, IN invetoryAllowed TINYINT(1))
BEGIN
    SELECT t.* FROM Terminals t
    JOIN TerminalTypes tt ON tt.Id = t.TerminalTypeId
    WHERE t.BankId = bankId AND t.IsDeleted = 0 AND IFNULL(tt.InvetoryAllowed, 0) = invetoryAllowed
    ORDER BY t.NodeId;
END$$

-- Suspends (or resumes) the mVisa and Tahweel services of the merchant's digital QR terminals.
CREATE PROCEDURE solranex_SuspendServiceDigitalQRTerminalByMerchantRefId(IN MerchantRefID INT, IN SuspendmVisa TINYINT(1),
                                                                          IN SuspendTahweel TINYINT(1))
BEGIN
    UPDATE Terminals t
    SET t.SuspendmVisa = SuspendmVisa, t.SuspendTahweel = SuspendTahweel
    WHERE t.TerminalTypeId = 104 AND t.IsDeleted = 0
      AND EXISTS (SELECT 1 FROM TerminalMerchants tm WHERE tm.NodeId = t.NodeId AND tm.MerchantRefId = MerchantRefID);
END$$

-- Fills SearchResult with the terminals that match a search; a filter that is null (or 0, or empty) is left out.
-- The merchant shown is the terminal's primary merchant; the merchant filters match any merchant of the terminal.
CREATE PROCEDURE solranex_TerminalSearchFill(IN IncludeDeleted TINYINT(1), IN BankId BIGINT, IN IsUpdated TINYINT(1),
    IN MerchantRefID INT, IN AppVersionId INT, IN TerminalSerial VARCHAR(255), IN NodeId INT, IN TerminalID DECIMAL(20,0),
    IN LastUpdate DATETIME(3), IN AcquirerId VARCHAR(255), IN MerchantBranchId BIGINT, IN TerminalTypeId INT,
    IN AggregatorId INT, IN TerminalName VARCHAR(255), IN BulkTerminalMasterId BIGINT, IN CreationDateFrom DATETIME(3),
    IN CreationDateTo DATETIME(3))
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT t.*,
               (SELECT it.SerialNumber FROM InventoryItems_InventoryTerminal it
                WHERE it.TerminalNodeId = t.NodeId AND it.IsDeleted = 0 ORDER BY it.Id DESC LIMIT 1) AS SerialNumber,
               av.VersionNo,
               tt.TypeName AS TerminalType,
               m.MerchantName,
               CAST(CAST(m.MerchantId AS DECIMAL(20,0)) AS CHAR) AS MerchantId,
               CAST(m.MerchantRefId AS CHAR) AS MerchantRefID,
               IFNULL(m.IsPayLink, 0) AS MerchantIsPayLink,
               NOT EXISTS (SELECT 1 FROM Transactions tx WHERE tx.TerminalNodeId = t.NodeId) AS CanBeDeleted,
               mb.Code AS BranchCode,
               wa.MerchantIdTahweel AS MeezaDigitalID,
               mv.AccountId AS mVisaID
        FROM Terminals t
        LEFT JOIN TerminalMerchants ptm ON ptm.Id = (SELECT tm.Id FROM TerminalMerchants tm WHERE tm.NodeId = t.NodeId
                                                    ORDER BY tm.IsPrimary DESC, tm.Id LIMIT 1)
        LEFT JOIN Merchants m ON m.MerchantRefId = ptm.MerchantRefId
        LEFT JOIN MerchantBranches mb ON mb.Id = ptm.MerchantBranchId
        LEFT JOIN ApplicationVersions av ON av.Id = t.ApplicationVersionId
        LEFT JOIN TerminalTypes tt ON tt.Id = t.TerminalTypeId
        LEFT JOIN WalletAccounts wa ON wa.Id = t.WalletAccountId
        LEFT JOIN mVisaAccounts mv ON mv.Id = t.mVisaAccountId
        WHERE (IncludeDeleted = 1 OR t.IsDeleted = 0)
          AND (IFNULL(BankId, 0) = 0 OR t.BankId = BankId)
          AND (IsUpdated IS NULL OR t.IsUpdated = IsUpdated)
          AND (IFNULL(MerchantRefID, 0) = 0 OR EXISTS (SELECT 1 FROM TerminalMerchants tm
                WHERE tm.NodeId = t.NodeId AND tm.MerchantRefId = MerchantRefID))
          AND (IFNULL(AppVersionId, 0) = 0 OR t.ApplicationVersionId = AppVersionId)
          AND (IFNULL(TerminalSerial, '') = '' OR EXISTS (SELECT 1 FROM InventoryItems_InventoryTerminal it
                WHERE it.TerminalNodeId = t.NodeId AND it.SerialNumber LIKE CONCAT('%', TerminalSerial, '%')))
          AND (IFNULL(NodeId, 0) = 0 OR t.NodeId = NodeId)
          AND (IFNULL(TerminalID, 0) = 0 OR t.TerminalId = TerminalID)
          AND (LastUpdate IS NULL OR DATE(t.LastUpdate) = DATE(LastUpdate))
          AND (IFNULL(AcquirerId, '') = '' OR EXISTS (SELECT 1 FROM TerminalMerchants tm
                JOIN Merchants am ON am.MerchantRefId = tm.MerchantRefId
                WHERE tm.NodeId = t.NodeId AND am.AcquirerId = AcquirerId))
          AND (IFNULL(MerchantBranchId, 0) = 0 OR EXISTS (SELECT 1 FROM TerminalMerchants tm
                WHERE tm.NodeId = t.NodeId AND tm.MerchantBranchId = MerchantBranchId))
          AND (IFNULL(TerminalTypeId, 0) = 0 OR t.TerminalTypeId = TerminalTypeId)
          AND (IFNULL(AggregatorId, 0) = 0 OR EXISTS (SELECT 1 FROM TerminalMerchants tm
                JOIN Merchants gm ON gm.MerchantRefId = tm.MerchantRefId
                WHERE tm.NodeId = t.NodeId AND (gm.AggregatorId = AggregatorId OR gm.MerchantRefId = AggregatorId)))
          AND (IFNULL(TerminalName, '') = '' OR t.Name LIKE CONCAT('%', TerminalName, '%'))
          AND (IFNULL(BulkTerminalMasterId, 0) = 0 OR t.BulkTerminalMasterId = BulkTerminalMasterId)
          AND (CreationDateFrom IS NULL OR t.DeployDate >= CreationDateFrom)
          AND (CreationDateTo IS NULL OR t.DeployDate < IF(TIME(CreationDateTo) = '00:00:00',
                CreationDateTo + INTERVAL 1 DAY, CreationDateTo + INTERVAL 1 MICROSECOND));
END$$

-- Terminals that are not deleted, one page of them.
CREATE PROCEDURE solranex_TerminalSearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
    IN SortDir VARCHAR(8), IN BankId BIGINT, IN IsUpdated TINYINT(1), IN MerchantRefID INT, IN AppVersionId INT,
    IN TerminalSerial VARCHAR(255), IN NodeId INT, IN TerminalID DECIMAL(20,0), IN LastUpdate DATETIME(3),
    IN AcquirerId VARCHAR(255), IN MerchantBranchId BIGINT, IN TerminalTypeId INT, IN AggregatorId INT,
    IN TerminalName VARCHAR(255), IN BulkTerminalMasterId BIGINT, IN CreationDateFrom DATETIME(3),
    IN CreationDateTo DATETIME(3))
BEGIN
    CALL solranex_TerminalSearchFill(0, BankId, IsUpdated, MerchantRefID, AppVersionId, TerminalSerial, NodeId, TerminalID,
        LastUpdate, AcquirerId, MerchantBranchId, TerminalTypeId, AggregatorId, TerminalName, BulkTerminalMasterId,
        CreationDateFrom, CreationDateTo);
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'NodeId');
END$$

-- The grid shows deleted terminals too (its rows carry IsDeleted).
CREATE PROCEDURE solranex_TerminalSearch_Grid(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
    IN SortDir VARCHAR(8), IN BankId BIGINT, IN IsUpdated TINYINT(1), IN MerchantRefID INT, IN AppVersionId INT,
    IN TerminalSerial VARCHAR(255), IN NodeId INT, IN TerminalID DECIMAL(20,0), IN LastUpdate DATETIME(3),
    IN AcquirerId VARCHAR(255), IN MerchantBranchId BIGINT, IN TerminalTypeId INT, IN AggregatorId INT,
    IN TerminalName VARCHAR(255), IN BulkTerminalMasterId BIGINT, IN CreationDateFrom DATETIME(3),
    IN CreationDateTo DATETIME(3))
BEGIN
    CALL solranex_TerminalSearchFill(1, BankId, IsUpdated, MerchantRefID, AppVersionId, TerminalSerial, NodeId, TerminalID,
        LastUpdate, AcquirerId, MerchantBranchId, TerminalTypeId, AggregatorId, TerminalName, BulkTerminalMasterId,
        CreationDateFrom, CreationDateTo);
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'NodeId');
END$$

-- Deletes flag the terminal deleted.
CREATE PROCEDURE solranex_TerminalDelete(IN NodeId INT)
BEGIN
    UPDATE Terminals t SET t.IsDeleted = 1 WHERE t.NodeId = NodeId;
END$$

CREATE PROCEDURE solranex_TerminalDigitalQRDeleteRelativeTerminals(IN digQRNodeId INT)
BEGIN
    UPDATE Terminals t SET t.IsDeleted = 1 WHERE t.DigQRNodeId = digQRNodeId AND t.IsDeleted = 0;
END$$

-- Only the mVisa terminals of the digital QR terminal.
CREATE PROCEDURE solranex_TerminalDigitalQRDeleteRelativeTerminalsFormVisa(IN digQRNodeId INT)
BEGIN
    UPDATE Terminals t SET t.IsDeleted = 1
    WHERE t.DigQRNodeId = digQRNodeId AND t.IsDeleted = 0 AND IFNULL(t.IsMVisa, 0) = 1;
END$$

-- The merchant's digital QR terminal and its relative terminals.
CREATE PROCEDURE solranex_TerminalDigitalQRDelete(IN merchantRefId INT, IN nodeId INT)
BEGIN
    UPDATE Terminals t SET t.IsDeleted = 1
    WHERE (t.NodeId = nodeId OR t.DigQRNodeId = nodeId)
      AND EXISTS (SELECT 1 FROM TerminalMerchants tm WHERE tm.NodeId = nodeId AND tm.MerchantRefId = merchantRefId);
END$$

CREATE PROCEDURE solranex_GetTerminalByAcquirerTerminalId(IN AcquirerTerminalId VARCHAR(255), IN BankId BIGINT)
BEGIN
    SELECT t.* FROM Terminals t
    WHERE t.AcquirerTerminalId = AcquirerTerminalId AND t.IsDeleted = 0 AND (IFNULL(BankId, 0) = 0 OR t.BankId = BankId)
    ORDER BY t.NodeId
    LIMIT 1;
END$$

CREATE PROCEDURE solranex_SelectOneDefaultTerminalByMerchantRefId(IN MerchantRefId INT)
BEGIN
    SELECT t.* FROM Terminals t
    WHERE t.IsDeleted = 0 AND IFNULL(t.IsDefaultTerminal, 0) = 1
      AND EXISTS (SELECT 1 FROM TerminalMerchants tm WHERE tm.NodeId = t.NodeId AND tm.MerchantRefId = MerchantRefId)
    ORDER BY t.NodeId
    LIMIT 1;
END$$

CREATE PROCEDURE solranex_TerminalInsert(IN TerminalID DECIMAL(20,0), IN ApplicationVersionId INT,
    IN ConfigurationProfile_Id INT, IN TerminalTemplateId INT, IN IsUpdated TINYINT(1), IN LastUpdate DATETIME(3),
    IN IsUpdateNow TINYINT(1), IN UpdateStartDate DATETIME(3), IN UpdateTimeFrom TIME, IN UpdateTimeTo TIME, IN Status INT,
    IN TerminalEmail TEXT, IN WalletAccountId BIGINT, IN DeployDate DATETIME(3), IN BankId BIGINT, IN TerminalTypeId INT,
    IN WT_Domain TEXT, IN WT_PublicKey TEXT, IN Name TEXT, IN IsDeleted TINYINT(1), IN WT_HostRefId INT, IN DigQRNodeId INT,
    IN IsCard TINYINT(1), IN IsTahweel TINYINT(1), IN IsPayOnDelivery TINYINT(1), IN IsMVisa TINYINT(1),
    IN mVisaAccountId BIGINT, IN SuspendmVisa TINYINT(1), IN SuspendTahweel TINYINT(1), IN AcquirerTerminalId TEXT,
    IN Token TEXT, IN SID INT, IN AllowRefund TINYINT(1), IN Lang TEXT, IN Lat TEXT, IN IsDefaultTerminal TINYINT(1),
    IN BulkTerminalMasterId BIGINT, IN PrivoraPay TINYINT(1), IN TerminalGroup TEXT, IN EnableMoto TINYINT(1))
BEGIN
    INSERT INTO Terminals (TerminalId, ApplicationVersionId, ConfigurationProfile_Id, TerminalTemplateId, IsUpdated, LastUpdate,
        IsUpdateNow, UpdateStartDate, UpdateTimeFrom, UpdateTimeTo, Status, TerminalEmail, WalletAccountId, DeployDate, BankId,
        TerminalTypeId, WT_Domain, WT_PublicKey, Name, IsDeleted, WT_HostRefId, DigQRNodeId, IsCard, IsTahweel,
        IsPayOnDelivery, IsMVisa, mVisaAccountId, SuspendmVisa, SuspendTahweel, AcquirerTerminalId, Token, SID, AllowRefund,
        Lang, Lat, IsDefaultTerminal, BulkTerminalMasterId, PrivoraPay, TerminalGroup, EnableMoto)
    VALUES (TerminalID, ApplicationVersionId, ConfigurationProfile_Id, TerminalTemplateId, IFNULL(IsUpdated, 0), LastUpdate,
        IsUpdateNow, UpdateStartDate, UpdateTimeFrom, UpdateTimeTo, IFNULL(Status, 0), TerminalEmail, WalletAccountId,
        DeployDate, BankId, TerminalTypeId, WT_Domain, WT_PublicKey, Name, IFNULL(IsDeleted, 0), WT_HostRefId, DigQRNodeId,
        IsCard, IsTahweel, IsPayOnDelivery, IsMVisa, mVisaAccountId, SuspendmVisa, SuspendTahweel, AcquirerTerminalId, Token,
        SID, AllowRefund, Lang, Lat, IsDefaultTerminal, BulkTerminalMasterId, PrivoraPay, TerminalGroup, EnableMoto);
    SELECT LAST_INSERT_ID();
END$$

-- Saves every column but IsDefaultTerminal, which the caller does not pass.
CREATE PROCEDURE solranex_TerminalUpdate(IN NodeId INT, IN TerminalID DECIMAL(20,0), IN ApplicationVersionId INT,
    IN ConfigurationProfile_Id INT, IN TerminalTemplateId INT, IN IsUpdated TINYINT(1), IN LastUpdate DATETIME(3),
    IN IsUpdateNow TINYINT(1), IN UpdateStartDate DATETIME(3), IN UpdateTimeFrom TIME, IN UpdateTimeTo TIME, IN Status INT,
    IN TerminalEmail TEXT, IN WalletAccountId BIGINT, IN DeployDate DATETIME(3), IN BankId BIGINT, IN TerminalTypeId INT,
    IN WT_Domain TEXT, IN WT_PublicKey TEXT, IN Name TEXT, IN IsDeleted TINYINT(1), IN WT_HostRefId INT, IN DigQRNodeId INT,
    IN IsCard TINYINT(1), IN IsTahweel TINYINT(1), IN IsMVisa TINYINT(1), IN IsPayOnDelivery TINYINT(1),
    IN mVisaAccountId BIGINT, IN SuspendmVisa TINYINT(1), IN SuspendTahweel TINYINT(1), IN AcquirerTerminalId TEXT,
    IN Token TEXT, IN SID INT, IN AllowRefund TINYINT(1), IN Lang TEXT, IN Lat TEXT, IN BulkTerminalMasterId BIGINT,
    IN PrivoraPay TINYINT(1), IN TerminalGroup TEXT, IN EnableMoto TINYINT(1))
BEGIN
    UPDATE Terminals t
    SET t.TerminalId = TerminalID, t.ApplicationVersionId = ApplicationVersionId,
        t.ConfigurationProfile_Id = ConfigurationProfile_Id, t.TerminalTemplateId = TerminalTemplateId,
        t.IsUpdated = IFNULL(IsUpdated, 0), t.LastUpdate = LastUpdate, t.IsUpdateNow = IsUpdateNow,
        t.UpdateStartDate = UpdateStartDate, t.UpdateTimeFrom = UpdateTimeFrom, t.UpdateTimeTo = UpdateTimeTo,
        t.Status = IFNULL(Status, 0), t.TerminalEmail = TerminalEmail, t.WalletAccountId = WalletAccountId,
        t.DeployDate = DeployDate, t.BankId = BankId, t.TerminalTypeId = TerminalTypeId, t.WT_Domain = WT_Domain,
        t.WT_PublicKey = WT_PublicKey, t.Name = Name, t.IsDeleted = IFNULL(IsDeleted, 0), t.WT_HostRefId = WT_HostRefId,
        t.DigQRNodeId = DigQRNodeId, t.IsCard = IsCard, t.IsTahweel = IsTahweel, t.IsMVisa = IsMVisa,
        t.IsPayOnDelivery = IsPayOnDelivery, t.mVisaAccountId = mVisaAccountId, t.SuspendmVisa = SuspendmVisa,
        t.SuspendTahweel = SuspendTahweel, t.AcquirerTerminalId = AcquirerTerminalId, t.Token = Token, t.SID = SID,
        t.AllowRefund = AllowRefund, t.Lang = Lang, t.Lat = Lat, t.BulkTerminalMasterId = BulkTerminalMasterId,
        t.PrivoraPay = PrivoraPay, t.TerminalGroup = TerminalGroup, t.EnableMoto = EnableMoto
    WHERE t.NodeId = NodeId;
    SELECT NodeId;
END$$
DELIMITER ;
