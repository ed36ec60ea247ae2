-- TokenizationAccountDBHelper
DROP PROCEDURE IF EXISTS solranex_TokenizationAccountSelect;
DELIMITER $$
CREATE PROCEDURE solranex_TokenizationAccountSelect(IN Id BIGINT)
BEGIN
    SELECT a.* FROM TokenizationAccounts a WHERE a.Id = Id;
END$$
DELIMITER ;
