-- TransactionLimitDBHelper: the transaction limits of merchants (Merchants.TransactionLimitId).
DROP PROCEDURE IF EXISTS solranex_TransactionLimitSelect;
DELIMITER $$
CREATE PROCEDURE solranex_TransactionLimitSelect(IN Id BIGINT)
BEGIN
    SELECT tl.* FROM TransactionLimits tl WHERE tl.Id = Id;
END$$
DELIMITER ;
