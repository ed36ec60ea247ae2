-- ExportedFilesDownloadsDBHelper
DROP PROCEDURE IF EXISTS solranex_ExportedFilesDownloadsInsert;
DROP PROCEDURE IF EXISTS solranex_ExportedFilesDownloadsUpdate;
DROP PROCEDURE IF EXISTS solranex_ExportedFilesDownloadsSearch;
DELIMITER $$
CREATE PROCEDURE solranex_ExportedFilesDownloadsInsert(IN Status INT, IN CreateDate DATETIME(3), IN UserId INT,
                                                       IN ExportFileName TEXT, IN ExportFileFullPath TEXT)
BEGIN
    INSERT INTO ExportedFilesDownloads (ExportFileName, ExportFileFullPath, UserId, Status, CreateDate)
    VALUES (ExportFileName, ExportFileFullPath, IFNULL(UserId, 0), Status, IFNULL(CreateDate, NOW(3)));
    SELECT LAST_INSERT_ID();
END$$

-- The update names no id: the file's full path finds its row. Returns the row's id.
CREATE PROCEDURE solranex_ExportedFilesDownloadsUpdate(IN ExportFileFullPath TEXT, IN Status INT,
                                                       IN UpdateDate DATETIME(3))
BEGIN
    DECLARE rowId BIGINT;
    SELECT MAX(ef.Id) INTO rowId FROM ExportedFilesDownloads ef WHERE ef.ExportFileFullPath = ExportFileFullPath;
    UPDATE ExportedFilesDownloads ef
    SET ef.Status = Status, ef.UpdateDate = IFNULL(UpdateDate, NOW(3))
    WHERE ef.Id = rowId;
    SELECT rowId;
END$$

-- A user's exported files, newest first by default; Id and Status (null or 0: all) narrow them.
CREATE PROCEDURE solranex_ExportedFilesDownloadsSearch(IN DisplayLength INT, IN DisplayStart INT,
                                                       IN SortCol VARCHAR(128), IN SortDir VARCHAR(8), IN Id BIGINT,
                                                       IN UserId INT, IN Status INT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT ef.Id, ef.ExportFileName, ef.ExportFileFullPath, ef.UserId, ef.Status, ef.CreateDate, ef.UpdateDate
        FROM ExportedFilesDownloads ef
        WHERE ef.UserId = IFNULL(UserId, 0)
          AND (IFNULL(Id, 0) = 0 OR ef.Id = Id)
          AND (IFNULL(Status, 0) = 0 OR ef.Status = Status);
    IF IFNULL(SortCol, '') = '' THEN
        SET SortCol = 'CreateDate';
        SET SortDir = IFNULL(NULLIF(SortDir, ''), 'desc');
    END IF;
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'CreateDate');
END$$
DELIMITER ;
