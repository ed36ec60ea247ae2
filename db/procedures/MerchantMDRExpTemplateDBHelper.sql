-- MerchantMDRExpTemplateDBHelper
DROP PROCEDURE IF EXISTS Solranex_MerchantMDRExpTemplateByMerchantSettlementId;
DELIMITER $$
CREATE PROCEDURE Solranex_MerchantMDRExpTemplateByMerchantSettlementId(IN merchantSettlementId BIGINT, IN TerminalTypeId INT)
BEGIN
    SELECT t.* FROM MerchantMDRExpTemplates t
    WHERE t.MerchantSettlementId = merchantSettlementId AND (IFNULL(TerminalTypeId, 0) = 0 OR t.TerminalTypeId = TerminalTypeId);
END$$
DELIMITER ;
