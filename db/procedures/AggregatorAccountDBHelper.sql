-- AggregatorAccountDBHelper
DROP PROCEDURE IF EXISTS solranex_AggregatorAccountSelect;
DELIMITER $$
CREATE PROCEDURE solranex_AggregatorAccountSelect(IN Id BIGINT)
BEGIN
    SELECT a.* FROM AggregatorAccounts a WHERE a.Id = Id;
END$$
DELIMITER ;
