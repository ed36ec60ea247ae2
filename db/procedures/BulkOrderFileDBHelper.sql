-- BulkOrderFileDBHelper
DROP PROCEDURE IF EXISTS solranex_BulkOrderFileInsert;
DELIMITER $$
CREATE PROCEDURE solranex_BulkOrderFileInsert(IN FileName TEXT, IN FilePath TEXT, IN CreateionTime DATETIME(3), IN MerchantRefID INT, IN FileDescription TEXT, IN Status TEXT, IN SuccessOrderCount INT, IN FaildOrderCount INT, IN TotalNumberOfOrders INT, IN ErrorFilePath TEXT)
BEGIN
    INSERT INTO BulkOrderFiles (FileName, FilePath, CreateionTime, MerchantRefID, FileDescription, Status, SuccessOrderCount, FaildOrderCount, TotalNumberOfOrders, ErrorFilePath)
    VALUES (FileName, FilePath, CreateionTime, MerchantRefID, FileDescription, Status, SuccessOrderCount, FaildOrderCount, TotalNumberOfOrders, ErrorFilePath);
    SELECT LAST_INSERT_ID();
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_BulkOrderFileUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_BulkOrderFileUpdate(IN Id BIGINT, IN FileName TEXT, IN FilePath TEXT, IN CreateionTime DATETIME(3), IN MerchantRefID INT, IN FileDescription TEXT, IN Status TEXT, IN SuccessOrderCount INT, IN FaildOrderCount INT, IN TotalNumberOfOrders INT, IN ErrorFilePath TEXT)
BEGIN
    UPDATE BulkOrderFiles t
    SET t.FileName = FileName,
        t.FilePath = FilePath,
        t.CreateionTime = CreateionTime,
        t.MerchantRefID = MerchantRefID,
        t.FileDescription = FileDescription,
        t.Status = Status,
        t.SuccessOrderCount = SuccessOrderCount,
        t.FaildOrderCount = FaildOrderCount,
        t.TotalNumberOfOrders = TotalNumberOfOrders,
        t.ErrorFilePath = ErrorFilePath
    WHERE t.Id = Id;
    SELECT Id;
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_BulkOrderFileSearch;
DELIMITER $$
CREATE PROCEDURE solranex_BulkOrderFileSearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128), IN SortDir VARCHAR(8), IN MerchantRefId INT, IN FileName TEXT, IN InsertionDateTimeFrom DATETIME(3), IN InsertionDateTimeTo DATETIME(3), IN Status TEXT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
    SELECT f.* FROM BulkOrderFiles f
    WHERE (IFNULL(MerchantRefId, 0) = 0 OR f.MerchantRefID = MerchantRefId)
      AND (IFNULL(FileName, '') = '' OR f.FileName LIKE CONCAT('%', FileName, '%'))
      AND (InsertionDateTimeFrom IS NULL OR f.CreateionTime >= InsertionDateTimeFrom)
      AND (InsertionDateTimeTo IS NULL OR f.CreateionTime <= InsertionDateTimeTo)
      AND (IFNULL(Status, '') = '' OR f.Status = Status);
    CALL solranex_PageResult(SortCol, IF(IFNULL(SortCol, '') = '', 'desc', SortDir), DisplayStart, DisplayLength, 'Id');
END$$
DELIMITER ;
