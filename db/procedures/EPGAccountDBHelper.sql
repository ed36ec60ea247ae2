-- EPGAccountDBHelper
DROP PROCEDURE IF EXISTS solranex_EPGAccountSelect;
DELIMITER $$
CREATE PROCEDURE solranex_EPGAccountSelect(IN Id BIGINT)
BEGIN
    SELECT a.* FROM EPGAccounts a WHERE a.Id = Id;
END$$
DELIMITER ;
