-- BankDBHelper
DROP PROCEDURE IF EXISTS solranex_BankSelect;
DROP PROCEDURE IF EXISTS solranex_BankSelectByName;
DROP PROCEDURE IF EXISTS solranex_BankSelectByCode;
DROP PROCEDURE IF EXISTS solranex_BankSearch;
DROP PROCEDURE IF EXISTS solranex_BankInsert;
DROP PROCEDURE IF EXISTS solranex_BankUpdate;
DELIMITER $$
-- One bank by Id, or all banks when Id is null.
CREATE PROCEDURE solranex_BankSelect(IN Id BIGINT)
BEGIN
    SELECT b.* FROM Banks b WHERE Id IS NULL OR b.Id = Id ORDER BY b.Id;
END$$

CREATE PROCEDURE solranex_BankSelectByName(IN bankName VARCHAR(255))
BEGIN
    SELECT b.* FROM Banks b WHERE b.Name = bankName ORDER BY b.Id LIMIT 1;
END$$

CREATE PROCEDURE solranex_BankSelectByCode(IN bankCode VARCHAR(255))
BEGIN
    SELECT b.* FROM Banks b WHERE b.Code = bankCode ORDER BY b.Id LIMIT 1;
END$$

-- Banks whose code and name contain the given text (an empty one matches all), one page of them.
CREATE PROCEDURE solranex_BankSearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128), IN SortDir VARCHAR(8),
                                     IN Code VARCHAR(255), IN Name VARCHAR(255))
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT b.Id, b.Code, b.Name, b.IsActive, b.InsertionDate, b.UpdateDate, b.HostsOrder, b.LastSettCycleDate,
               b.LastSettCycleNum, b.IsmVisa
        FROM Banks b
        WHERE (IFNULL(Code, '') = '' OR b.Code LIKE CONCAT('%', Code, '%'))
          AND (IFNULL(Name, '') = '' OR b.Name LIKE CONCAT('%', Name, '%'));
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'Id');
END$$

CREATE PROCEDURE solranex_BankInsert(IN Code TEXT, IN Name TEXT, IN IsActive TINYINT(1), IN InsertionDate DATETIME(3),
    IN UpdateDate DATETIME(3), IN Logo LONGBLOB, IN MonoLogo LONGBLOB, IN LastSettCycleNum INT, IN LastSettCycleDate DATETIME(3))
BEGIN
    INSERT INTO Banks (Code, Name, IsActive, InsertionDate, UpdateDate, Logo, MonoLogo, LastSettCycleNum, LastSettCycleDate)
    VALUES (Code, Name, IsActive, InsertionDate, UpdateDate, Logo, MonoLogo, LastSettCycleNum, LastSettCycleDate);
    SELECT LAST_INSERT_ID();
END$$

-- HostsOrder and IsmVisa are not passed and keep their values.
CREATE PROCEDURE solranex_BankUpdate(IN Id BIGINT, IN Code TEXT, IN Name TEXT, IN IsActive TINYINT(1), IN InsertionDate DATETIME(3),
    IN UpdateDate DATETIME(3), IN Logo LONGBLOB, IN MonoLogo LONGBLOB, IN LastSettCycleNum INT, IN LastSettCycleDate DATETIME(3))
BEGIN
    UPDATE Banks b
    SET b.Code = Code, b.Name = Name, b.IsActive = IsActive, b.InsertionDate = InsertionDate, b.UpdateDate = UpdateDate,
        b.Logo = Logo, b.MonoLogo = MonoLogo, b.LastSettCycleNum = LastSettCycleNum, b.LastSettCycleDate = LastSettCycleDate
    WHERE b.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
