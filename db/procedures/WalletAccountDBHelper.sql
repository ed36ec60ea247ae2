-- WalletAccountDBHelper
DROP PROCEDURE IF EXISTS solranex_WalletAccountSelect;
DELIMITER $$
CREATE PROCEDURE solranex_WalletAccountSelect(IN Id BIGINT)
BEGIN
    SELECT w.* FROM WalletAccounts w WHERE w.Id = Id;
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS SOLRANEX_GetWalletAccountByIdAndMerchantRefId;
DELIMITER $$
CREATE PROCEDURE SOLRANEX_GetWalletAccountByIdAndMerchantRefId(IN Id BIGINT, IN merchantRefId INT)
BEGIN
    -- The wallet account, where it is the merchant's own or that of one of its terminals.
    SELECT w.* FROM WalletAccounts w
    WHERE w.Id = Id AND (EXISTS (SELECT 1 FROM Merchants m WHERE m.MerchantRefId = merchantRefId AND m.WalletAccountId = w.Id)
        OR EXISTS (SELECT 1 FROM Terminals t JOIN TerminalMerchants tm ON tm.NodeId = t.NodeId
                   WHERE tm.MerchantRefId = merchantRefId AND t.WalletAccountId = w.Id));
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_WalletAccountSelectMobileNumber;
DELIMITER $$
CREATE PROCEDURE solranex_WalletAccountSelectMobileNumber(IN Id BIGINT)
BEGIN
    SELECT w.MobileNumber FROM WalletAccounts w WHERE w.Id = Id;
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_WalletAccountUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_WalletAccountUpdate(IN Id BIGINT, IN IsParent TINYINT(1), IN MobileNumber TEXT,
    IN IdentificationType INT, IN IdentificationNumber TEXT, IN NationalId TEXT, IN ParentMsisdn TEXT, IN IsDeleted TINYINT(1),
    IN MerchantIdTahweel TEXT, IN GovernorateId INT, IN IssuancePlaceOfficeId INT)
BEGIN
    UPDATE WalletAccounts w
    SET w.IsParent = IsParent, w.MobileNumber = MobileNumber, w.IdentificationType = IdentificationType,
        w.IdentificationNumber = IdentificationNumber, w.NationalId = NationalId, w.ParentMsisdn = ParentMsisdn,
        w.IsDeleted = IsDeleted, w.MerchantIdTahweel = MerchantIdTahweel, w.GovernorateId = GovernorateId,
        w.IssuancePlaceOfficeId = IssuancePlaceOfficeId
    WHERE w.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
