-- TransactionRouteDBHelper
DROP PROCEDURE IF EXISTS solranex_TransactionRouteSelect;
DROP PROCEDURE IF EXISTS solranex_TransactionRouteDelete;
DROP PROCEDURE IF EXISTS solranex_TransactionRouteDeleteByBankIdAndHostRefId;
DROP PROCEDURE IF EXISTS solranex_TransactionRouteInsert;
DROP PROCEDURE IF EXISTS solranex_TransactionRouteUpdate;
DROP PROCEDURE IF EXISTS solranex_TransactionRouteSearch;
DELIMITER $$
-- One route by its id; every route where Id is null.
CREATE PROCEDURE solranex_TransactionRouteSelect(IN Id BIGINT)
BEGIN
    SELECT tr.Id, tr.BankId, tr.HostRefId, tr.Bin
    FROM TransactionRoutes tr
    WHERE Id IS NULL OR tr.Id = Id
    ORDER BY tr.Id;
END$$

CREATE PROCEDURE solranex_TransactionRouteDelete(IN Id BIGINT)
BEGIN
    DELETE tr FROM TransactionRoutes tr WHERE tr.Id = Id;
END$$

-- The routes of a bank to a host (a host whose BINs change drops them).
CREATE PROCEDURE solranex_TransactionRouteDeleteByBankIdAndHostRefId(IN BankId BIGINT, IN HostRefId INT)
BEGIN
    DELETE tr FROM TransactionRoutes tr WHERE tr.BankId = BankId AND tr.HostRefId = HostRefId;
END$$

CREATE PROCEDURE solranex_TransactionRouteInsert(IN BankId BIGINT, IN HostRefId INT, IN Bin TEXT)
BEGIN
    INSERT INTO TransactionRoutes (BankId, HostRefId, Bin) VALUES (BankId, HostRefId, Bin);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_TransactionRouteUpdate(IN Id BIGINT, IN BankId BIGINT, IN HostRefId INT, IN Bin TEXT)
BEGIN
    UPDATE TransactionRoutes tr
    SET tr.BankId = BankId, tr.HostRefId = HostRefId, tr.Bin = Bin
    WHERE tr.Id = Id;
    SELECT Id;
END$$

-- Routes with their bank and host. Each filter left empty (null or 0) matches all: BankId; HostRefId; Bin, which
-- matches the whole BIN (a BIN routed for a bank is found exactly); merchantRefId, the routes of that merchant's bank.
CREATE PROCEDURE solranex_TransactionRouteSearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
                                                 IN SortDir VARCHAR(8), IN BankId BIGINT, IN HostRefId INT,
                                                 IN Bin TEXT, IN merchantRefId INT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT tr.Id, tr.BankId, tr.HostRefId, tr.Bin, b.Name AS BankName, b.Code AS BankCode, h.HostName,
               h.ServerIp1 AS ServerIP1, CAST(h.ServerPort1 AS CHAR) AS ServerPort1, h.ServerIp2 AS ServerIP2,
               CAST(h.ServerPort2 AS CHAR) AS ServerPort2, h.HostId
        FROM TransactionRoutes tr
             LEFT JOIN Banks b ON b.Id = tr.BankId
             LEFT JOIN Hosts h ON h.HostRefId = tr.HostRefId
        WHERE (IFNULL(BankId, 0) = 0 OR tr.BankId = BankId)
          AND (IFNULL(HostRefId, 0) = 0 OR tr.HostRefId = HostRefId)
          AND (IFNULL(Bin, '') = '' OR tr.Bin = Bin)
          AND (IFNULL(merchantRefId, 0) = 0
               OR tr.BankId = (SELECT m.BankId FROM Merchants m WHERE m.MerchantRefId = merchantRefId));
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'Id');
END$$
DELIMITER ;
