-- TahweelSchemeDBHelper: the Tahweel (wallet) schemes of the banks at the PWMS wallet host.
DROP PROCEDURE IF EXISTS solranex_TahweelSchemeSelect;
DELIMITER $$
CREATE PROCEDURE solranex_TahweelSchemeSelect(IN Id BIGINT)
BEGIN
    SELECT ts.* FROM TahweelSchemes ts WHERE ts.Id = Id;
END$$
DELIMITER ;
