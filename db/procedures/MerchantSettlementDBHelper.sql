-- MerchantSettlementDBHelper: a merchant's settlement account (MerchantSettlements; Merchants.SettlementId).
DROP PROCEDURE IF EXISTS solranex_MerchantSettlementSelect;
DELIMITER $$
CREATE PROCEDURE solranex_MerchantSettlementSelect(IN Id BIGINT)
BEGIN
    SELECT ms.* FROM MerchantSettlements ms WHERE ms.Id = Id;
END$$
DELIMITER ;
