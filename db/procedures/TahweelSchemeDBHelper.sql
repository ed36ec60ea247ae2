-- TahweelSchemeDBHelper: the Tahweel (wallet) schemes of the banks at the PWMS wallet host.
DROP PROCEDURE IF EXISTS solranex_TahweelSchemeSelect;
DROP PROCEDURE IF EXISTS solranex_TahweelSchemeSelectByBankId;
DELIMITER $$
CREATE PROCEDURE solranex_TahweelSchemeSelect(IN Id BIGINT)
BEGIN
    SELECT ts.* FROM TahweelSchemes ts WHERE ts.Id = Id;
END$$

CREATE PROCEDURE solranex_TahweelSchemeSelectByBankId(IN BankId BIGINT)
BEGIN
    SELECT ts.* FROM TahweelSchemes ts WHERE ts.CubeBankId = BankId LIMIT 1;
END$$
DELIMITER ;
