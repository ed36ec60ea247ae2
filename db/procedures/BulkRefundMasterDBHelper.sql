-- BulkRefundMasterDBHelper
DROP PROCEDURE IF EXISTS solranex_BulkRefundMasterSelect;
DELIMITER $$
CREATE PROCEDURE solranex_BulkRefundMasterSelect(IN Id BIGINT)
BEGIN
    SELECT m.* FROM BulkRefundMasters m WHERE m.Id = Id;
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_BulkRefundMasterInsert;
DELIMITER $$
CREATE PROCEDURE solranex_BulkRefundMasterInsert(IN FileName TEXT, IN FilePath TEXT, IN Status TEXT, IN CreateDate DATETIME(3), IN UserId INT, IN BankId BIGINT, IN Count INT)
BEGIN
    INSERT INTO BulkRefundMasters (FileName, FilePath, Status, CreateDate, UserId, BankId, Count)
    VALUES (FileName, FilePath, Status, CreateDate, UserId, BankId, Count);
    SELECT LAST_INSERT_ID();
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_BulkRefundMasterUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_BulkRefundMasterUpdate(IN Id BIGINT, IN Status TEXT, IN UpdateDate DATETIME(3))
BEGIN
    UPDATE BulkRefundMasters t
    SET t.Status = Status,
        t.UpdateDate = UpdateDate
    WHERE t.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
