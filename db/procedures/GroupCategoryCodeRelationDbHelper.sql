-- GroupCategoryCodeRelationDbHelper
DROP PROCEDURE IF EXISTS solranex_GroupCategoryCodeRelationInsert;
DROP PROCEDURE IF EXISTS solranex_GroupCategoryCodeRelationUpdate;
DROP PROCEDURE IF EXISTS solranex_getAllCategoryCodesRelationByBankId;
DROP PROCEDURE IF EXISTS solranex_GroupCategoryCodeRelationDelete;
DELIMITER $$
CREATE PROCEDURE solranex_GroupCategoryCodeRelationInsert(IN GroupId BIGINT, IN CategoryCodeId INT, IN BankId BIGINT)
BEGIN
    INSERT INTO GroupCategoryCodeRelations (GroupId, CategoryCodeId, BankId) VALUES (GroupId, CategoryCodeId, BankId);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_GroupCategoryCodeRelationUpdate(IN Id BIGINT, IN GroupId BIGINT, IN CategoryCodeId INT,
                                                          IN BankId BIGINT)
BEGIN
    UPDATE GroupCategoryCodeRelations r
    SET r.GroupId = GroupId, r.CategoryCodeId = CategoryCodeId, r.BankId = BankId
    WHERE r.Id = Id;
    SELECT Id;
END$$

-- Every merchant category code that a group of the bank holds, with its group.
CREATE PROCEDURE solranex_getAllCategoryCodesRelationByBankId(IN BankId BIGINT)
BEGIN
    SELECT r.Id, r.GroupId, r.BankId, r.CategoryCodeId
    FROM GroupCategoryCodeRelations r
    WHERE r.BankId = BankId
    ORDER BY r.GroupId, r.CategoryCodeId;
END$$

-- Takes a code out of a group of the bank; returns the number of rows taken out.
CREATE PROCEDURE solranex_GroupCategoryCodeRelationDelete(IN BankId BIGINT, IN GroupId BIGINT, IN CategoryCodeId INT)
BEGIN
    DELETE r FROM GroupCategoryCodeRelations r
    WHERE r.BankId = BankId AND r.GroupId = GroupId AND r.CategoryCodeId = CategoryCodeId;
    SELECT ROW_COUNT() AS DeletedRows;
END$$
DELIMITER ;
