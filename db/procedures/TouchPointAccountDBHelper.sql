-- TouchPointAccountDBHelper
DROP PROCEDURE IF EXISTS solranex_TouchPointAccountSelect;
DELIMITER $$
CREATE PROCEDURE solranex_TouchPointAccountSelect(IN Id BIGINT)
BEGIN
    SELECT a.* FROM TouchPointAccounts a WHERE a.Id = Id;
END$$
DELIMITER ;
