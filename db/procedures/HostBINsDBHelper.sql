-- HostBINsDBHelper
DROP PROCEDURE IF EXISTS solranex_HostBINsSelectByHostRefId;
DROP PROCEDURE IF EXISTS solranex_HostBINsSelectAll;
DROP PROCEDURE IF EXISTS solranex_HostBINsDelete;
DROP PROCEDURE IF EXISTS solranex_HostBINsInsert;
DROP PROCEDURE IF EXISTS solranex_HostBINsUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_HostBINsSelectByHostRefId(IN HostRefID INT)
BEGIN
    SELECT hb.Id, hb.HostRefID, hb.BIN, hb.CreateDate
    FROM HostBINs hb
    WHERE hb.HostRefID = HostRefID
    ORDER BY hb.BIN;
END$$

CREATE PROCEDURE solranex_HostBINsSelectAll()
BEGIN
    SELECT hb.Id, hb.HostRefID, hb.BIN, hb.CreateDate
    FROM HostBINs hb
    ORDER BY hb.HostRefID, hb.BIN;
END$$

CREATE PROCEDURE solranex_HostBINsDelete(IN Id BIGINT)
BEGIN
    DELETE hb FROM HostBINs hb WHERE hb.Id = Id;
END$$

CREATE PROCEDURE solranex_HostBINsInsert(IN HostRefID INT, IN BIN INT, IN CreateDate DATETIME(3))
BEGIN
    INSERT INTO HostBINs (HostRefID, BIN, CreateDate) VALUES (HostRefID, BIN, CreateDate);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_HostBINsUpdate(IN Id BIGINT, IN HostRefID INT, IN BIN INT)
BEGIN
    UPDATE HostBINs hb SET hb.HostRefID = HostRefID, hb.BIN = BIN WHERE hb.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
