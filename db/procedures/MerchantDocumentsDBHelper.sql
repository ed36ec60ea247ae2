-- MerchantDocumentsDBHelper
DROP PROCEDURE IF EXISTS solranex_MerchantDocumentsSelectByMerchantRefID;
DELIMITER $$
CREATE PROCEDURE solranex_MerchantDocumentsSelectByMerchantRefID(IN MerchantRefID INT)
BEGIN
    SELECT d.* FROM MerchantDocuments d WHERE d.MerchantRefID = MerchantRefID AND IFNULL(d.IsDeleted, 0) = 0;
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_MerchantDocumentsInsert;
DELIMITER $$
CREATE PROCEDURE solranex_MerchantDocumentsInsert(IN MerchantRefID INT, IN FilePath TEXT, IN FileName TEXT, IN CreationDate DATETIME(3), IN LastUpdateDate DATETIME(3))
BEGIN
    INSERT INTO MerchantDocuments (MerchantRefID, FilePath, FileName, CreationDate, LastUpdateDate, IsDeleted)
    VALUES (MerchantRefID, FilePath, FileName, CreationDate, LastUpdateDate, 0);
    SELECT LAST_INSERT_ID();
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_MerchantDocumentsUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_MerchantDocumentsUpdate(IN DocumentId BIGINT, IN MerchantRefID INT, IN FilePath TEXT, IN FileName TEXT, IN LastUpdateDate DATETIME(3), IN IsDeleted TINYINT(1))
BEGIN
    UPDATE MerchantDocuments d
    SET d.MerchantRefID = MerchantRefID, d.FilePath = FilePath, d.FileName = FileName, d.LastUpdateDate = LastUpdateDate, d.IsDeleted = IsDeleted
    WHERE d.DocumentId = DocumentId;
    SELECT DocumentId;
END$$
DELIMITER ;
