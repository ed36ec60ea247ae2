-- WalletAccountDBHelper: the wallet accounts of merchants and terminals at the PWMS wallet host.
DROP PROCEDURE IF EXISTS solranex_WalletAccountSelect;
DROP PROCEDURE IF EXISTS solranex_WalletAccountUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_WalletAccountSelect(IN Id BIGINT)
BEGIN
    SELECT wa.* FROM WalletAccounts wa WHERE wa.Id = Id;
END$$

CREATE PROCEDURE solranex_WalletAccountUpdate(IN Id BIGINT, IN IsParent TINYINT(1), IN MobileNumber TEXT,
    IN IdentificationType INT, IN IdentificationNumber TEXT, IN NationalId TEXT, IN ParentMsisdn TEXT, IN IsDeleted TINYINT(1),
    IN MerchantIdTahweel TEXT, IN GovernorateId INT, IN IssuancePlaceOfficeId INT)
BEGIN
    UPDATE WalletAccounts wa
    SET wa.IsParent = IsParent, wa.MobileNumber = MobileNumber, wa.IdentificationType = IdentificationType,
        wa.IdentificationNumber = IdentificationNumber, wa.NationalId = NationalId, wa.ParentMsisdn = ParentMsisdn,
        wa.IsDeleted = IsDeleted, wa.MerchantIdTahweel = MerchantIdTahweel, wa.GovernorateId = GovernorateId,
        wa.IssuancePlaceOfficeId = IssuancePlaceOfficeId
    WHERE wa.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
