-- BankMDRTemplateDBHelper
DROP PROCEDURE IF EXISTS solranex_BankMDRTemplateSelectById;
DELIMITER $$
CREATE PROCEDURE solranex_BankMDRTemplateSelectById(IN Id BIGINT, IN BankId BIGINT)
BEGIN
    SELECT t.* FROM BankMDRTemplates t WHERE t.Id = Id AND t.BankId = BankId;
END$$
DELIMITER ;
