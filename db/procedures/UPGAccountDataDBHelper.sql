-- UPGAccountDataDBHelper
DROP PROCEDURE IF EXISTS solranex_GetMerchantByUPGMerchantId;
DELIMITER $$
CREATE PROCEDURE solranex_GetMerchantByUPGMerchantId(IN UPGMerchantId VARCHAR(64))
BEGIN
    SELECT m.* FROM Merchants m JOIN UPGAccountDatas u ON u.Id = m.UPGAccountId
    WHERE u.UPGMerchantId = UPGMerchantId AND m.IsDeleted = 0 LIMIT 1;
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_UPGAccountDataSelectById;
DELIMITER $$
CREATE PROCEDURE solranex_UPGAccountDataSelectById(IN Id BIGINT)
BEGIN
    SELECT u.* FROM UPGAccountDatas u WHERE u.Id = Id;
END$$
DELIMITER ;
