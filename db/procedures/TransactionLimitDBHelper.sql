-- TransactionLimitDBHelper
DROP PROCEDURE IF EXISTS solranex_TransactionLimitSelect;
DELIMITER $$
CREATE PROCEDURE solranex_TransactionLimitSelect(IN Id BIGINT)
BEGIN
    SELECT l.* FROM TransactionLimits l WHERE l.Id = Id;
END$$
DELIMITER ;
