-- SystemPrefrencesDBHelper
DROP PROCEDURE IF EXISTS solranex_SystemPrefrencesSelect;
DROP PROCEDURE IF EXISTS solranex_SystemPrefrencesInsert;
DROP PROCEDURE IF EXISTS solranex_SystemPrefrencesUpdate;
DELIMITER $$
-- The preferences of a bank (BankId null: those of no bank); Id, when given, picks one row.
CREATE PROCEDURE solranex_SystemPrefrencesSelect(IN Id INT, IN BankId BIGINT)
BEGIN
    SELECT sp.Id, sp.ActivityTransactionThreshold, sp.ActivityIsCount, sp.DateFrom, sp.DateTo, sp.BankId
    FROM SystemPrefrences sp
    WHERE (Id IS NULL OR sp.Id = Id) AND sp.BankId <=> BankId
    ORDER BY sp.Id;
END$$

CREATE PROCEDURE solranex_SystemPrefrencesInsert(IN ActivityTransactionThreshold DECIMAL(20,4), IN ActivityIsCount TINYINT(1),
    IN DateFrom DATETIME(3), IN DateTO DATETIME(3), IN BankId BIGINT)
BEGIN
    INSERT INTO SystemPrefrences (ActivityTransactionThreshold, ActivityIsCount, DateFrom, DateTo, BankId)
    VALUES (IFNULL(ActivityTransactionThreshold, 0), IFNULL(ActivityIsCount, 0), DateFrom, DateTO, BankId);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_SystemPrefrencesUpdate(IN Id INT, IN ActivityTransactionThreshold DECIMAL(20,4),
    IN ActivityIsCount TINYINT(1), IN DateFrom DATETIME(3), IN DateTO DATETIME(3), IN BankId BIGINT)
BEGIN
    UPDATE SystemPrefrences sp
    SET sp.ActivityTransactionThreshold = IFNULL(ActivityTransactionThreshold, 0), sp.ActivityIsCount = IFNULL(ActivityIsCount, 0),
        sp.DateFrom = DateFrom, sp.DateTo = DateTO, sp.BankId = BankId
    WHERE sp.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
