-- MomoPayAccountDbHelper
DROP PROCEDURE IF EXISTS solranex_MomoPayAccountSelect;
DELIMITER $$
CREATE PROCEDURE solranex_MomoPayAccountSelect(IN Id BIGINT)
BEGIN
    SELECT a.* FROM MoMoPayAccounts a WHERE a.Id = Id;
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_GetIsMasterOrIsDeliveryOrIsLogisticFeesMerchantsInBank;
DELIMITER $$
CREATE PROCEDURE solranex_GetIsMasterOrIsDeliveryOrIsLogisticFeesMerchantsInBank(IN BankId BIGINT)
BEGIN
    -- The MoMo Pay accounts of the bank's merchants that hold one of the roles a bank has once.
    SELECT a.* FROM MoMoPayAccounts a JOIN Merchants m ON m.MomoPayAccountId = a.Id
    WHERE m.BankId = BankId AND m.IsDeleted = 0
      AND (a.IsMaster = 1 OR a.IsDelivery = 1 OR a.IsCommission = 1 OR a.IsLogisticFees = 1 OR a.EnableMomoQRGenerator = 1);
END$$
DELIMITER ;
