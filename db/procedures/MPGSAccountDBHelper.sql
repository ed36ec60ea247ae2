-- MPGSAccountDBHelper
DROP PROCEDURE IF EXISTS solranex_MPGSAccountSelect;
DROP PROCEDURE IF EXISTS solranex_MPGSAccountInsert;
DROP PROCEDURE IF EXISTS solranex_MPGSAccountUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_MPGSAccountSelect(IN Id BIGINT)
BEGIN
    SELECT pa.Id, pa.UserName, pa.Password, pa.URL, pa.MerchantName, pa.MerchantRefId, pa.IsDeleted, pa.BankHostId,
           pa.IsSubMerchant
    FROM MPGSAccounts pa
    WHERE pa.Id = Id;
END$$

CREATE PROCEDURE solranex_MPGSAccountInsert(IN UserName TEXT, IN Password TEXT, IN URL TEXT, IN MerchantName TEXT,
                                            IN MerchantRefID INT, IN BankHostId BIGINT, IN IsSubMerchant TINYINT(1))
BEGIN
    INSERT INTO MPGSAccounts (UserName, Password, URL, MerchantName, MerchantRefId, IsDeleted, BankHostId, IsSubMerchant)
    VALUES (UserName, Password, URL, MerchantName, MerchantRefID, 0, IFNULL(BankHostId, 0), IsSubMerchant);
    SELECT LAST_INSERT_ID();
END$$

-- The account's host assignment (BankHostId) stays as it was saved.
CREATE PROCEDURE solranex_MPGSAccountUpdate(IN Id BIGINT, IN UserName TEXT, IN Password TEXT, IN URL TEXT,
                                            IN MerchantName TEXT, IN MerchantRefID INT, IN IsDeleted TINYINT(1),
                                            IN IsSubMerchant TINYINT(1))
BEGIN
    UPDATE MPGSAccounts pa
    SET pa.UserName = UserName, pa.Password = Password, pa.URL = URL, pa.MerchantName = MerchantName,
        pa.MerchantRefId = MerchantRefID, pa.IsDeleted = IFNULL(IsDeleted, 0), pa.IsSubMerchant = IsSubMerchant
    WHERE pa.Id = Id;
    SELECT Id;
END$$
DELIMITER ;

-- Merchant management
DROP PROCEDURE IF EXISTS solranex_MPGSAccountSelectByMerchantRefId;
DELIMITER $$
CREATE PROCEDURE solranex_MPGSAccountSelectByMerchantRefId(IN MerchantRefId BIGINT, IN BankId BIGINT)
BEGIN
    SELECT a.*, bh.BankId, bh.HostRefId, h.HostName FROM MPGSAccounts a LEFT JOIN BankHosts bh ON bh.Id = a.BankHostId
        LEFT JOIN Hosts h ON h.HostRefId = bh.HostRefId
    WHERE a.MerchantRefId = MerchantRefId AND IFNULL(a.IsDeleted, 0) = 0;
END$$
DELIMITER ;

-- Terminal (Cube) jobs: the merchant's account at a host (the one of its bank's host, where HostRefId is given).
DROP PROCEDURE IF EXISTS solranex_MPGSAccountSelectByMerchantRefId_Trxn;
DELIMITER $$
CREATE PROCEDURE solranex_MPGSAccountSelectByMerchantRefId_Trxn(IN MerchantRefId BIGINT, IN BankId BIGINT, IN HostRefId BIGINT)
BEGIN
    SELECT a.*, bh.BankId, bh.HostRefId, h.HostName FROM MPGSAccounts a JOIN BankHosts bh ON bh.Id = a.BankHostId
        LEFT JOIN Hosts h ON h.HostRefId = bh.HostRefId
    WHERE a.MerchantRefId = MerchantRefId AND IFNULL(a.IsDeleted, 0) = 0 AND bh.BankId = BankId
      AND (HostRefId IS NULL OR bh.HostRefId = HostRefId)
    ORDER BY a.Id DESC LIMIT 1;
END$$
DELIMITER ;
