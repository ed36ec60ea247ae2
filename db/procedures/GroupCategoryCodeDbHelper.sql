-- GroupCategoryCodeDbHelper
DROP PROCEDURE IF EXISTS solranex_GroupCategoryCodeInsert;
DROP PROCEDURE IF EXISTS solranex_GroupCategoryCodeUpdate;
DROP PROCEDURE IF EXISTS solranex_FetchAllGroupsByBankId;
DROP PROCEDURE IF EXISTS solranex_CheckIfGroupNameExist;
DROP PROCEDURE IF EXISTS solranex_CheckIfGroupExistInBank;
DROP PROCEDURE IF EXISTS solranex_FetchGroupData;
DELIMITER $$
CREATE PROCEDURE solranex_GroupCategoryCodeInsert(IN GroupName TEXT, IN AutoSettlementDays INT, IN BankId BIGINT)
BEGIN
    INSERT INTO GroupCategoryCodes (GroupName, BankId, AutoSettlementDays)
    VALUES (GroupName, BankId, IFNULL(AutoSettlementDays, 0));
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_GroupCategoryCodeUpdate(IN Id BIGINT, IN GroupName TEXT, IN BankId BIGINT,
                                                  IN AutoSettlementDays INT)
BEGIN
    UPDATE GroupCategoryCodes g
    SET g.GroupName = GroupName, g.BankId = BankId, g.AutoSettlementDays = IFNULL(AutoSettlementDays, 0)
    WHERE g.Id = Id;
    SELECT Id;
END$$

CREATE PROCEDURE solranex_FetchAllGroupsByBankId(IN BankId BIGINT)
BEGIN
    SELECT g.Id, g.GroupName, g.BankId, g.AutoSettlementDays
    FROM GroupCategoryCodes g
    WHERE g.BankId = BankId
    ORDER BY g.GroupName, g.Id;
END$$

-- The id of the bank's group of that name (names compare without regard to case and outer blanks); no row if none.
CREATE PROCEDURE solranex_CheckIfGroupNameExist(IN BankId BIGINT, IN GroupName TEXT)
BEGIN
    SELECT g.Id
    FROM GroupCategoryCodes g
    WHERE g.BankId = BankId AND TRIM(g.GroupName) = TRIM(GroupName)
    ORDER BY g.Id
    LIMIT 1;
END$$

-- 1 where the group Id belongs to the bank, else 0.
CREATE PROCEDURE solranex_CheckIfGroupExistInBank(IN BankId BIGINT, IN Id BIGINT)
BEGIN
    SELECT EXISTS (SELECT 1 FROM GroupCategoryCodes g WHERE g.Id = Id AND g.BankId = BankId) AS GroupExistInBank;
END$$

CREATE PROCEDURE solranex_FetchGroupData(IN BankId BIGINT, IN Id BIGINT)
BEGIN
    SELECT g.Id, g.GroupName, g.BankId, g.AutoSettlementDays
    FROM GroupCategoryCodes g
    WHERE g.Id = Id AND g.BankId = BankId;
END$$
DELIMITER ;
