-- MerchantActivationAuditDBHelper
DROP PROCEDURE IF EXISTS solranex_MerchantActivationAuditInsert;
DELIMITER $$
CREATE PROCEDURE solranex_MerchantActivationAuditInsert(IN MerchantRefId INT, IN IsActive TINYINT(1), IN AuditDate DATETIME(3))
BEGIN
    INSERT INTO MerchantActivationAudits (MerchantRefId, IsActive, AuditDate)
    VALUES (MerchantRefId, IsActive, AuditDate);
    SELECT LAST_INSERT_ID();
END$$
DELIMITER ;
