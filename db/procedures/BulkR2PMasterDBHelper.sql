-- BulkR2PMasterDBHelper
DROP PROCEDURE IF EXISTS solranex_BulkR2PMasterSelect;
DELIMITER $$
CREATE PROCEDURE solranex_BulkR2PMasterSelect(IN Id BIGINT)
BEGIN
    SELECT m.* FROM BulkR2PMasters m WHERE m.Id = Id;
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_BulkR2PMasterInsert;
DELIMITER $$
CREATE PROCEDURE solranex_BulkR2PMasterInsert(IN FileName TEXT, IN FilePath TEXT, IN Status TEXT, IN CreateDate DATETIME(3), IN UserId INT, IN MerchantRefId INT, IN R2PCount INT)
BEGIN
    INSERT INTO BulkR2PMasters (FileName, FilePath, Status, CreateDate, UserId, MerchantRefId, R2PCount)
    VALUES (FileName, FilePath, Status, CreateDate, UserId, MerchantRefId, R2PCount);
    SELECT LAST_INSERT_ID();
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_BulkR2PMasterUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_BulkR2PMasterUpdate(IN Id BIGINT, IN Status TEXT, IN UpdateDate DATETIME(3))
BEGIN
    UPDATE BulkR2PMasters t
    SET t.Status = Status,
        t.UpdateDate = UpdateDate
    WHERE t.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
