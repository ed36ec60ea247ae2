-- BankBinOnusDBHelper
DROP PROCEDURE IF EXISTS solranex_BankOnusBinSelectByBankId;
DELIMITER $$
CREATE PROCEDURE solranex_BankOnusBinSelectByBankId(IN BankId BIGINT)
BEGIN
    SELECT b.* FROM BankOnusBins b WHERE b.BankId = BankId AND b.IsDeleted = 0;
END$$
DELIMITER ;
