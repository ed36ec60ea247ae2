-- BankHostsDBHelper
DROP PROCEDURE IF EXISTS solranex_BankHostsSelectByHostRefId;
DELIMITER $$
-- The ids of the banks that a host is assigned to.
CREATE PROCEDURE solranex_BankHostsSelectByHostRefId(IN HostRefId INT)
BEGIN
    SELECT DISTINCT bh.BankId
    FROM BankHosts bh
    WHERE bh.HostRefId = HostRefId
    ORDER BY bh.BankId;
END$$
DELIMITER ;

-- Merchant management
DROP PROCEDURE IF EXISTS solranex_BankHostsSelectMaster;
DELIMITER $$
CREATE PROCEDURE solranex_BankHostsSelectMaster(IN CommunicationMessageFormtId INT, IN BankId BIGINT)
BEGIN
    -- The bank's host of a message format (MiGS, MPGS...), the first one the bank was given.
    SELECT bh.* FROM BankHosts bh JOIN Hosts h ON h.HostRefId = bh.HostRefId
    WHERE bh.BankId = BankId AND h.CommunicationMessageFormatId = CommunicationMessageFormtId
    ORDER BY bh.Id LIMIT 1;
END$$
DELIMITER ;
