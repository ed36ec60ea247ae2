-- MasterVisaAccountDBHelper
DROP PROCEDURE IF EXISTS solranex_MasterVisaccountSelect;
DELIMITER $$
CREATE PROCEDURE solranex_MasterVisaccountSelect(IN Id BIGINT)
BEGIN
    SELECT a.* FROM MasterVisaAccounts a WHERE a.Id = Id;
END$$
DELIMITER ;
