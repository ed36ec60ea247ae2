-- CountDBHelper: solranex_GetCount counts one thing, named by QueryIdentifier (the number of a
-- Framework.Definitions.CountEntities member), and returns it as Description and Count. Counts written:
--   25 BANKMERCHANTS: the merchants of bank bankId (not deleted).
-- Another number is refused with an error that names it.
DROP PROCEDURE IF EXISTS solranex_GetCount;
DELIMITER $$
CREATE PROCEDURE solranex_GetCount(IN QueryIdentifier INT, IN bankId BIGINT, IN TerminalTemplateId INT, IN DigQRNodeId INT,
    IN MerchantRefID INT, IN UserName VARCHAR(255), IN startDate DATETIME(3), IN endDate DATETIME(3), IN TerminalTypeId INT)
BEGIN
    DECLARE message VARCHAR(128);
    CASE QueryIdentifier
    WHEN 25 THEN
        SELECT 'BANKMERCHANTS' AS Description, COUNT(*) AS Count
        FROM Merchants m WHERE m.BankId = bankId AND m.IsDeleted = 0;
    ELSE
        SET message = CONCAT('solranex_GetCount: no count for QueryIdentifier ', IFNULL(QueryIdentifier, 'null'));
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = message;
    END CASE;
END$$
DELIMITER ;
