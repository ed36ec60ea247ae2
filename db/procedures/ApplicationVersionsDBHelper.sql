-- ApplicationVersionsDBHelper
DROP PROCEDURE IF EXISTS solranex_ApplicationVersionsSelect;
DROP PROCEDURE IF EXISTS solranex_ApplicationVersionsSelectByBank;
DROP PROCEDURE IF EXISTS solranex_AppVersionSearch;
DROP PROCEDURE IF EXISTS solranex_ApplicationVersionsInsert;
DROP PROCEDURE IF EXISTS solranex_ApplicationVersionsUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_ApplicationVersionsSelect(IN Id INT)
BEGIN
    SELECT av.*, b.Name AS BankName
    FROM ApplicationVersions av LEFT JOIN Banks b ON b.Id = av.BankId
    WHERE av.IsDeleted = 0 AND (Id IS NULL OR av.Id = Id)
    ORDER BY av.Id;
END$$

CREATE PROCEDURE solranex_ApplicationVersionsSelectByBank(IN BankId BIGINT)
BEGIN
    SELECT av.*, b.Name AS BankName
    FROM ApplicationVersions av LEFT JOIN Banks b ON b.Id = av.BankId
    WHERE av.IsDeleted = 0 AND av.BankId = BankId
    ORDER BY av.Id;
END$$

CREATE PROCEDURE solranex_AppVersionSearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
                                           IN SortDir VARCHAR(8), IN BankId BIGINT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT av.Id, av.VersionNo, av.ApplicationFile, av.VersionGuid, av.UploadDate, av.VersionDate, av.VersionMd5,
               av.IsDeleted, av.BankId, b.Name AS BankName, av.TerminalType_Id
        FROM ApplicationVersions av LEFT JOIN Banks b ON b.Id = av.BankId
        WHERE av.IsDeleted = 0 AND (IFNULL(BankId, 0) = 0 OR av.BankId = BankId);
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'Id');
END$$

CREATE PROCEDURE solranex_ApplicationVersionsInsert(IN VersionNo TEXT, IN ApplicationFile TEXT, IN VersionGUID CHAR(36),
    IN UploadDate DATETIME(3), IN VersionDate DATETIME(3), IN ApplicationData LONGBLOB, IN VersionMD5 TEXT,
    IN IsDeleted TINYINT(1), IN BankId BIGINT, IN TerminalType_Id INT)
BEGIN
    INSERT INTO ApplicationVersions (VersionNo, ApplicationFile, VersionGuid, UploadDate, VersionDate, ApplicationData,
                                     VersionMd5, IsDeleted, BankId, TerminalType_Id)
    VALUES (VersionNo, ApplicationFile, VersionGUID, UploadDate, VersionDate, ApplicationData,
            VersionMD5, IFNULL(IsDeleted, 0), BankId, TerminalType_Id);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_ApplicationVersionsUpdate(IN Id INT, IN VersionNo TEXT, IN ApplicationFile TEXT,
    IN VersionGUID CHAR(36), IN UploadDate DATETIME(3), IN VersionDate DATETIME(3), IN ApplicationData LONGBLOB,
    IN VersionMD5 TEXT, IN IsDeleted TINYINT(1), IN BankId BIGINT, IN TerminalType_Id INT)
BEGIN
    UPDATE ApplicationVersions av
    SET av.VersionNo = VersionNo, av.ApplicationFile = ApplicationFile, av.VersionGuid = VersionGUID,
        av.UploadDate = UploadDate, av.VersionDate = VersionDate, av.ApplicationData = ApplicationData,
        av.VersionMd5 = VersionMD5, av.IsDeleted = IFNULL(IsDeleted, 0), av.BankId = BankId,
        av.TerminalType_Id = TerminalType_Id
    WHERE av.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
