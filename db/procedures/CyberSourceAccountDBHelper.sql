-- CyberSourceAccountDBHelper
DROP PROCEDURE IF EXISTS solranex_CyberSourceAccountSelect;
DROP PROCEDURE IF EXISTS solranex_CyberSourceAccountInsert;
DROP PROCEDURE IF EXISTS solranex_CyberSourceAccountUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_CyberSourceAccountSelect(IN Id BIGINT)
BEGIN
    SELECT csa.Id, csa.SecretKey, csa.KeyId, csa.MerchantId, csa.APIKey, csa.APIKeyIdentifier, csa.OrgUnitId,
           csa.FingerPrintOrgId, csa.SamsungPayServiceId, csa.Is3ds2, csa.IsIgnoreDM, csa.IsCallDMwithTxn,
           csa.IsDeleted, csa.BankHostId, csa.MerchantRefId, csa.IsSubMerchant, csa.AggregatorId,
           csa.ThirdPartyCertificationNumber
    FROM CyberSourceAccounts csa
    WHERE csa.Id = Id;
END$$

CREATE PROCEDURE solranex_CyberSourceAccountInsert(IN SecretKey TEXT, IN KeyId TEXT, IN MerchantId TEXT,
    IN APIKey TEXT, IN APIKeyIdentifier TEXT, IN OrgUnitId TEXT, IN FingerPrintOrgId TEXT,
    IN SamsungPayServiceId TEXT, IN Is3ds2 TINYINT(1), IN IsIgnoreDM TINYINT(1), IN IsCallDMwithTxn TINYINT(1),
    IN IsDeleted TINYINT(1), IN BankHostId BIGINT, IN MerchantRefId INT, IN IsSubMerchant TINYINT(1),
    IN AggregatorId TEXT, IN ThirdPartyCertificationNumber TEXT)
BEGIN
    INSERT INTO CyberSourceAccounts (SecretKey, KeyId, MerchantId, APIKey, APIKeyIdentifier, OrgUnitId,
                                     FingerPrintOrgId, SamsungPayServiceId, Is3ds2, IsIgnoreDM, IsCallDMwithTxn,
                                     IsDeleted, BankHostId, MerchantRefId, IsSubMerchant, AggregatorId,
                                     ThirdPartyCertificationNumber)
    VALUES (SecretKey, KeyId, MerchantId, APIKey, APIKeyIdentifier, OrgUnitId, FingerPrintOrgId, SamsungPayServiceId,
            IFNULL(Is3ds2, 0), IFNULL(IsIgnoreDM, 0), IFNULL(IsCallDMwithTxn, 0), IFNULL(IsDeleted, 0),
            IFNULL(BankHostId, 0), MerchantRefId, IFNULL(IsSubMerchant, 0), AggregatorId,
            ThirdPartyCertificationNumber);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_CyberSourceAccountUpdate(IN Id BIGINT, IN SecretKey TEXT, IN KeyId TEXT,
    IN MerchantId TEXT, IN APIKey TEXT, IN APIKeyIdentifier TEXT, IN OrgUnitId TEXT, IN FingerPrintOrgId TEXT,
    IN SamsungPayServiceId TEXT, IN Is3ds2 TINYINT(1), IN IsIgnoreDM TINYINT(1), IN IsCallDMwithTxn TINYINT(1),
    IN IsDeleted TINYINT(1), IN BankHostId BIGINT, IN MerchantRefId INT, IN IsSubMerchant TINYINT(1),
    IN AggregatorId TEXT, IN ThirdPartyCertificationNumber TEXT)
BEGIN
    UPDATE CyberSourceAccounts csa
    SET csa.SecretKey = SecretKey, csa.KeyId = KeyId, csa.MerchantId = MerchantId, csa.APIKey = APIKey,
        csa.APIKeyIdentifier = APIKeyIdentifier, csa.OrgUnitId = OrgUnitId, csa.FingerPrintOrgId = FingerPrintOrgId,
        csa.SamsungPayServiceId = SamsungPayServiceId, csa.Is3ds2 = IFNULL(Is3ds2, 0),
        csa.IsIgnoreDM = IFNULL(IsIgnoreDM, 0), csa.IsCallDMwithTxn = IFNULL(IsCallDMwithTxn, 0),
        csa.IsDeleted = IFNULL(IsDeleted, 0), csa.BankHostId = IFNULL(BankHostId, 0),
        csa.MerchantRefId = MerchantRefId, csa.IsSubMerchant = IFNULL(IsSubMerchant, 0),
        csa.AggregatorId = AggregatorId, csa.ThirdPartyCertificationNumber = ThirdPartyCertificationNumber
    WHERE csa.Id = Id;
    SELECT Id;
END$$
DELIMITER ;

-- Merchant management
DROP PROCEDURE IF EXISTS solranex_CyberSourceAccountSelectByMerchantRefId;
DELIMITER $$
CREATE PROCEDURE solranex_CyberSourceAccountSelectByMerchantRefId(IN MerchantRefId BIGINT, IN BankId BIGINT)
BEGIN
    SELECT a.*, bh.BankId FROM CyberSourceAccounts a LEFT JOIN BankHosts bh ON bh.Id = a.BankHostId
    WHERE a.MerchantRefId = MerchantRefId AND IFNULL(a.IsDeleted, 0) = 0;
END$$
DELIMITER ;
