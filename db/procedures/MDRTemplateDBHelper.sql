-- MDRTemplateDBHelper
DROP PROCEDURE IF EXISTS Solranex_MDRTemplateSelectByBankMDRTemplateId;
DELIMITER $$
CREATE PROCEDURE Solranex_MDRTemplateSelectByBankMDRTemplateId(IN BankMDRTemplateId BIGINT, IN BankId BIGINT)
BEGIN
    SELECT t.* FROM MDRTemplates t JOIN BankMDRTemplates bt ON bt.Id = t.BankMDRTemplateId
    WHERE t.BankMDRTemplateId = BankMDRTemplateId AND bt.BankId = BankId ORDER BY t.RuleOrder, t.Id;
END$$
DELIMITER ;
