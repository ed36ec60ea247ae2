-- The reference data that CacheManager loads: CurrencyDBHelper, StateDBHelper, CountryDBHelper,
-- TransactionTypeLookupDBHelper, TransactionResponseCodeDBHelper, MerchantCategoryCodeDBHelper,
-- IssuancePlaceOfficeDBHelper, ActionCodeMadaDBHelper and BankConfigurationDBHelper.
DROP PROCEDURE IF EXISTS solranex_CurrencySelect;
DROP PROCEDURE IF EXISTS solranex_CountryStateSelect;
DROP PROCEDURE IF EXISTS solranex_CountrySelect;
DROP PROCEDURE IF EXISTS solranex_GetTransactionTypes;
DROP PROCEDURE IF EXISTS solranex_TransactionResponseCodeSelect;
DROP PROCEDURE IF EXISTS solranex_TransactionResponseCodeInsert;
DROP PROCEDURE IF EXISTS solranex_TransactionResponseCodeUpdate;
DROP PROCEDURE IF EXISTS solranex_MerchantCategoryCodeSelect;
DROP PROCEDURE IF EXISTS solranex_MerchantCategoryCodeInsert;
DROP PROCEDURE IF EXISTS solranex_MerchantCategoryCodeUpdate;
DROP PROCEDURE IF EXISTS solranex_IssuancePlaceOfficeSelectAll;
DROP PROCEDURE IF EXISTS solranex_ActionCodeMadaSelectAll;
DROP PROCEDURE IF EXISTS solranex_BankConfigurationSelect;
DELIMITER $$
CREATE PROCEDURE solranex_CurrencySelect(IN ID BIGINT)
BEGIN
    SELECT c.* FROM Currencies c WHERE ID IS NULL OR ID = 0 OR c.Id = ID ORDER BY c.Id;
END$$

CREATE PROCEDURE solranex_CountryStateSelect(IN Id BIGINT)
BEGIN
    SELECT s.* FROM CountryStates s WHERE Id IS NULL OR Id = 0 OR s.Id = Id ORDER BY s.Name;
END$$

CREATE PROCEDURE solranex_CountrySelect(IN Id BIGINT, IN ISO VARCHAR(10))
BEGIN
    SELECT c.* FROM Countries c
    WHERE (Id IS NULL OR Id = 0 OR c.Id = Id) AND (ISO IS NULL OR ISO = '' OR c.Iso = ISO)
    ORDER BY c.Name;
END$$

CREATE PROCEDURE solranex_GetTransactionTypes()
BEGIN
    SELECT t.* FROM TransactionTypes t ORDER BY t.TransactionTypeId;
END$$

CREATE PROCEDURE solranex_TransactionResponseCodeSelect(IN Code INT)
BEGIN
    SELECT r.* FROM TransactionResponseCodes r WHERE Code IS NULL OR r.Code = Code ORDER BY r.Code;
END$$

CREATE PROCEDURE solranex_TransactionResponseCodeInsert(IN Code INT, IN Description TEXT)
BEGIN
    INSERT INTO TransactionResponseCodes (Code, Description) VALUES (Code, Description);
    SELECT Code;
END$$

CREATE PROCEDURE solranex_TransactionResponseCodeUpdate(IN Code INT, IN Description TEXT)
BEGIN
    UPDATE TransactionResponseCodes r SET r.Description = Description WHERE r.Code = Code;
    SELECT Code;
END$$

CREATE PROCEDURE solranex_MerchantCategoryCodeSelect(IN Id INT)
BEGIN
    SELECT m.* FROM MerchantCategoryCodes m WHERE Id IS NULL OR Id = 0 OR m.Id = Id ORDER BY m.Id;
END$$

CREATE PROCEDURE solranex_MerchantCategoryCodeInsert(IN CatName TEXT)
BEGIN
    INSERT INTO MerchantCategoryCodes (CatName) VALUES (CatName);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_MerchantCategoryCodeUpdate(IN Id INT, IN CatName TEXT)
BEGIN
    UPDATE MerchantCategoryCodes m SET m.CatName = CatName WHERE m.Id = Id;
    SELECT Id;
END$$

CREATE PROCEDURE solranex_IssuancePlaceOfficeSelectAll()
BEGIN
    SELECT o.* FROM IssuancePlaceOffices o ORDER BY o.Name;
END$$

CREATE PROCEDURE solranex_ActionCodeMadaSelectAll()
BEGIN
    SELECT a.* FROM ActionCodeMadas a ORDER BY a.Code;
END$$

CREATE PROCEDURE solranex_BankConfigurationSelect()
BEGIN
    SELECT b.* FROM BankConfigurations b ORDER BY b.BankId;
END$$
DELIMITER ;
