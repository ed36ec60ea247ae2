-- TahweelSchemeDBHelper
DROP PROCEDURE IF EXISTS solranex_TahweelSchemeSelectByBankId;
DELIMITER $$
CREATE PROCEDURE solranex_TahweelSchemeSelectByBankId(IN BankId BIGINT)
BEGIN
    SELECT ts.* FROM TahweelSchemes ts WHERE ts.CubeBankId = BankId LIMIT 1;
END$$
DELIMITER ;
