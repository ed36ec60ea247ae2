-- MerchantMDRExceptionalDBHelper
DROP PROCEDURE IF EXISTS Solranex_MerchantMDRExceptionalDelete;
DELIMITER $$
CREATE PROCEDURE Solranex_MerchantMDRExceptionalDelete(IN MerchantSettelmentId BIGINT)
BEGIN
    -- The exceptional MDRs of a settlement and their templates; the merchant's save writes them anew.
    DELETE e FROM MerchantMDRExceptionals e JOIN MerchantMDRExpTemplates t ON t.Id = e.MerchantMDRExpTemplateId
    WHERE t.MerchantSettlementId = MerchantSettelmentId;
    DELETE t FROM MerchantMDRExpTemplates t WHERE t.MerchantSettlementId = MerchantSettelmentId;
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS Solranex_MerchantMDRExceptionalByMerchantSettlementId;
DELIMITER $$
CREATE PROCEDURE Solranex_MerchantMDRExceptionalByMerchantSettlementId(IN MerchantSettlementId BIGINT, IN TerminalTypeId INT)
BEGIN
    SELECT e.*, t.ChanelId, t.IsBinRule, t.IsSeasonalRule, t.IsAmountRule, t.IsMIDRule, t.IsMCCRule, t.IsInstallment, t.RuleOrder
    FROM MerchantMDRExceptionals e JOIN MerchantMDRExpTemplates t ON t.Id = e.MerchantMDRExpTemplateId
    WHERE t.MerchantSettlementId = MerchantSettlementId AND IFNULL(e.IsDeleted, 0) = 0
      AND (IFNULL(TerminalTypeId, 0) = 0 OR e.TerminalTypeId = TerminalTypeId);
END$$
DELIMITER ;
