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
