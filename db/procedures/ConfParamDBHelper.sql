-- ConfParamDBHelper: configuration parameters, system-wide (BankId null) or per bank.
DROP PROCEDURE IF EXISTS solranex_ConfParameterSelect;
DROP PROCEDURE IF EXISTS solranex_ConfParameterSelectByparamKey;
DROP PROCEDURE IF EXISTS solranex_ConfParameterInsert;
DROP PROCEDURE IF EXISTS solranex_ConfParameterUpdate;
DROP PROCEDURE IF EXISTS solranex_ConfParameterSearch;
DROP PROCEDURE IF EXISTS solranex_ConfParameterUpdate_MerchantIdsRange;
DELIMITER $$
-- One parameter by Id, or all parameters when Id is null.
CREATE PROCEDURE solranex_ConfParameterSelect(IN Id BIGINT)
BEGIN
    SELECT cp.* FROM ConfParameters cp WHERE Id IS NULL OR cp.Id = Id ORDER BY cp.Id;
END$$

-- The parameter with key paramKey of bank id (id 0 or null: the system-wide parameter).
CREATE PROCEDURE solranex_ConfParameterSelectByparamKey(IN id BIGINT, IN paramKey VARCHAR(255))
BEGIN
    SELECT cp.* FROM ConfParameters cp
    WHERE cp.ParamKey = paramKey AND IFNULL(cp.BankId, 0) = IFNULL(id, 0)
    ORDER BY cp.Id
    LIMIT 1;
END$$

CREATE PROCEDURE solranex_ConfParameterInsert(IN BankId BIGINT, IN ParamKey TEXT, IN ParamValue TEXT, IN IsSystem TINYINT(1),
                                              IN IsEncrypted TINYINT(1), IN Description TEXT)
BEGIN
    INSERT INTO ConfParameters (BankId, ParamKey, ParamValue, IsSystem, IsEncrypted, Description)
    VALUES (NULLIF(BankId, 0), ParamKey, ParamValue, IFNULL(IsSystem, 0), IFNULL(IsEncrypted, 0), Description);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_ConfParameterUpdate(IN Id BIGINT, IN BankId BIGINT, IN ParamKey TEXT, IN ParamValue TEXT,
                                              IN IsSystem TINYINT(1), IN IsEncrypted TINYINT(1), IN Description TEXT)
BEGIN
    UPDATE ConfParameters cp
    SET cp.BankId = NULLIF(BankId, 0), cp.ParamKey = ParamKey, cp.ParamValue = ParamValue,
        cp.IsSystem = IFNULL(IsSystem, 0), cp.IsEncrypted = IFNULL(IsEncrypted, 0), cp.Description = Description
    WHERE cp.Id = Id;
    SELECT Id;
END$$

-- Parameters whose key and value contain the given texts; SystemConfig picks system (or other) parameters;
-- BankId 0 takes every bank's and the system-wide ones. One page of them, with the bank's name.
CREATE PROCEDURE solranex_ConfParameterSearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
    IN SortDir VARCHAR(8), IN ParamKey VARCHAR(255), IN ParamValue VARCHAR(1000), IN SystemConfig TINYINT(1), IN BankId BIGINT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT cp.*, b.Name AS BankName
        FROM ConfParameters cp LEFT JOIN Banks b ON b.Id = cp.BankId
        WHERE (IFNULL(ParamKey, '') = '' OR cp.ParamKey LIKE CONCAT('%', ParamKey, '%'))
          AND (IFNULL(ParamValue, '') = '' OR cp.ParamValue LIKE CONCAT('%', ParamValue, '%'))
          AND (SystemConfig IS NULL OR cp.IsSystem = SystemConfig)
          AND (IFNULL(BankId, 0) = 0 OR cp.BankId = BankId);
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'Id');
END$$

-- Gives the bank its merchant id range: the parameters MerchantIdsFrom and MerchantIdsTo that the bank does not
-- have yet are copied from the system-wide ones (BankId null).
CREATE PROCEDURE solranex_ConfParameterUpdate_MerchantIdsRange(IN bankId BIGINT)
BEGIN
    INSERT INTO ConfParameters (BankId, ParamKey, ParamValue, IsSystem, IsEncrypted, Description)
    SELECT bankId, sp.ParamKey, sp.ParamValue, sp.IsSystem, sp.IsEncrypted, sp.Description
    FROM ConfParameters sp
    WHERE sp.BankId IS NULL AND sp.ParamKey IN ('MerchantIdsFrom', 'MerchantIdsTo')
      AND NOT EXISTS (SELECT 1 FROM ConfParameters bp WHERE bp.BankId = bankId AND bp.ParamKey = sp.ParamKey);
END$$
DELIMITER ;
