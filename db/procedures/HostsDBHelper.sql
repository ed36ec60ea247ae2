-- HostsDBHelper
DROP PROCEDURE IF EXISTS solranex_HostsSelect;
DROP PROCEDURE IF EXISTS solranex_HostsSelectByHostId;
DROP PROCEDURE IF EXISTS solranex_HostsSelectByHostName;
DROP PROCEDURE IF EXISTS solranex_HostsSelectMasterByMessageFormat;
DROP PROCEDURE IF EXISTS solranex_HostsSelectAll;
DROP PROCEDURE IF EXISTS solranex_HostsSelectByBankId;
DROP PROCEDURE IF EXISTS solranex_HostsSelectAllGateways;
DROP PROCEDURE IF EXISTS solranex_HostsSelectAllGatewaysMigsMpgs;
DROP PROCEDURE IF EXISTS solranex_HostsSelectAvailableHostId;
DROP PROCEDURE IF EXISTS solranex_HostsCheckAttachedToMerchant;
DROP PROCEDURE IF EXISTS solranex_HostsSearch;
DROP PROCEDURE IF EXISTS solranex_HostsInsert;
DROP PROCEDURE IF EXISTS solranex_HostsUpdate;
DELIMITER $$
-- A host row comes with the name of its bank.
CREATE PROCEDURE solranex_HostsSelect(IN HostRefId INT)
BEGIN
    SELECT h.*, b.Name AS BankName
    FROM Hosts h LEFT JOIN Banks b ON b.Id = h.BankId
    WHERE h.HostRefId = HostRefId;
END$$

CREATE PROCEDURE solranex_HostsSelectByHostId(IN HostId INT)
BEGIN
    SELECT h.*, b.Name AS BankName
    FROM Hosts h LEFT JOIN Banks b ON b.Id = h.BankId
    WHERE h.HostId = HostId
    ORDER BY h.HostRefId;
END$$

CREATE PROCEDURE solranex_HostsSelectByHostName(IN HostName TEXT)
BEGIN
    SELECT h.*, b.Name AS BankName
    FROM Hosts h LEFT JOIN Banks b ON b.Id = h.BankId
    WHERE h.HostName = HostName
    ORDER BY h.HostRefId;
END$$

-- The master host of a message format.
CREATE PROCEDURE solranex_HostsSelectMasterByMessageFormat(IN CommunicationMessageFormatId INT)
BEGIN
    SELECT h.*, b.Name AS BankName
    FROM Hosts h LEFT JOIN Banks b ON b.Id = h.BankId
    WHERE h.CommunicationMessageFormatId = CommunicationMessageFormatId AND h.IsMaster = 1
    ORDER BY h.HostRefId;
END$$

CREATE PROCEDURE solranex_HostsSelectAll()
BEGIN
    SELECT h.*, b.Name AS BankName
    FROM Hosts h LEFT JOIN Banks b ON b.Id = h.BankId
    ORDER BY h.HostRefId;
END$$

-- The hosts of a bank: those it owns and those assigned to it.
CREATE PROCEDURE solranex_HostsSelectByBankId(IN BankId BIGINT)
BEGIN
    SELECT h.*, b.Name AS BankName
    FROM Hosts h LEFT JOIN Banks b ON b.Id = h.BankId
    WHERE h.BankId = BankId OR h.HostRefId IN (SELECT bh.HostRefId FROM BankHosts bh WHERE bh.BankId = BankId)
    ORDER BY h.HostRefId;
END$$

CREATE PROCEDURE solranex_HostsSelectAllGateways()
BEGIN
    SELECT h.*, b.Name AS BankName
    FROM Hosts h LEFT JOIN Banks b ON b.Id = h.BankId
    WHERE h.IsGateway = 1
    ORDER BY h.HostRefId;
END$$

-- The bank assignments of the gateways that serve MiGS/MPGS accounts (IsMigsEnabled): a merchant account names one
-- of them by its BankHosts id.
CREATE PROCEDURE solranex_HostsSelectAllGatewaysMigsMpgs()
BEGIN
    SELECT bh.Id, bh.HostRefId, bh.BankId, bh.CreateDate, h.HostName, h.IsMigsEnabled AS IsEnabled,
           h.CommunicationMessageFormatId
    FROM BankHosts bh JOIN Hosts h ON h.HostRefId = bh.HostRefId
    WHERE h.IsGateway = 1 AND h.IsMigsEnabled = 1
    ORDER BY bh.BankId, bh.HostRefId;
END$$

-- The lowest positive host id that no host uses.
CREATE PROCEDURE solranex_HostsSelectAvailableHostId()
BEGIN
    SELECT CASE WHEN NOT EXISTS (SELECT 1 FROM Hosts x WHERE x.HostId = 1) THEN 1
                ELSE (SELECT MIN(h.HostId) + 1 FROM Hosts h
                      WHERE h.HostId >= 1 AND NOT EXISTS (SELECT 1 FROM Hosts n WHERE n.HostId = h.HostId + 1))
           END;
END$$

-- A row when a live MiGS, MPGS or CyberSource account of a live merchant goes through the host's assignment to the bank.
CREATE PROCEDURE solranex_HostsCheckAttachedToMerchant(IN BankId INT, IN HostRefId INT)
BEGIN
    SELECT a.MerchantRefId
    FROM BankHosts bh
         JOIN (SELECT g.BankHostId, g.MerchantRefId FROM MiGSAccounts g WHERE g.IsDeleted = 0
               UNION ALL SELECT p.BankHostId, p.MerchantRefId FROM MPGSAccounts p WHERE p.IsDeleted = 0
               UNION ALL SELECT c.BankHostId, c.MerchantRefId FROM CyberSourceAccounts c WHERE c.IsDeleted = 0) a
           ON a.BankHostId = bh.Id
         JOIN Merchants m ON m.MerchantRefId = a.MerchantRefId
    WHERE bh.HostRefId = HostRefId AND bh.BankId = BankId AND m.IsDeleted = 0
    LIMIT 1;
END$$

CREATE PROCEDURE solranex_HostsSearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
                                      IN SortDir VARCHAR(8), IN BankId BIGINT, IN IsGateway TINYINT(1))
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT h.HostRefId, h.HostId, h.HostName, h.ServerIp1, h.ServerPort1, h.ServerIp2, h.ServerPort2, h.IsSslEnabled,
               h.ConnectionTimeout, h.ReadTimeout, h.WriteTimeout, h.CommunicationMessageFormatId,
               h.CommuncationMessageTypeId, h.BankId, b.Name AS BankName, h.IsMigsEnabled, h.IsGateway, h.IsMaster
        FROM Hosts h LEFT JOIN Banks b ON b.Id = h.BankId
        WHERE (IFNULL(BankId, 0) = 0 OR h.BankId = BankId)
          AND (IsGateway IS NULL OR h.IsGateway = IsGateway);
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'HostRefId');
END$$

CREATE PROCEDURE solranex_HostsInsert(
    IN HostId INT, IN HostName TEXT, IN ServerIp1 TEXT, IN ServerPort1 INT, IN ServerIp2 TEXT, IN ServerPort2 INT,
    IN IsSslEnabled TINYINT(1), IN ConnectionTimeout INT, IN ReadTimeout INT, IN WriteTimeout INT,
    IN SslCertFile TEXT, IN SslCertContent LONGBLOB, IN SslCertPassword TEXT, IN CommunicationMessageFormatId INT,
    IN CommuncationMessageTypeId INT, IN BankId BIGINT, IN IsMigsEnabled TINYINT(1), IN IsGateway TINYINT(1),
    IN APIUserId TEXT, IN APIUserPassword TEXT, IN StoreId TEXT, IN IsMaster TINYINT(1), IN SamsungPayAPI TEXT,
    IN SamsungPaySDKJS TEXT, IN TPClientId TEXT, IN TPClientSecret TEXT, IN TPMerchantId TEXT,
    IN TPMerchantName TEXT, IN TPEncryptionKey TEXT, IN MomoPayCollectionPrimaryKey TEXT,
    IN MomoPayCollectionSecondryKey TEXT, IN CollectionWithNewCapabilitiesPrimaryKey TEXT,
    IN CollectionWithNewCapabilitiesSecondryKey TEXT, IN MomoPayDisbursmentPrimaryKey TEXT,
    IN MomoPayDisbursmentSecondryKey TEXT, IN MomoPayDisbursementWithNewCapabilitiesPrimaryKey TEXT,
    IN MomoPayDisbursementWithNewCapabilitiesSecondryKey TEXT, IN MomoPayRemittancesPrimaryKey TEXT,
    IN MomoPayRemittancesSecondryKey TEXT, IN MomoPayCollectionDraftCapabilitiesPrimaryKey TEXT,
    IN MomoPayCollectionDraftCapabilitiesSecondryKey TEXT, IN MomoPayRemittanceWithNewCapabilitiesPrimaryKey TEXT,
    IN MomoPayRemittanceWithNewCapabilitiesSecondryKey TEXT, IN MomoPayRemittanceNewCapabilitiesPrimaryKey TEXT,
    IN MomoPayRemittanceNewCapabilitiesSecondryKey TEXT, IN MomoPayTargetEnvironment TEXT, IN MomoPaySMSVersion INT,
    IN ClientId TEXT, IN ClientSecret TEXT, IN CorrelationId TEXT, IN CountryCode TEXT,
    IN ManualCheckStatus TINYINT(1))
BEGIN
    INSERT INTO Hosts (HostId, HostName, ServerIp1, ServerPort1, ServerIp2, ServerPort2, IsSslEnabled,
                       ConnectionTimeout, ReadTimeout, WriteTimeout, SslCertFile, SslCertContent, SslCertPassword,
                       CommunicationMessageFormatId, CommuncationMessageTypeId, BankId, IsMigsEnabled, IsGateway,
                       APIUserId, APIUserPassword, StoreId, IsMaster, SamsungPayAPI, SamsungPaySDKJS, TPClientId,
                       TPClientSecret, TPMerchantId, TPMerchantName, TPEncryptionKey, MomoPayCollectionPrimaryKey,
                       MomoPayCollectionSecondryKey, CollectionWithNewCapabilitiesPrimaryKey,
                       CollectionWithNewCapabilitiesSecondryKey, MomoPayDisbursmentPrimaryKey,
                       MomoPayDisbursmentSecondryKey, MomoPayDisbursementWithNewCapabilitiesPrimaryKey,
                       MomoPayDisbursementWithNewCapabilitiesSecondryKey, MomoPayRemittancesPrimaryKey,
                       MomoPayRemittancesSecondryKey, MomoPayCollectionDraftCapabilitiesPrimaryKey,
                       MomoPayCollectionDraftCapabilitiesSecondryKey, MomoPayRemittanceWithNewCapabilitiesPrimaryKey,
                       MomoPayRemittanceWithNewCapabilitiesSecondryKey, MomoPayRemittanceNewCapabilitiesPrimaryKey,
                       MomoPayRemittanceNewCapabilitiesSecondryKey, MomoPayTargetEnvironment, MomoPaySMSVersion,
                       ClientId, ClientSecret, CorrelationId, CountryCode, ManualCheckStatus)
    VALUES (HostId, HostName, ServerIp1, ServerPort1, ServerIp2, ServerPort2, IFNULL(IsSslEnabled, 0),
            ConnectionTimeout, ReadTimeout, WriteTimeout, SslCertFile, SslCertContent, SslCertPassword,
            CommunicationMessageFormatId, CommuncationMessageTypeId, BankId, IFNULL(IsMigsEnabled, 0),
            IFNULL(IsGateway, 0), APIUserId, APIUserPassword, StoreId, IFNULL(IsMaster, 0), SamsungPayAPI,
            SamsungPaySDKJS, TPClientId, TPClientSecret, TPMerchantId, TPMerchantName, TPEncryptionKey,
            MomoPayCollectionPrimaryKey, MomoPayCollectionSecondryKey, CollectionWithNewCapabilitiesPrimaryKey,
            CollectionWithNewCapabilitiesSecondryKey, MomoPayDisbursmentPrimaryKey, MomoPayDisbursmentSecondryKey,
            MomoPayDisbursementWithNewCapabilitiesPrimaryKey, MomoPayDisbursementWithNewCapabilitiesSecondryKey,
            MomoPayRemittancesPrimaryKey, MomoPayRemittancesSecondryKey,
            MomoPayCollectionDraftCapabilitiesPrimaryKey, MomoPayCollectionDraftCapabilitiesSecondryKey,
            MomoPayRemittanceWithNewCapabilitiesPrimaryKey, MomoPayRemittanceWithNewCapabilitiesSecondryKey,
            MomoPayRemittanceNewCapabilitiesPrimaryKey, MomoPayRemittanceNewCapabilitiesSecondryKey,
            MomoPayTargetEnvironment, MomoPaySMSVersion, ClientId, ClientSecret, CorrelationId, CountryCode,
            IFNULL(ManualCheckStatus, 0));
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_HostsUpdate(IN HostRefId INT,
    IN HostId INT, IN HostName TEXT, IN ServerIp1 TEXT, IN ServerPort1 INT, IN ServerIp2 TEXT, IN ServerPort2 INT,
    IN IsSslEnabled TINYINT(1), IN ConnectionTimeout INT, IN ReadTimeout INT, IN WriteTimeout INT,
    IN SslCertFile TEXT, IN SslCertContent LONGBLOB, IN SslCertPassword TEXT, IN CommunicationMessageFormatId INT,
    IN CommuncationMessageTypeId INT, IN BankId BIGINT, IN IsMigsEnabled TINYINT(1), IN IsGateway TINYINT(1),
    IN APIUserId TEXT, IN APIUserPassword TEXT, IN StoreId TEXT, IN IsMaster TINYINT(1), IN SamsungPayAPI TEXT,
    IN SamsungPaySDKJS TEXT, IN TPClientId TEXT, IN TPClientSecret TEXT, IN TPMerchantId TEXT,
    IN TPMerchantName TEXT, IN TPEncryptionKey TEXT, IN MomoPayCollectionPrimaryKey TEXT,
    IN MomoPayCollectionSecondryKey TEXT, IN CollectionWithNewCapabilitiesPrimaryKey TEXT,
    IN CollectionWithNewCapabilitiesSecondryKey TEXT, IN MomoPayDisbursmentPrimaryKey TEXT,
    IN MomoPayDisbursmentSecondryKey TEXT, IN MomoPayDisbursementWithNewCapabilitiesPrimaryKey TEXT,
    IN MomoPayDisbursementWithNewCapabilitiesSecondryKey TEXT, IN MomoPayRemittancesPrimaryKey TEXT,
    IN MomoPayRemittancesSecondryKey TEXT, IN MomoPayCollectionDraftCapabilitiesPrimaryKey TEXT,
    IN MomoPayCollectionDraftCapabilitiesSecondryKey TEXT, IN MomoPayRemittanceWithNewCapabilitiesPrimaryKey TEXT,
    IN MomoPayRemittanceWithNewCapabilitiesSecondryKey TEXT, IN MomoPayRemittanceNewCapabilitiesPrimaryKey TEXT,
    IN MomoPayRemittanceNewCapabilitiesSecondryKey TEXT, IN MomoPayTargetEnvironment TEXT, IN MomoPaySMSVersion INT,
    IN ClientId TEXT, IN ClientSecret TEXT, IN CorrelationId TEXT, IN CountryCode TEXT,
    IN ManualCheckStatus TINYINT(1))
BEGIN
    UPDATE Hosts h
    SET h.HostId = HostId, h.HostName = HostName, h.ServerIp1 = ServerIp1, h.ServerPort1 = ServerPort1,
        h.ServerIp2 = ServerIp2, h.ServerPort2 = ServerPort2, h.IsSslEnabled = IFNULL(IsSslEnabled, 0),
        h.ConnectionTimeout = ConnectionTimeout, h.ReadTimeout = ReadTimeout, h.WriteTimeout = WriteTimeout,
        h.SslCertFile = SslCertFile, h.SslCertContent = SslCertContent, h.SslCertPassword = SslCertPassword,
        h.CommunicationMessageFormatId = CommunicationMessageFormatId,
        h.CommuncationMessageTypeId = CommuncationMessageTypeId, h.BankId = BankId,
        h.IsMigsEnabled = IFNULL(IsMigsEnabled, 0), h.IsGateway = IFNULL(IsGateway, 0), h.APIUserId = APIUserId,
        h.APIUserPassword = APIUserPassword, h.StoreId = StoreId, h.IsMaster = IFNULL(IsMaster, 0),
        h.SamsungPayAPI = SamsungPayAPI, h.SamsungPaySDKJS = SamsungPaySDKJS, h.TPClientId = TPClientId,
        h.TPClientSecret = TPClientSecret, h.TPMerchantId = TPMerchantId, h.TPMerchantName = TPMerchantName,
        h.TPEncryptionKey = TPEncryptionKey, h.MomoPayCollectionPrimaryKey = MomoPayCollectionPrimaryKey,
        h.MomoPayCollectionSecondryKey = MomoPayCollectionSecondryKey,
        h.CollectionWithNewCapabilitiesPrimaryKey = CollectionWithNewCapabilitiesPrimaryKey,
        h.CollectionWithNewCapabilitiesSecondryKey = CollectionWithNewCapabilitiesSecondryKey,
        h.MomoPayDisbursmentPrimaryKey = MomoPayDisbursmentPrimaryKey,
        h.MomoPayDisbursmentSecondryKey = MomoPayDisbursmentSecondryKey,
        h.MomoPayDisbursementWithNewCapabilitiesPrimaryKey = MomoPayDisbursementWithNewCapabilitiesPrimaryKey,
        h.MomoPayDisbursementWithNewCapabilitiesSecondryKey = MomoPayDisbursementWithNewCapabilitiesSecondryKey,
        h.MomoPayRemittancesPrimaryKey = MomoPayRemittancesPrimaryKey,
        h.MomoPayRemittancesSecondryKey = MomoPayRemittancesSecondryKey,
        h.MomoPayCollectionDraftCapabilitiesPrimaryKey = MomoPayCollectionDraftCapabilitiesPrimaryKey,
        h.MomoPayCollectionDraftCapabilitiesSecondryKey = MomoPayCollectionDraftCapabilitiesSecondryKey,
        h.MomoPayRemittanceWithNewCapabilitiesPrimaryKey = MomoPayRemittanceWithNewCapabilitiesPrimaryKey,
        h.MomoPayRemittanceWithNewCapabilitiesSecondryKey = MomoPayRemittanceWithNewCapabilitiesSecondryKey,
        h.MomoPayRemittanceNewCapabilitiesPrimaryKey = MomoPayRemittanceNewCapabilitiesPrimaryKey,
        h.MomoPayRemittanceNewCapabilitiesSecondryKey = MomoPayRemittanceNewCapabilitiesSecondryKey,
        h.MomoPayTargetEnvironment = MomoPayTargetEnvironment, h.MomoPaySMSVersion = MomoPaySMSVersion,
        h.ClientId = ClientId, h.ClientSecret = ClientSecret, h.CorrelationId = CorrelationId,
        h.CountryCode = CountryCode, h.ManualCheckStatus = IFNULL(ManualCheckStatus, 0)
    WHERE h.HostRefId = HostRefId;
    SELECT HostRefId;
END$$
DELIMITER ;
