-- BulkTerminalDetailsDBHelper
-- A row of a bulk terminal file: the row (TerminalObj, JSON), the bulk worker's verdict and what became of it
-- (RecordStatus: values of BulkMerchantDetailsStatus) and the terminal id it was saved under.
DROP PROCEDURE IF EXISTS solranex_BulkTerminalDetailsSelect;
DROP PROCEDURE IF EXISTS solranex_BulkTerminalDetailsInsert;
DROP PROCEDURE IF EXISTS solranex_BulkTerminalDetailsUpdate;
DELIMITER $$
-- One row (Id), or the rows of a file (BulkTerminalMasterId) in their order; null or 0 is no filter.
CREATE PROCEDURE solranex_BulkTerminalDetailsSelect(IN Id BIGINT, IN BulkTerminalMasterId BIGINT)
BEGIN
    SELECT d.Id, d.BulkTerminalMasterId, d.TerminalObj, d.ValidationMessage, d.InsertionMessage, d.RecordStatus,
           d.CreateDate, d.UpdateDate, d.RowNum, d.TerminalID
    FROM BulkTerminalDetails d
    WHERE (IFNULL(Id, 0) = 0 OR d.Id = Id)
      AND (IFNULL(BulkTerminalMasterId, 0) = 0 OR d.BulkTerminalMasterId = BulkTerminalMasterId)
    ORDER BY d.RowNum, d.Id;
END$$

CREATE PROCEDURE solranex_BulkTerminalDetailsInsert(IN BulkTerminalMasterId BIGINT, IN TerminalObj LONGTEXT,
    IN ValidationMessage TEXT, IN RecordStatus INT, IN CreateDate DATETIME(3), IN RowNum INT)
BEGIN
    INSERT INTO BulkTerminalDetails (BulkTerminalMasterId, TerminalObj, ValidationMessage, RecordStatus, CreateDate, RowNum)
    VALUES (BulkTerminalMasterId, TerminalObj, ValidationMessage, RecordStatus, CreateDate, RowNum);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_BulkTerminalDetailsUpdate(IN Id BIGINT, IN ValidationMessage TEXT, IN InsertionMessage TEXT,
    IN RecordStatus INT, IN UpdateDate DATETIME(3), IN TerminalID DECIMAL(20,0))
BEGIN
    UPDATE BulkTerminalDetails d
    SET d.ValidationMessage = ValidationMessage, d.InsertionMessage = InsertionMessage, d.RecordStatus = RecordStatus,
        d.UpdateDate = UpdateDate, d.TerminalID = IFNULL(TerminalID, 0)
    WHERE d.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
