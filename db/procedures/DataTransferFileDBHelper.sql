-- DataTransferFileDbHelper
DROP PROCEDURE IF EXISTS solranex_DataTransferFileSelectByBank;
DELIMITER $$
CREATE PROCEDURE solranex_DataTransferFileSelectByBank(IN BankId BIGINT)
BEGIN
    SELECT d.* FROM DataTransferFiles d WHERE d.BankId = BankId LIMIT 1;
END$$
DELIMITER ;
