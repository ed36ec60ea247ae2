-- CountDBHelper: solranex_GetCount counts one thing, named by QueryIdentifier (the number of a
-- Framework.Definitions.CountEntities member), and returns it as Description and Count. Counts written:
--   24 TerminalCount: the terminals of merchant MerchantRefID (not deleted), of type TerminalTypeId where given.
--   25 BANKMERCHANTS: the merchants of bank bankId (not deleted).
--   26 DigitalQR: the terminals paid through the digital QR terminal DigQRNodeId (not deleted).
--   27 MerchantCountByMVisaAccount: the merchants that share the mVisa account of merchant MerchantRefID.
-- Another number is refused with an error that names it.
DROP PROCEDURE IF EXISTS solranex_GetCount;
DELIMITER $$
CREATE PROCEDURE solranex_GetCount(IN QueryIdentifier INT, IN bankId BIGINT, IN TerminalTemplateId INT, IN DigQRNodeId INT,
    IN MerchantRefID INT, IN UserName VARCHAR(255), IN startDate DATETIME(3), IN endDate DATETIME(3), IN TerminalTypeId INT)
BEGIN
    DECLARE message VARCHAR(128);
    CASE QueryIdentifier
    WHEN 24 THEN
        SELECT 'TerminalCount' AS Description, COUNT(*) AS Count
        FROM Terminals t JOIN TerminalMerchants tm ON tm.NodeId = t.NodeId
        WHERE tm.MerchantRefId = MerchantRefID AND t.IsDeleted = 0
          AND (IFNULL(TerminalTypeId, 0) = 0 OR t.TerminalTypeId = TerminalTypeId);
    WHEN 26 THEN
        SELECT 'DigitalQR' AS Description, COUNT(*) AS Count
        FROM Terminals t WHERE t.DigQRNodeId = DigQRNodeId AND t.IsDeleted = 0;
    WHEN 27 THEN
        SELECT 'MerchantCountByMVisaAccount' AS Description, COUNT(*) AS Count
        FROM Merchants m JOIN Merchants own ON own.mVisaAccountId = m.mVisaAccountId
        WHERE own.MerchantRefId = MerchantRefID AND m.IsDeleted = 0;
    WHEN 25 THEN
        SELECT 'BANKMERCHANTS' AS Description, COUNT(*) AS Count
        FROM Merchants m WHERE m.BankId = bankId AND m.IsDeleted = 0;
    ELSE
        SET message = CONCAT('solranex_GetCount: no count for QueryIdentifier ', IFNULL(QueryIdentifier, 'null'));
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = message;
    END CASE;
END$$
DELIMITER ;
