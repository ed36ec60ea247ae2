-- mVisaAccountDBHelper
DROP PROCEDURE IF EXISTS solranex_mVisaAccountSelect;
DELIMITER $$
CREATE PROCEDURE solranex_mVisaAccountSelect(IN Id BIGINT)
BEGIN
    SELECT a.* FROM mVisaAccounts a WHERE a.Id = Id;
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_mVisaAccountSelectByAccountId;
DELIMITER $$
CREATE PROCEDURE solranex_mVisaAccountSelectByAccountId(IN mVisaAccountId VARCHAR(255))
BEGIN
    SELECT a.* FROM mVisaAccounts a WHERE a.AccountId = mVisaAccountId LIMIT 1;
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_mVisaAccountIsFound;
DELIMITER $$
CREATE PROCEDURE solranex_mVisaAccountIsFound(IN AccountId VARCHAR(255))
BEGIN
    SELECT EXISTS (SELECT 1 FROM mVisaAccounts a WHERE a.AccountId = AccountId);
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_mVisaAccountInsert;
DELIMITER $$
CREATE PROCEDURE solranex_mVisaAccountInsert(IN AccountId TEXT, IN MerchantAccountId TEXT, IN IsMerchant TINYINT(1), IN mVisaRange INT, IN mVisaSequence INT, IN BankId BIGINT, IN MerchantRefId INT, IN TerminalNodeId INT, IN IsTemp TINYINT(1))
BEGIN
    INSERT INTO mVisaAccounts (AccountId, MerchantAccountId, IsMerchant, mVisaRange, mVisaSequence, BankId, MerchantRefId, TerminalNodeId, IsTemp, LastUpdateDateTime)
    VALUES (AccountId, MerchantAccountId, IsMerchant, mVisaRange, mVisaSequence, BankId, MerchantRefId, TerminalNodeId, IsTemp, NOW(3));
    SELECT LAST_INSERT_ID();
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_mVisaAccountUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_mVisaAccountUpdate(IN Id BIGINT, IN AccountId TEXT, IN MerchantAccountId TEXT, IN IsMerchant TINYINT(1), IN mVisaRange INT, IN mVisaSequence INT, IN BankId BIGINT, IN MerchantRefId INT, IN TerminalNodeId INT, IN IsTemp TINYINT(1))
BEGIN
    UPDATE mVisaAccounts a
    SET a.AccountId = AccountId, a.MerchantAccountId = MerchantAccountId, a.IsMerchant = IsMerchant, a.mVisaRange = mVisaRange, a.mVisaSequence = mVisaSequence, a.BankId = BankId, a.MerchantRefId = MerchantRefId, a.TerminalNodeId = TerminalNodeId, a.IsTemp = IsTemp, a.LastUpdateDateTime = NOW(3)
    WHERE a.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
