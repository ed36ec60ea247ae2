-- LookupDBHelper: id/name pairs (Value, DisplayName) for the portal's lists, one list per LookupEntities
-- (solranex_GetLookUp) or LookupEntitiesWithSearch (solranex_GetLookUpWithSearch) member; QueryIdentifier is the
-- member's number. solranex_LookupFill holds every list, by name. Filters that are 0, null or empty are left out,
-- except where a list is named after its filter (a merchant's, a branch's, a country's ... list).
-- Users are UserProfiles rows; a user of a merchant has MerchantRefId, of a branch MerchantBranchId, of a terminal
-- TerminalNodeId. A sub-merchant of an aggregator has AggregatorId (the aggregator's MerchantRefId); a child merchant
-- has MerchantParentId. Web terminals have TerminalTypeId 103, digital QR terminals 104.
DROP PROCEDURE IF EXISTS solranex_LookupFill;
DROP PROCEDURE IF EXISTS solranex_GetLookUp;
DROP PROCEDURE IF EXISTS solranex_GetLookUpWithSearch;
DELIMITER $$
-- Fills the temporary table LookupResult with the list QueryName, in display order.
CREATE PROCEDURE solranex_LookupFill(IN QueryName VARCHAR(100), IN bankId BIGINT, IN MerchantRefId INT,
    IN MerchantBranchId BIGINT, IN CountryId BIGINT, IN StateId BIGINT, IN TerminalTypeId INT, IN InvetoryAllowed TINYINT(1),
    IN supportChannel INT, IN language VARCHAR(16), IN IsSuspend TINYINT(1), IN MvisaBin VARCHAR(32), IN IsAggregator TINYINT(1),
    IN IsPrivoraPay TINYINT(1), IN GovernorateId INT)
BEGIN
    DECLARE isAr TINYINT(1) DEFAULT LOWER(IFNULL(language, '')) IN ('ar', 'arabic');
    DROP TEMPORARY TABLE IF EXISTS LookupResult;
    CREATE TEMPORARY TABLE LookupResult (Seq INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Value TEXT NULL, DisplayName TEXT NULL);
    CASE QueryName
    WHEN 'Banks' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(b.Id AS CHAR), b.Name FROM Banks b WHERE IFNULL(b.IsActive, 0) = 1
            AND (IFNULL(bankId, 0) = 0 OR b.Id = bankId) ORDER BY 2;
    WHEN 'Merchants' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(m.MerchantRefId AS CHAR), IF(isAr
            AND IFNULL(m.MerchantNameAr, '') <> '', m.MerchantNameAr, m.MerchantName)
            FROM Merchants m WHERE m.IsDeleted = 0 AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay) ORDER BY 2;
    WHEN 'InventoryItemStatus' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(s.Id AS CHAR), s.Name FROM InventoryItemStatus s ORDER BY s.Id;
    WHEN 'TerminalType' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(tt.Id AS CHAR), tt.TypeName FROM TerminalTypes tt WHERE InvetoryAllowed IS NULL
            OR IFNULL(tt.InvetoryAllowed, 0) = InvetoryAllowed ORDER BY tt.Id;
    WHEN 'TerminalModel' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(tmo.Id AS CHAR), tmo.ModelName FROM TerminalModels tmo WHERE IFNULL(TerminalTypeId, 0) = 0
            OR tmo.TerminalTypeId = TerminalTypeId ORDER BY 2;
    WHEN 'MerchantCategoryCode' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(mcc.Id AS CHAR), mcc.CatName FROM MerchantCategoryCodes mcc ORDER BY 2;
    WHEN 'UserRoles' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(r.RoleId AS CHAR), r.RoleName FROM webpages_Roles r ORDER BY 2;
    WHEN 'Terminal' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(t.NodeId AS CHAR), CONCAT(CAST(t.TerminalId AS CHAR), IF(IFNULL(t.Name, '') = '', '', CONCAT(' - ', t.Name)))
            FROM Terminals t WHERE t.IsDeleted = 0 AND (IsPrivoraPay IS NULL OR IFNULL(t.PrivoraPay, 0) = IsPrivoraPay)
            AND (IFNULL(TerminalTypeId, 0) = 0 OR t.TerminalTypeId = TerminalTypeId)
            AND (IFNULL(bankId, 0) = 0 OR t.BankId = bankId) ORDER BY t.TerminalId;
    WHEN 'TerminalsWithBank' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(t.NodeId AS CHAR), CONCAT(CONCAT(CAST(t.TerminalId AS CHAR), IF(IFNULL(t.Name, '') = '', '', CONCAT(' - ', t.Name))), ' (', IFNULL(b.Name, ''), ')')
            FROM Terminals t LEFT JOIN Banks b ON b.Id = t.BankId WHERE t.IsDeleted = 0
            AND (IsPrivoraPay IS NULL OR IFNULL(t.PrivoraPay, 0) = IsPrivoraPay)
            AND (IFNULL(TerminalTypeId, 0) = 0 OR t.TerminalTypeId = TerminalTypeId)
            AND (IFNULL(bankId, 0) = 0 OR t.BankId = bankId) ORDER BY t.TerminalId;
    WHEN 'ApplicationVersion' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(av.Id AS CHAR), av.VersionNo FROM ApplicationVersions av WHERE av.IsDeleted = 0
            AND (IFNULL(bankId, 0) = 0 OR av.BankId = bankId)
            AND (IFNULL(TerminalTypeId, 0) = 0 OR av.TerminalType_Id = TerminalTypeId) ORDER BY av.Id DESC;
    WHEN 'MerchantWithMerchantId' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(CAST(m.MerchantId AS DECIMAL(20,0)) AS CHAR), IF(isAr
            AND IFNULL(m.MerchantNameAr, '') <> '', m.MerchantNameAr, m.MerchantName)
            FROM Merchants m WHERE m.IsDeleted = 0 AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay) ORDER BY 2;
    WHEN 'NotRegisteredMerchants' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(m.MerchantRefId AS CHAR), IF(isAr
            AND IFNULL(m.MerchantNameAr, '') <> '', m.MerchantNameAr, m.MerchantName)
            FROM Merchants m WHERE m.IsDeleted = 0 AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay)
            AND NOT EXISTS (SELECT 1 FROM UserProfiles u WHERE u.MerchantRefId = m.MerchantRefId AND u.IsDeleted = 0)
            ORDER BY 2;
    WHEN 'TerminalTemplate' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(tpl.Id AS CHAR), tpl.TemplateName FROM TerminalTemplates tpl WHERE tpl.IsDeleted = 0
            AND (IFNULL(bankId, 0) = 0 OR tpl.BankId IS NULL OR tpl.BankId = bankId)
            AND (IFNULL(TerminalTypeId, 0) = 0 OR tpl.TerminalType_Id = TerminalTypeId) ORDER BY 2;
    WHEN 'MessageType' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(mt.Id AS CHAR), IFNULL(NULLIF(mt.Label, ''), mt.Name) FROM CommuncationMessageTypes mt
            ORDER BY mt.Id;
    WHEN 'MessageFormat' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(mf.Id AS CHAR), IFNULL(NULLIF(mf.Label, ''), mf.Name) FROM CommunicationMessageFormats mf
            ORDER BY mf.Id;
    WHEN 'TerminalFileCategories' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(fc.Id AS CHAR), fc.Name FROM FileCategories fc ORDER BY 2;
    WHEN 'MerchantRequestTypes' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(mrt.Id AS CHAR), mrt.RequestName FROM MerchantRequestTypes mrt ORDER BY mrt.Id;
    WHEN 'SupportTiecktSeverityTypes' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(sst.Id AS CHAR), sst.Name FROM SupportTiecktSeverityTypes sst ORDER BY sst.Id;
    WHEN 'AllowedHostsPerBank' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(h.HostRefId AS CHAR), h.HostName FROM Hosts h
            WHERE EXISTS (SELECT 1 FROM BankHosts bh WHERE bh.HostRefId = h.HostRefId AND bh.BankId = bankId) ORDER BY 2;
    WHEN 'TerminalsWithMerchant' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(t.NodeId AS CHAR), CONCAT(CAST(t.TerminalId AS CHAR), IF(IFNULL(t.Name, '') = '', '', CONCAT(' - ', t.Name)))
            FROM Terminals t WHERE t.IsDeleted = 0 AND (IsPrivoraPay IS NULL OR IFNULL(t.PrivoraPay, 0) = IsPrivoraPay)
            AND (IFNULL(TerminalTypeId, 0) = 0 OR t.TerminalTypeId = TerminalTypeId)
            AND EXISTS (SELECT 1 FROM TerminalMerchants tm WHERE tm.NodeId = t.NodeId
            AND tm.MerchantRefId = MerchantRefId
            AND (IFNULL(MerchantBranchId, 0) = 0 OR tm.MerchantBranchId = MerchantBranchId))
            ORDER BY t.TerminalId;
    WHEN 'TransactionResponseCode' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(rc.Code AS CHAR), rc.Description FROM TransactionResponseCodes rc ORDER BY rc.Code;
    WHEN 'UnRegisteredMerchantUser' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(m.MerchantRefId AS CHAR), IF(isAr
            AND IFNULL(m.MerchantNameAr, '') <> '', m.MerchantNameAr, m.MerchantName)
            FROM Merchants m WHERE m.IsDeleted = 0 AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay)
            AND NOT EXISTS (SELECT 1 FROM UserProfiles u WHERE u.MerchantRefId = m.MerchantRefId
            AND u.MerchantBranchId IS NULL AND u.TerminalNodeId IS NULL AND u.IsDeleted = 0)
            ORDER BY 2;
    WHEN 'Hosts' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(h.HostRefId AS CHAR), h.HostName FROM Hosts h WHERE IFNULL(bankId, 0) = 0 OR h.BankId = bankId
            ORDER BY 2;
    WHEN 'WebTerminal' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(t.NodeId AS CHAR), IFNULL(NULLIF(t.Name, ''), t.WT_Domain) FROM Terminals t WHERE t.IsDeleted = 0
            AND (IsPrivoraPay IS NULL OR IFNULL(t.PrivoraPay, 0) = IsPrivoraPay) AND t.TerminalTypeId = 103
            AND (IFNULL(bankId, 0) = 0 OR t.BankId = bankId)
            AND (IFNULL(MerchantRefId, 0) = 0
            OR EXISTS (SELECT 1 FROM TerminalMerchants tm WHERE tm.NodeId = t.NodeId
            AND tm.MerchantRefId = MerchantRefId))
            ORDER BY 2;
    WHEN 'TerminalsWithBranch' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(t.NodeId AS CHAR), CONCAT(CAST(t.TerminalId AS CHAR), IF(IFNULL(t.Name, '') = '', '', CONCAT(' - ', t.Name)))
            FROM Terminals t WHERE t.IsDeleted = 0 AND (IsPrivoraPay IS NULL OR IFNULL(t.PrivoraPay, 0) = IsPrivoraPay)
            AND (IFNULL(TerminalTypeId, 0) = 0 OR t.TerminalTypeId = TerminalTypeId)
            AND EXISTS (SELECT 1 FROM TerminalMerchants tm WHERE tm.NodeId = t.NodeId
            AND tm.MerchantBranchId = MerchantBranchId)
            ORDER BY t.TerminalId;
    WHEN 'Currency' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(c.Id AS CHAR), IF(isAr AND IFNULL(c.DescriptionAr, '') <> '', c.DescriptionAr, c.Describtion)
            FROM Currencies c ORDER BY c.Id;
    WHEN 'TahweelSchemes' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(ts.Id AS CHAR), ts.TahweelSchemeName FROM TahweelSchemes ts WHERE IFNULL(bankId, 0) = 0
            OR ts.CubeBankId = bankId ORDER BY 2;
    WHEN 'Countries' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(co.Id AS CHAR), co.Name FROM Countries co ORDER BY 2;
    WHEN 'StatesForCountry' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(cs.Id AS CHAR), cs.Name FROM CountryStates cs WHERE cs.CountryId = CountryId ORDER BY 2;
    WHEN 'CitiesForState' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(sc.Id AS CHAR), sc.Name FROM StateCities sc WHERE sc.StateId = StateId ORDER BY 2;
    WHEN 'AggregatorType' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(agt.Id AS CHAR), agt.Name FROM AggregatorTypes agt ORDER BY 2;
    WHEN 'ChildMerchants' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(m.MerchantRefId AS CHAR), IF(isAr
            AND IFNULL(m.MerchantNameAr, '') <> '', m.MerchantNameAr, m.MerchantName)
            FROM Merchants m WHERE m.IsDeleted = 0 AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay) AND m.MerchantParentId = MerchantRefId
            ORDER BY 2;
    WHEN 'MerchantsAcquirerId' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT DISTINCT m.AcquirerId, m.AcquirerId FROM Merchants m WHERE m.IsDeleted = 0
            AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId) AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay) AND IFNULL(m.AcquirerId, '') <> ''
            ORDER BY 1;
    WHEN 'InventoryTerminalsForDeployment' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(it.Id AS CHAR), it.SerialNumber FROM InventoryItems_InventoryTerminal it WHERE it.IsDeleted = 0
            AND it.TerminalNodeId IS NULL AND (IFNULL(bankId, 0) = 0 OR it.BankId = bankId)
            AND (IFNULL(TerminalTypeId, 0) = 0 OR it.TerminalTypeId = TerminalTypeId) ORDER BY 2;
    WHEN 'DigitalQrTerminals' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(t.NodeId AS CHAR), CONCAT(CAST(t.TerminalId AS CHAR), IF(IFNULL(t.Name, '') = '', '', CONCAT(' - ', t.Name)))
            FROM Terminals t WHERE t.IsDeleted = 0 AND (IsPrivoraPay IS NULL OR IFNULL(t.PrivoraPay, 0) = IsPrivoraPay)
            AND t.TerminalTypeId = 104 AND (IFNULL(bankId, 0) = 0 OR t.BankId = bankId)
            AND (IFNULL(MerchantRefId, 0) = 0
            OR EXISTS (SELECT 1 FROM TerminalMerchants tm WHERE tm.NodeId = t.NodeId
            AND tm.MerchantRefId = MerchantRefId))
            AND (IsSuspend IS NULL OR (IFNULL(t.SuspendmVisa, 0) = 1 OR IFNULL(t.SuspendTahweel, 0) = 1) = IsSuspend)
            ORDER BY t.TerminalId;
    WHEN 'UnRegisteredMerchantBranchtUser' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(mb.Id AS CHAR), mb.Name FROM MerchantBranches mb
            JOIN Merchants m ON m.MerchantRefId = mb.MerchantRefId WHERE mb.IsDeleted = 0
            AND (IFNULL(MerchantRefId, 0) = 0 OR mb.MerchantRefId = MerchantRefId)
            AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND NOT EXISTS (SELECT 1 FROM UserProfiles u WHERE u.MerchantBranchId = mb.Id AND u.IsDeleted = 0) ORDER BY 2;
    WHEN 'UnRegisteredTerminalUser' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(t.NodeId AS CHAR), CONCAT(CAST(t.TerminalId AS CHAR), IF(IFNULL(t.Name, '') = '', '', CONCAT(' - ', t.Name)))
            FROM Terminals t WHERE t.IsDeleted = 0 AND (IsPrivoraPay IS NULL OR IFNULL(t.PrivoraPay, 0) = IsPrivoraPay)
            AND (IFNULL(TerminalTypeId, 0) = 0 OR t.TerminalTypeId = TerminalTypeId)
            AND (IFNULL(bankId, 0) = 0 OR t.BankId = bankId)
            AND (IFNULL(MerchantRefId, 0) = 0
            OR EXISTS (SELECT 1 FROM TerminalMerchants tm WHERE tm.NodeId = t.NodeId
            AND tm.MerchantRefId = MerchantRefId))
            AND (IFNULL(MerchantBranchId, 0) = 0
            OR EXISTS (SELECT 1 FROM TerminalMerchants tm WHERE tm.NodeId = t.NodeId
            AND tm.MerchantBranchId = MerchantBranchId))
            AND NOT EXISTS (SELECT 1 FROM UserProfiles u WHERE u.TerminalNodeId = t.NodeId AND u.IsDeleted = 0)
            ORDER BY t.TerminalId;
    WHEN 'WebDigitalQrTerminals' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(t.NodeId AS CHAR), CONCAT(CAST(t.TerminalId AS CHAR), IF(IFNULL(t.Name, '') = '', '', CONCAT(' - ', t.Name)))
            FROM Terminals t WHERE t.IsDeleted = 0 AND (IsPrivoraPay IS NULL OR IFNULL(t.PrivoraPay, 0) = IsPrivoraPay)
            AND t.TerminalTypeId = 103 AND t.DigQRNodeId IS NOT NULL AND (IFNULL(bankId, 0) = 0 OR t.BankId = bankId)
            AND (IFNULL(MerchantRefId, 0) = 0
            OR EXISTS (SELECT 1 FROM TerminalMerchants tm WHERE tm.NodeId = t.NodeId
            AND tm.MerchantRefId = MerchantRefId))
            ORDER BY t.TerminalId;
    WHEN 'HardwareTerminalsWithBank' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(t.NodeId AS CHAR), CONCAT(CONCAT(CAST(t.TerminalId AS CHAR), IF(IFNULL(t.Name, '') = '', '', CONCAT(' - ', t.Name))), ' (', IFNULL(b.Name, ''), ')')
            FROM Terminals t JOIN TerminalTypes tt ON tt.Id = t.TerminalTypeId LEFT JOIN Banks b ON b.Id = t.BankId
            WHERE t.IsDeleted = 0 AND (IsPrivoraPay IS NULL OR IFNULL(t.PrivoraPay, 0) = IsPrivoraPay)
            AND (IFNULL(TerminalTypeId, 0) = 0 OR t.TerminalTypeId = TerminalTypeId) AND IFNULL(tt.InvetoryAllowed, 0) = 1
            AND (IFNULL(bankId, 0) = 0 OR t.BankId = bankId) ORDER BY t.TerminalId;
    WHEN 'WebTerminalReturnTerminalIdAndNodeId' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(t.NodeId AS CHAR), CAST(t.TerminalId AS CHAR) FROM Terminals t WHERE t.IsDeleted = 0
            AND (IsPrivoraPay IS NULL OR IFNULL(t.PrivoraPay, 0) = IsPrivoraPay) AND t.TerminalTypeId = 103
            AND (IFNULL(bankId, 0) = 0 OR t.BankId = bankId)
            AND (IFNULL(MerchantRefId, 0) = 0
            OR EXISTS (SELECT 1 FROM TerminalMerchants tm WHERE tm.NodeId = t.NodeId
            AND tm.MerchantRefId = MerchantRefId))
            ORDER BY t.TerminalId;
    WHEN 'SMSStatusInSMSLog' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT DISTINCT s.Status, s.Status FROM SMSLogs s WHERE IFNULL(s.Status, '') <> ''
            AND (IFNULL(bankId, 0) = 0 OR s.BankId = bankId) ORDER BY 1;
    WHEN 'BankMDRTemplate' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(bt.Id AS CHAR), bt.TemplateName FROM BankMDRTemplates bt WHERE bt.IsDeleted = 0
            AND (IFNULL(bankId, 0) = 0 OR bt.BankId = bankId)
            AND (IFNULL(TerminalTypeId, 0) = 0 OR bt.TerminalTypeId = TerminalTypeId) ORDER BY 2;
    WHEN 'MerchantSVA' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(m.MerchantRefId AS CHAR), IF(isAr
            AND IFNULL(m.MerchantNameAr, '') <> '', m.MerchantNameAr, m.MerchantName)
            FROM Merchants m WHERE m.IsDeleted = 0 AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay) AND m.IsSVAAccount = 1 ORDER BY 2;
    WHEN 'AllUsersByBank' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(u.UserId AS CHAR), u.UserName FROM UserProfiles u WHERE u.IsDeleted = 0
            AND (IFNULL(bankId, 0) = 0 OR u.BankId = bankId) ORDER BY 2;
    WHEN 'AllApproverUserByBank' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(u.UserId AS CHAR), u.UserName FROM UserProfiles u WHERE u.IsDeleted = 0
            AND (IFNULL(bankId, 0) = 0 OR u.BankId = bankId) AND u.UserType LIKE '%Approver%' ORDER BY 2;
    WHEN 'AllUserMerchantLevelByBank' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(u.UserId AS CHAR), u.UserName FROM UserProfiles u WHERE u.IsDeleted = 0
            AND (IFNULL(bankId, 0) = 0 OR u.BankId = bankId) AND u.MerchantRefId IS NOT NULL ORDER BY 2;
    WHEN 'AllUserBankLevelByBank' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(u.UserId AS CHAR), u.UserName FROM UserProfiles u WHERE u.IsDeleted = 0
            AND (IFNULL(bankId, 0) = 0 OR u.BankId = bankId) AND u.MerchantRefId IS NULL AND u.MerchantBranchId IS NULL
            AND u.TerminalNodeId IS NULL ORDER BY 2;
    WHEN 'MerchantBranch' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(mb.Id AS CHAR), mb.Name FROM MerchantBranches mb WHERE mb.IsDeleted = 0
            AND mb.MerchantRefId = MerchantRefId ORDER BY 2;
    WHEN 'AllUsersCanRefundTransactionByBank' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(u.UserId AS CHAR), u.UserName FROM UserProfiles u
            LEFT JOIN Merchants rm ON rm.MerchantRefId = u.MerchantRefId
            LEFT JOIN MerchantBranches rb ON rb.Id = u.MerchantBranchId WHERE u.IsDeleted = 0
            AND (IFNULL(bankId, 0) = 0 OR u.BankId = bankId) AND COALESCE(rb.CanRefund, rm.CanRefund, 0) = 1 ORDER BY 2;
    WHEN 'MerchantWithIdAndName' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(m.MerchantRefId AS CHAR), CONCAT(CAST(CAST(m.MerchantId AS DECIMAL(20,0)) AS CHAR), ' - ', IF(isAr
            AND IFNULL(m.MerchantNameAr, '') <> '', m.MerchantNameAr, m.MerchantName))
            FROM Merchants m WHERE m.IsDeleted = 0 AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay) ORDER BY 2;
    WHEN 'Aggregators' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(m.MerchantRefId AS CHAR), IF(isAr
            AND IFNULL(m.MerchantNameAr, '') <> '', m.MerchantNameAr, m.MerchantName)
            FROM Merchants m WHERE m.IsDeleted = 0 AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay) AND m.IsAggregator = 1 ORDER BY 2;
    WHEN 'SubMerchantsForAggregatorIdByMerchantRefId' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(m.MerchantRefId AS CHAR), IF(isAr
            AND IFNULL(m.MerchantNameAr, '') <> '', m.MerchantNameAr, m.MerchantName)
            FROM Merchants m WHERE m.IsDeleted = 0 AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay) AND m.AggregatorId = MerchantRefId
            ORDER BY 2;
    WHEN 'SubMerchantsForAggregatorIdByMerchantRefIdWithAggregator' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(m.MerchantRefId AS CHAR), IF(isAr
            AND IFNULL(m.MerchantNameAr, '') <> '', m.MerchantNameAr, m.MerchantName)
            FROM Merchants m WHERE m.IsDeleted = 0 AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay)
            AND (m.AggregatorId = MerchantRefId OR m.MerchantRefId = MerchantRefId) ORDER BY 2;
    WHEN 'SubMerchantsForAggregatorIdByMerchantRefIdWithAggregatorsupportChannel' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(m.MerchantRefId AS CHAR), IF(isAr
            AND IFNULL(m.MerchantNameAr, '') <> '', m.MerchantNameAr, m.MerchantName)
            FROM Merchants m WHERE m.IsDeleted = 0 AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay)
            AND (m.AggregatorId = MerchantRefId OR m.MerchantRefId = MerchantRefId)
            AND (IFNULL(supportChannel, 0) = 0
            OR EXISTS (SELECT 1 FROM TerminalMerchants tm JOIN Terminals st ON st.NodeId = tm.NodeId
            WHERE tm.MerchantRefId = m.MerchantRefId AND st.IsDeleted = 0 AND st.TerminalTypeId = supportChannel))
            ORDER BY 2;
    WHEN 'AllMerchantsWithoutAggregatorSubMerchant' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(m.MerchantRefId AS CHAR), IF(isAr
            AND IFNULL(m.MerchantNameAr, '') <> '', m.MerchantNameAr, m.MerchantName)
            FROM Merchants m WHERE m.IsDeleted = 0 AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay) AND m.AggregatorId IS NULL ORDER BY 2;
    WHEN 'AllUsersWithoutAggregatorSubMerchant' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(u.UserId AS CHAR), u.UserName FROM UserProfiles u WHERE u.IsDeleted = 0
            AND (IFNULL(bankId, 0) = 0 OR u.BankId = bankId)
            AND NOT EXISTS (SELECT 1 FROM Merchants sm WHERE sm.MerchantRefId = u.MerchantRefId
            AND sm.AggregatorId IS NOT NULL)
            ORDER BY 2;
    WHEN 'AllUsersAggregatorSubMerchant' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(u.UserId AS CHAR), u.UserName FROM UserProfiles u WHERE u.IsDeleted = 0
            AND (IFNULL(bankId, 0) = 0 OR u.BankId = bankId)
            AND EXISTS (SELECT 1 FROM Merchants sm WHERE sm.MerchantRefId = u.MerchantRefId
            AND sm.AggregatorId IS NOT NULL AND (IFNULL(MerchantRefId, 0) = 0 OR sm.AggregatorId = MerchantRefId))
            ORDER BY 2;
    WHEN 'AllUsersBankAggregatorApprover' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(u.UserId AS CHAR), u.UserName FROM UserProfiles u WHERE u.IsDeleted = 0
            AND (IFNULL(bankId, 0) = 0 OR u.BankId = bankId) AND u.UserType = 'BankAggregatorApprover' ORDER BY 2;
    WHEN 'AllTerminalWithoutTerminalForSubMerchantAggregator' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(t.NodeId AS CHAR), CONCAT(CAST(t.TerminalId AS CHAR), IF(IFNULL(t.Name, '') = '', '', CONCAT(' - ', t.Name)))
            FROM Terminals t WHERE t.IsDeleted = 0 AND (IsPrivoraPay IS NULL OR IFNULL(t.PrivoraPay, 0) = IsPrivoraPay)
            AND (IFNULL(TerminalTypeId, 0) = 0 OR t.TerminalTypeId = TerminalTypeId)
            AND (IFNULL(bankId, 0) = 0 OR t.BankId = bankId)
            AND NOT EXISTS (SELECT 1 FROM TerminalMerchants tm JOIN Merchants sm ON sm.MerchantRefId = tm.MerchantRefId
            WHERE tm.NodeId = t.NodeId AND sm.AggregatorId IS NOT NULL)
            ORDER BY t.TerminalId;
    WHEN 'AllTerminalAggregatorAndSubMerchantAggregator' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(t.NodeId AS CHAR), CONCAT(CAST(t.TerminalId AS CHAR), IF(IFNULL(t.Name, '') = '', '', CONCAT(' - ', t.Name)))
            FROM Terminals t WHERE t.IsDeleted = 0 AND (IsPrivoraPay IS NULL OR IFNULL(t.PrivoraPay, 0) = IsPrivoraPay)
            AND (IFNULL(TerminalTypeId, 0) = 0 OR t.TerminalTypeId = TerminalTypeId)
            AND (IFNULL(bankId, 0) = 0 OR t.BankId = bankId)
            AND EXISTS (SELECT 1 FROM TerminalMerchants tm JOIN Merchants sm ON sm.MerchantRefId = tm.MerchantRefId
            WHERE tm.NodeId = t.NodeId
            AND IF(IFNULL(MerchantRefId, 0) = 0, sm.IsAggregator = 1
            OR sm.AggregatorId IS NOT NULL, sm.MerchantRefId = MerchantRefId OR sm.AggregatorId = MerchantRefId))
            ORDER BY t.TerminalId;
    WHEN 'AllMerchantwithSupportChannelAndTerminalForPrimaryMerchant' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(m.MerchantRefId AS CHAR), IF(isAr
            AND IFNULL(m.MerchantNameAr, '') <> '', m.MerchantNameAr, m.MerchantName)
            FROM Merchants m WHERE m.IsDeleted = 0 AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay)
            AND EXISTS (SELECT 1 FROM TerminalMerchants tm JOIN Terminals st ON st.NodeId = tm.NodeId
            WHERE tm.MerchantRefId = m.MerchantRefId AND tm.IsPrimary = 1 AND st.IsDeleted = 0
            AND (IFNULL(supportChannel, 0) = 0 OR st.TerminalTypeId = supportChannel))
            ORDER BY 2;
    WHEN 'AllMerchantWithoutAggregatorMerchant' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(m.MerchantRefId AS CHAR), IF(isAr
            AND IFNULL(m.MerchantNameAr, '') <> '', m.MerchantNameAr, m.MerchantName)
            FROM Merchants m WHERE m.IsDeleted = 0 AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay) AND m.IsAggregator = 0 ORDER BY 2;
    WHEN 'ParentMerchantAggregatorMerchant' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(m.MerchantRefId AS CHAR), IF(isAr
            AND IFNULL(m.MerchantNameAr, '') <> '', m.MerchantNameAr, m.MerchantName)
            FROM Merchants m WHERE m.IsDeleted = 0 AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay)
            AND m.MerchantRefId = (SELECT IFNULL(c.AggregatorId, c.MerchantParentId) FROM Merchants c
            WHERE c.MerchantRefId = MerchantRefId)
            ORDER BY 2;
    WHEN 'GetBankWithMvisaBin' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(b.Id AS CHAR), b.Name FROM Banks b WHERE IFNULL(b.IsmVisa, 0) = 1
            AND (IFNULL(bankId, 0) = 0 OR b.Id = bankId)
            AND (IFNULL(MvisaBin, '') = ''
            OR EXISTS (SELECT 1 FROM HostBINs hb JOIN Hosts h ON h.HostRefId = hb.HostRefID
            WHERE CAST(hb.BIN AS CHAR) = MvisaBin AND (h.BankId = b.Id
            OR EXISTS (SELECT 1 FROM BankHosts bh WHERE bh.HostRefId = h.HostRefId AND bh.BankId = b.Id))))
            ORDER BY 2;
    WHEN 'GetAllMerchantWithoutAggregatorMerchantAndWithoutSupervisor' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(m.MerchantRefId AS CHAR), IF(isAr
            AND IFNULL(m.MerchantNameAr, '') <> '', m.MerchantNameAr, m.MerchantName)
            FROM Merchants m WHERE m.IsDeleted = 0 AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay) AND m.IsAggregator = 0
            AND m.MerchantParentId IS NULL ORDER BY 2;
    WHEN 'GetAllRejectReasons' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(sl.Id AS CHAR), sl.Value FROM SystemLookups sl WHERE sl.Name = 'RejectReason' ORDER BY sl.Id;
    WHEN 'UnRegisteredAggregatorMerchantAdminUser' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(m.MerchantRefId AS CHAR), IF(isAr
            AND IFNULL(m.MerchantNameAr, '') <> '', m.MerchantNameAr, m.MerchantName)
            FROM Merchants m WHERE m.IsDeleted = 0 AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay) AND m.IsAggregator = 1
            AND NOT EXISTS (SELECT 1 FROM UserProfiles u WHERE u.MerchantRefId = m.MerchantRefId
            AND u.UserType = 'AggregatorMerchantAdmin' AND u.IsDeleted = 0)
            ORDER BY 2;
    WHEN 'AggregatorsByBankId' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(m.MerchantRefId AS CHAR), IF(isAr
            AND IFNULL(m.MerchantNameAr, '') <> '', m.MerchantNameAr, m.MerchantName)
            FROM Merchants m WHERE m.IsDeleted = 0 AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay) AND m.IsAggregator = 1
            AND m.BankId = bankId ORDER BY 2;
    WHEN 'VposTerminals' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(t.NodeId AS CHAR), CONCAT(CAST(t.TerminalId AS CHAR), IF(IFNULL(t.Name, '') = '', '', CONCAT(' - ', t.Name)))
            FROM Terminals t WHERE t.IsDeleted = 0 AND (IsPrivoraPay IS NULL OR IFNULL(t.PrivoraPay, 0) = IsPrivoraPay)
            AND (IFNULL(TerminalTypeId, 0) = 0 OR t.TerminalTypeId = TerminalTypeId)
            AND (IFNULL(bankId, 0) = 0 OR t.BankId = bankId)
            AND (IFNULL(MerchantRefId, 0) = 0
            OR EXISTS (SELECT 1 FROM TerminalMerchants tm WHERE tm.NodeId = t.NodeId
            AND tm.MerchantRefId = MerchantRefId))
            AND EXISTS (SELECT 1 FROM VposTerminalConfigs vc WHERE vc.NodeId = t.NodeId) ORDER BY t.TerminalId;
    WHEN 'GetAllMerchantWithoutAggregatorMerchant' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(m.MerchantRefId AS CHAR), IF(isAr
            AND IFNULL(m.MerchantNameAr, '') <> '', m.MerchantNameAr, m.MerchantName)
            FROM Merchants m WHERE m.IsDeleted = 0 AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay) AND m.IsAggregator = 0
            AND m.AggregatorId IS NULL ORDER BY 2;
    WHEN 'AllUsersAggregator' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(u.UserId AS CHAR), u.UserName FROM UserProfiles u WHERE u.IsDeleted = 0
            AND (IFNULL(bankId, 0) = 0 OR u.BankId = bankId)
            AND EXISTS (SELECT 1 FROM Merchants am WHERE am.MerchantRefId = u.MerchantRefId AND am.IsAggregator = 1)
            ORDER BY 2;
    WHEN 'AllAggregatorMerchantsWithSubMerchant' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(m.MerchantRefId AS CHAR), IF(isAr
            AND IFNULL(m.MerchantNameAr, '') <> '', m.MerchantNameAr, m.MerchantName)
            FROM Merchants m WHERE m.IsDeleted = 0 AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay) AND m.IsAggregator = 1
            AND EXISTS (SELECT 1 FROM Merchants sm WHERE sm.AggregatorId = m.MerchantRefId AND sm.IsDeleted = 0) ORDER BY 2;
    WHEN 'ParentMerchantByBankId' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(m.MerchantRefId AS CHAR), IF(isAr
            AND IFNULL(m.MerchantNameAr, '') <> '', m.MerchantNameAr, m.MerchantName)
            FROM Merchants m WHERE m.IsDeleted = 0 AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay) AND m.MerchantParentId IS NULL
            AND m.AggregatorId IS NULL AND m.IsAggregator = 0 ORDER BY 2;
    WHEN 'AllTahweelMID' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT wa.MerchantIdTahweel, CONCAT(wa.MerchantIdTahweel, ' - ', IF(isAr
            AND IFNULL(m.MerchantNameAr, '') <> '', m.MerchantNameAr, m.MerchantName))
            FROM Merchants m JOIN WalletAccounts wa ON wa.Id = m.WalletAccountId WHERE m.IsDeleted = 0
            AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId) AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay) AND IFNULL(wa.MerchantIdTahweel, '') <> ''
            ORDER BY 2;
    WHEN 'MerchantSVAWithDeleted' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(m.MerchantRefId AS CHAR), IF(isAr
            AND IFNULL(m.MerchantNameAr, '') <> '', m.MerchantNameAr, m.MerchantName)
            FROM Merchants m WHERE (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay) AND m.IsSVAAccount = 1 ORDER BY 2;
    WHEN 'AllApproverUserBySuperAdminFinancial' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(u.UserId AS CHAR), u.UserName FROM UserProfiles u WHERE u.IsDeleted = 0
            AND (IFNULL(bankId, 0) = 0 OR u.BankId = bankId) AND u.UserType LIKE '%Approver%' AND u.MerchantRefId IS NULL
            ORDER BY 2;
    WHEN 'AllGovernorate' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(g.Id AS CHAR), g.Name FROM Governorates g ORDER BY 2;
    WHEN 'IssuancePlaceOfficeForGovernorate' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(ipo.Id AS CHAR), ipo.Name FROM IssuancePlaceOffices ipo WHERE ipo.GovernorateId = GovernorateId
            ORDER BY 2;
    WHEN 'terminals' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(t.NodeId AS CHAR), CONCAT(CAST(t.TerminalId AS CHAR), IF(IFNULL(t.Name, '') = '', '', CONCAT(' - ', t.Name)))
            FROM Terminals t WHERE t.IsDeleted = 0 AND (IsPrivoraPay IS NULL OR IFNULL(t.PrivoraPay, 0) = IsPrivoraPay)
            AND (IFNULL(TerminalTypeId, 0) = 0 OR t.TerminalTypeId = TerminalTypeId)
            AND (IFNULL(bankId, 0) = 0 OR t.BankId = bankId) ORDER BY t.TerminalId;
    WHEN 'merchantterminals' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(t.NodeId AS CHAR), CONCAT(CAST(t.TerminalId AS CHAR), IF(IFNULL(t.Name, '') = '', '', CONCAT(' - ', t.Name)))
            FROM Terminals t WHERE t.IsDeleted = 0 AND (IsPrivoraPay IS NULL OR IFNULL(t.PrivoraPay, 0) = IsPrivoraPay)
            AND (IFNULL(TerminalTypeId, 0) = 0 OR t.TerminalTypeId = TerminalTypeId)
            AND EXISTS (SELECT 1 FROM TerminalMerchants tm WHERE tm.NodeId = t.NodeId AND tm.MerchantRefId = MerchantRefId)
            ORDER BY t.TerminalId;
    WHEN 'branchterminals' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(t.NodeId AS CHAR), CONCAT(CAST(t.TerminalId AS CHAR), IF(IFNULL(t.Name, '') = '', '', CONCAT(' - ', t.Name)))
            FROM Terminals t WHERE t.IsDeleted = 0 AND (IsPrivoraPay IS NULL OR IFNULL(t.PrivoraPay, 0) = IsPrivoraPay)
            AND (IFNULL(TerminalTypeId, 0) = 0 OR t.TerminalTypeId = TerminalTypeId)
            AND EXISTS (SELECT 1 FROM TerminalMerchants tm WHERE tm.NodeId = t.NodeId
            AND tm.MerchantBranchId = MerchantBranchId)
            ORDER BY t.TerminalId;
    WHEN 'allbanksterminals' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(t.NodeId AS CHAR), CONCAT(CAST(t.TerminalId AS CHAR), IF(IFNULL(t.Name, '') = '', '', CONCAT(' - ', t.Name)))
            FROM Terminals t WHERE t.IsDeleted = 0 AND (IsPrivoraPay IS NULL OR IFNULL(t.PrivoraPay, 0) = IsPrivoraPay)
            AND (IFNULL(TerminalTypeId, 0) = 0 OR t.TerminalTypeId = TerminalTypeId) ORDER BY t.TerminalId;
    WHEN 'bankterminals' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(t.NodeId AS CHAR), CONCAT(CAST(t.TerminalId AS CHAR), IF(IFNULL(t.Name, '') = '', '', CONCAT(' - ', t.Name)))
            FROM Terminals t WHERE t.IsDeleted = 0 AND (IsPrivoraPay IS NULL OR IFNULL(t.PrivoraPay, 0) = IsPrivoraPay)
            AND (IFNULL(TerminalTypeId, 0) = 0 OR t.TerminalTypeId = TerminalTypeId) AND t.BankId = bankId
            ORDER BY t.TerminalId;
    WHEN 'MerchantIdOnly' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(m.MerchantRefId AS CHAR), CAST(CAST(m.MerchantId AS DECIMAL(20,0)) AS CHAR) FROM Merchants m
            WHERE m.IsDeleted = 0 AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay) ORDER BY 2;
    WHEN 'ParentMerchantByBankIdForSearchControl' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(m.MerchantRefId AS CHAR), CONCAT(CAST(CAST(m.MerchantId AS DECIMAL(20,0)) AS CHAR), ' - ', IF(isAr
            AND IFNULL(m.MerchantNameAr, '') <> '', m.MerchantNameAr, m.MerchantName))
            FROM Merchants m WHERE m.IsDeleted = 0 AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay) AND m.MerchantParentId IS NULL
            AND m.AggregatorId IS NULL AND m.IsAggregator = 0 ORDER BY 2;
    WHEN 'MerchantSVAAndSettledByAgg' THEN
        INSERT INTO LookupResult (Value, DisplayName)
        SELECT CAST(m.MerchantRefId AS CHAR), IF(isAr
            AND IFNULL(m.MerchantNameAr, '') <> '', m.MerchantNameAr, m.MerchantName)
            FROM Merchants m WHERE m.IsDeleted = 0 AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId)
            AND (IsAggregator IS NULL OR m.IsAggregator = IsAggregator)
            AND (IsPrivoraPay IS NULL OR IFNULL(m.PrivoraPay, 0) = IsPrivoraPay)
            AND (m.IsSVAAccount = 1 OR m.IsSettledByAggregator = 1) ORDER BY 2;
    ELSE
        BEGIN END;
    END CASE;
END$$

CREATE PROCEDURE solranex_GetLookUp(IN QueryIdentifier INT, IN bankId BIGINT, IN MerchantRefId INT, IN MerchantBranchId BIGINT,
    IN CountryId BIGINT, IN StateId BIGINT, IN TerminalTypeId INT, IN InvetoryAllowed TINYINT(1), IN supportChannel INT,
    IN language VARCHAR(16), IN IsSuspend TINYINT(1), IN MvisaBin VARCHAR(32), IN IsAggregator TINYINT(1),
    IN IsPrivoraPay TINYINT(1), IN GovernorateId INT)
BEGIN
    -- LookupEntities, in the enum's order.
    CALL solranex_LookupFill(ELT(QueryIdentifier + 1,
        'Banks',
        'Merchants',
        'InventoryItemStatus',
        'TerminalType',
        'TerminalModel',
        'MerchantCategoryCode',
        'UserRoles',
        'Terminal',
        'TerminalsWithBank',
        'ApplicationVersion',
        'MerchantWithMerchantId',
        'NotRegisteredMerchants',
        'TerminalTemplate',
        'MessageType',
        'MessageFormat',
        'TerminalFileCategories',
        'MerchantRequestTypes',
        'SupportTiecktSeverityTypes',
        'AllowedHostsPerBank',
        'TerminalsWithMerchant',
        'TransactionResponseCode',
        'UnRegisteredMerchantUser',
        'Hosts',
        'WebTerminal',
        'TerminalsWithBranch',
        'Currency',
        'TahweelSchemes',
        'Countries',
        'StatesForCountry',
        'CitiesForState',
        'AggregatorType',
        'ChildMerchants',
        'MerchantsAcquirerId',
        'InventoryTerminalsForDeployment',
        'DigitalQrTerminals',
        'UnRegisteredMerchantBranchtUser',
        'UnRegisteredTerminalUser',
        'WebDigitalQrTerminals',
        'HardwareTerminalsWithBank',
        'WebTerminalReturnTerminalIdAndNodeId',
        'SMSStatusInSMSLog',
        'BankMDRTemplate',
        'MerchantSVA',
        'AllUsersByBank',
        'AllApproverUserByBank',
        'AllUserMerchantLevelByBank',
        'AllUserBankLevelByBank',
        'MerchantBranch',
        'AllUsersCanRefundTransactionByBank',
        'MerchantWithIdAndName',
        'Aggregators',
        'SubMerchantsForAggregatorIdByMerchantRefId',
        'SubMerchantsForAggregatorIdByMerchantRefIdWithAggregator',
        'SubMerchantsForAggregatorIdByMerchantRefIdWithAggregatorsupportChannel',
        'AllMerchantsWithoutAggregatorSubMerchant',
        'AllUsersWithoutAggregatorSubMerchant',
        'AllUsersAggregatorSubMerchant',
        'AllUsersBankAggregatorApprover',
        'AllTerminalWithoutTerminalForSubMerchantAggregator',
        'AllTerminalAggregatorAndSubMerchantAggregator',
        'AllMerchantwithSupportChannelAndTerminalForPrimaryMerchant',
        'AllMerchantWithoutAggregatorMerchant',
        'ParentMerchantAggregatorMerchant',
        'GetBankWithMvisaBin',
        'GetAllMerchantWithoutAggregatorMerchantAndWithoutSupervisor',
        'GetAllRejectReasons',
        'UnRegisteredAggregatorMerchantAdminUser',
        'AggregatorsByBankId',
        'VposTerminals',
        'GetAllMerchantWithoutAggregatorMerchant',
        'AllUsersAggregator',
        'AllAggregatorMerchantsWithSubMerchant',
        'ParentMerchantByBankId',
        'AllTahweelMID',
        'MerchantSVAWithDeleted',
        'AllApproverUserBySuperAdminFinancial',
        'AllGovernorate',
        'IssuancePlaceOfficeForGovernorate',
        'terminals',
        'merchantterminals',
        'branchterminals',
        'allbanksterminals',
        'bankterminals'),
        bankId, MerchantRefId, MerchantBranchId, CountryId, StateId, TerminalTypeId, InvetoryAllowed, supportChannel, language,
        IsSuspend, MvisaBin, IsAggregator, IsPrivoraPay, GovernorateId);
    SELECT r.Value, r.DisplayName FROM LookupResult r ORDER BY r.Seq;
    DROP TEMPORARY TABLE IF EXISTS LookupResult;
END$$

-- The same lists for a search box: those whose DisplayName or Value contains SearchTxt.
CREATE PROCEDURE solranex_GetLookUpWithSearch(IN QueryIdentifier INT, IN bankId BIGINT, IN MerchantRefId INT,
    IN MerchantBranchId BIGINT, IN CountryId BIGINT, IN StateId BIGINT, IN TerminalTypeId INT, IN InvetoryAllowed TINYINT(1),
    IN supportChannel INT, IN language VARCHAR(16), IN IsSuspend TINYINT(1), IN MvisaBin VARCHAR(32), IN IsAggregator TINYINT(1),
    IN IsPrivoraPay TINYINT(1), IN SearchTxt VARCHAR(255))
BEGIN
    -- LookupEntitiesWithSearch, in the enum's order; some are lists of solranex_LookupFill under another name:
    -- 0 Merchant: MerchantWithIdAndName
    -- 1 MerchantId: MerchantIdOnly
    -- 2 MerchantName: Merchants
    -- 4 AllMerchantWithoutAggregatorAndPatentMerchant: GetAllMerchantWithoutAggregatorMerchantAndWithoutSupervisor
    -- 6 AcquirerIds: MerchantsAcquirerId
    -- 26 DigitalQRTerminalByMerchantRefTd: DigitalQrTerminals
    CALL solranex_LookupFill(ELT(QueryIdentifier + 1,
        'MerchantWithIdAndName',
        'MerchantIdOnly',
        'Merchants',
        'AllMerchantWithoutAggregatorMerchant',
        'GetAllMerchantWithoutAggregatorMerchantAndWithoutSupervisor',
        'Aggregators',
        'MerchantsAcquirerId',
        'ParentMerchantByBankId',
        'SubMerchantsForAggregatorIdByMerchantRefId',
        'Terminal',
        'TerminalsWithBank',
        'TerminalsWithMerchant',
        'AllMerchantwithSupportChannelAndTerminalForPrimaryMerchant',
        'AllUsersByBank',
        'AllUsersWithoutAggregatorSubMerchant',
        'AllUsersAggregator',
        'AllUserMerchantLevelByBank',
        'AllUserBankLevelByBank',
        'AllUsersAggregatorSubMerchant',
        'AllMerchantsWithoutAggregatorSubMerchant',
        'AllAggregatorMerchantsWithSubMerchant',
        'AllTerminalWithoutTerminalForSubMerchantAggregator',
        'AllTerminalAggregatorAndSubMerchantAggregator',
        'UnRegisteredMerchantUser',
        'UnRegisteredAggregatorMerchantAdminUser',
        'ParentMerchantByBankIdForSearchControl',
        'DigitalQrTerminals',
        'MerchantSVA',
        'MerchantSVAAndSettledByAgg',
        'MerchantSVAWithDeleted'),
        bankId, MerchantRefId, MerchantBranchId, CountryId, StateId, TerminalTypeId, InvetoryAllowed, supportChannel, language,
        IsSuspend, MvisaBin, IsAggregator, IsPrivoraPay, NULL);
    SELECT r.Value, r.DisplayName FROM LookupResult r
    WHERE IFNULL(SearchTxt, '') = '' OR r.DisplayName LIKE CONCAT('%', SearchTxt, '%') OR r.Value LIKE CONCAT('%', SearchTxt, '%')
    ORDER BY r.Seq;
    DROP TEMPORARY TABLE IF EXISTS LookupResult;
END$$
DELIMITER ;
