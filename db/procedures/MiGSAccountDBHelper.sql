-- MiGSAccountDBHelper
DROP PROCEDURE IF EXISTS solranex_MiGSAccountSelect;
DROP PROCEDURE IF EXISTS solranex_MiGSAccountInsert;
DROP PROCEDURE IF EXISTS solranex_MiGSAccountUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_MiGSAccountSelect(IN Id BIGINT)
BEGIN
    SELECT ga.Id, ga.AMAMerchantId, ga.AMAUser, ga.AMAPassword, ga.AMAAccessCode, ga.AMASecretHashKey,
           ga.MerchantRefId, ga.IsDeleted, ga.BankHostId
    FROM MiGSAccounts ga
    WHERE ga.Id = Id;
END$$

CREATE PROCEDURE solranex_MiGSAccountInsert(IN AMAMerchantId TEXT, IN AMAUser TEXT, IN AMAPassword TEXT,
                                            IN AMAAccessCode TEXT, IN AMASecretHashKey TEXT, IN MerchantRefID INT,
                                            IN BankHostId BIGINT)
BEGIN
    INSERT INTO MiGSAccounts (AMAMerchantId, AMAUser, AMAPassword, AMAAccessCode, AMASecretHashKey, MerchantRefId,
                              IsDeleted, BankHostId)
    VALUES (AMAMerchantId, AMAUser, AMAPassword, AMAAccessCode, AMASecretHashKey, MerchantRefID, 0,
            IFNULL(BankHostId, 0));
    SELECT LAST_INSERT_ID();
END$$

-- The account's host assignment (BankHostId) stays as it was saved.
CREATE PROCEDURE solranex_MiGSAccountUpdate(IN Id BIGINT, IN AMAMerchantId TEXT, IN AMAUser TEXT,
                                            IN AMAPassword TEXT, IN AMAAccessCode TEXT, IN AMASecretHashKey TEXT,
                                            IN MerchantRefID INT, IN IsDeleted TINYINT(1))
BEGIN
    UPDATE MiGSAccounts ga
    SET ga.AMAMerchantId = AMAMerchantId, ga.AMAUser = AMAUser, ga.AMAPassword = AMAPassword,
        ga.AMAAccessCode = AMAAccessCode, ga.AMASecretHashKey = AMASecretHashKey, ga.MerchantRefId = MerchantRefID,
        ga.IsDeleted = IFNULL(IsDeleted, 0)
    WHERE ga.Id = Id;
    SELECT Id;
END$$
DELIMITER ;

-- Merchant management
DROP PROCEDURE IF EXISTS solranex_MiGSAccountSelectByMerchantRefId;
DELIMITER $$
CREATE PROCEDURE solranex_MiGSAccountSelectByMerchantRefId(IN MerchantRefId BIGINT, IN BankId BIGINT)
BEGIN
    SELECT a.*, bh.BankId FROM MiGSAccounts a LEFT JOIN BankHosts bh ON bh.Id = a.BankHostId
    WHERE a.MerchantRefId = MerchantRefId AND IFNULL(a.IsDeleted, 0) = 0;
END$$
DELIMITER ;
