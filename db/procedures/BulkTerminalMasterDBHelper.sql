-- BulkTerminalMasterDBHelper
-- Status values are those of BulkMerchantMasterStatus; null while the file waits for the bulk worker's check.
DROP PROCEDURE IF EXISTS solranex_BulkTerminalMasterSelect;
DROP PROCEDURE IF EXISTS solranex_BulkTerminalMasterInsert;
DROP PROCEDURE IF EXISTS solranex_BulkTerminalMasterUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_BulkTerminalMasterSelect(IN Id BIGINT)
BEGIN
    SELECT m.Id, m.FileName, m.FilePath, m.Status, m.CreateDate, m.UpdateDate, m.UserId, m.BankId, m.TerminalCount
    FROM BulkTerminalMasters m WHERE m.Id = Id;
END$$

CREATE PROCEDURE solranex_BulkTerminalMasterInsert(IN FileName TEXT, IN FilePath TEXT, IN Status INT,
    IN CreateDate DATETIME(3), IN UserId INT, IN BankId BIGINT, IN TerminalCount INT)
BEGIN
    INSERT INTO BulkTerminalMasters (FileName, FilePath, Status, CreateDate, UserId, BankId, TerminalCount)
    VALUES (FileName, FilePath, Status, CreateDate, IFNULL(UserId, 0), BankId, IFNULL(TerminalCount, 0));
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_BulkTerminalMasterUpdate(IN Id BIGINT, IN Status INT, IN UpdateDate DATETIME(3))
BEGIN
    UPDATE BulkTerminalMasters m SET m.Status = Status, m.UpdateDate = UpdateDate WHERE m.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
