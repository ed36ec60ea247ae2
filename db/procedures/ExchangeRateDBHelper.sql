-- ExchangeRateDBHelper
DROP PROCEDURE IF EXISTS solranex_ExchangeRateSelect;
DROP PROCEDURE IF EXISTS solranex_ExchangeRateSelectByCurrencyCode;
DROP PROCEDURE IF EXISTS solranex_ExchangeRateDelete;
DROP PROCEDURE IF EXISTS solranex_ExchangeRateInsert;
DROP PROCEDURE IF EXISTS solranex_ExchangeRateUpdate;
DROP PROCEDURE IF EXISTS solranex_ExchangeRateSearch;
DELIMITER $$
-- One rate by its id; every rate where Id is null.
CREATE PROCEDURE solranex_ExchangeRateSelect(IN Id BIGINT)
BEGIN
    SELECT er.Id, er.CurrencyName, er.CurrencyCode, er.Buy, er.Sell
    FROM ExchangeRates er
    WHERE Id IS NULL OR er.Id = Id
    ORDER BY er.Id;
END$$

CREATE PROCEDURE solranex_ExchangeRateSelectByCurrencyCode(IN CurrencyCode TEXT)
BEGIN
    SELECT er.Id, er.CurrencyName, er.CurrencyCode, er.Buy, er.Sell
    FROM ExchangeRates er
    WHERE er.CurrencyCode = CurrencyCode
    ORDER BY er.Id
    LIMIT 1;
END$$

CREATE PROCEDURE solranex_ExchangeRateDelete(IN Id BIGINT)
BEGIN
    DELETE er FROM ExchangeRates er WHERE er.Id = Id;
END$$

CREATE PROCEDURE solranex_ExchangeRateInsert(IN CurrencyName TEXT, IN CurrencyCode TEXT, IN Buy DECIMAL(20,4),
                                             IN Sell DECIMAL(20,4))
BEGIN
    INSERT INTO ExchangeRates (CurrencyName, CurrencyCode, Buy, Sell)
    VALUES (CurrencyName, CurrencyCode, IFNULL(Buy, 0), IFNULL(Sell, 0));
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_ExchangeRateUpdate(IN Id BIGINT, IN CurrencyName TEXT, IN CurrencyCode TEXT,
                                             IN Buy DECIMAL(20,4), IN Sell DECIMAL(20,4))
BEGIN
    UPDATE ExchangeRates er
    SET er.CurrencyName = CurrencyName, er.CurrencyCode = CurrencyCode, er.Buy = IFNULL(Buy, 0),
        er.Sell = IFNULL(Sell, 0)
    WHERE er.Id = Id;
    SELECT Id;
END$$

-- Rates whose currency code and name contain the given texts (an empty one matches all).
CREATE PROCEDURE solranex_ExchangeRateSearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
                                             IN SortDir VARCHAR(8), IN CurrencyCode TEXT, IN CurrencyName TEXT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT er.Id, er.CurrencyName, er.CurrencyCode, er.Buy, er.Sell
        FROM ExchangeRates er
        WHERE (IFNULL(CurrencyCode, '') = '' OR er.CurrencyCode LIKE CONCAT('%', CurrencyCode, '%'))
          AND (IFNULL(CurrencyName, '') = '' OR er.CurrencyName LIKE CONCAT('%', CurrencyName, '%'));
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'Id');
END$$
DELIMITER ;
