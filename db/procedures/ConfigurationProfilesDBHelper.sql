-- ConfigurationProfilesDBHelper
DROP PROCEDURE IF EXISTS solranex_ConfigurationProfilesSelect;
DELIMITER $$
CREATE PROCEDURE solranex_ConfigurationProfilesSelect(IN Id INT)
BEGIN
    SELECT cp.* FROM ConfigurationProfiles cp WHERE cp.Id = Id;
END$$
DELIMITER ;
