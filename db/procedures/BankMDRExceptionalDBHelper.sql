-- BankMDRExceptionalDBHelper
DROP PROCEDURE IF EXISTS Solranex_BankMDRExceptionalSelectByBankMDRTemplateId;
DELIMITER $$
CREATE PROCEDURE Solranex_BankMDRExceptionalSelectByBankMDRTemplateId(IN BankMDRTemplateId BIGINT, IN BankId BIGINT)
BEGIN
    SELECT e.*, t.ChanelId FROM BankMDRExceptionals e
    JOIN MDRTemplates t ON t.Id = e.MDRTemplateId
    JOIN BankMDRTemplates bt ON bt.Id = t.BankMDRTemplateId
    WHERE t.BankMDRTemplateId = BankMDRTemplateId AND bt.BankId = BankId AND IFNULL(e.IsDeleted, 0) = 0;
END$$
DELIMITER ;
