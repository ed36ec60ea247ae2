-- BulkMerchantMasterDBHelper
DROP PROCEDURE IF EXISTS solranex_BulkMerchantMasterSelect;
DELIMITER $$
CREATE PROCEDURE solranex_BulkMerchantMasterSelect(IN Id BIGINT)
BEGIN
    SELECT m.* FROM BulkMerchantMasters m WHERE m.Id = Id;
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_BulkMerchantMasterInsert;
DELIMITER $$
CREATE PROCEDURE solranex_BulkMerchantMasterInsert(IN FileName TEXT, IN FilePath TEXT, IN Status TEXT, IN CreateDate DATETIME(3), IN UserId INT, IN BankId BIGINT, IN MerchantCount INT)
BEGIN
    INSERT INTO BulkMerchantMasters (FileName, FilePath, Status, CreateDate, UserId, BankId, MerchantCount)
    VALUES (FileName, FilePath, Status, CreateDate, UserId, BankId, MerchantCount);
    SELECT LAST_INSERT_ID();
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_BulkMerchantMasterUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_BulkMerchantMasterUpdate(IN Id BIGINT, IN Status TEXT, IN UpdateDate DATETIME(3))
BEGIN
    UPDATE BulkMerchantMasters t
    SET t.Status = Status,
        t.UpdateDate = UpdateDate
    WHERE t.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
