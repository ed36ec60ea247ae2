-- MerchantBranchDBHelper
DROP PROCEDURE IF EXISTS solranex_MerchantBranchSelect;
DROP PROCEDURE IF EXISTS solranex_MerchantBranchSelectByCodeOrName;
DROP PROCEDURE IF EXISTS solranex_MerchantBranchSelectByMerchatRefId;
DROP PROCEDURE IF EXISTS solranex_MerchantBranchInsert;
DROP PROCEDURE IF EXISTS solranex_MerchantBranchUpdate;
DROP PROCEDURE IF EXISTS solranex_MerchantBranchSearch;
DELIMITER $$
-- A branch with its merchant's name, number and bank (Id given), or all the branches in use (Id null).
CREATE PROCEDURE solranex_MerchantBranchSelect(IN Id BIGINT)
BEGIN
    SELECT mb.Id, mb.Code, mb.Name, mb.Address, mb.InsertionDate, mb.UpdateDate, mb.MerchantRefId, mb.IsDeleted,
           mb.CanRefund, mb.DeletionDate, mb.StateCityId,
           m.MerchantName, m.BankId, CAST(m.MerchantId AS SIGNED) AS MerchantID
    FROM MerchantBranches mb LEFT JOIN Merchants m ON m.MerchantRefId = mb.MerchantRefId
    WHERE (Id IS NULL AND mb.IsDeleted = 0) OR mb.Id = Id
    ORDER BY mb.Id;
END$$

-- The branch of a merchant that has the code Code or the name Name (a null one is not compared).
CREATE PROCEDURE solranex_MerchantBranchSelectByCodeOrName(IN MerchantRefId BIGINT, IN Code TEXT, IN Name TEXT)
BEGIN
    SELECT mb.Id, mb.Code, mb.Name, mb.Address, mb.InsertionDate, mb.UpdateDate, mb.MerchantRefId, mb.IsDeleted,
           mb.CanRefund, mb.DeletionDate, mb.StateCityId,
           m.MerchantName, m.BankId, CAST(m.MerchantId AS SIGNED) AS MerchantID
    FROM MerchantBranches mb LEFT JOIN Merchants m ON m.MerchantRefId = mb.MerchantRefId
    WHERE mb.MerchantRefId = MerchantRefId AND mb.IsDeleted = 0
      AND ((Code IS NOT NULL AND mb.Code = Code) OR (Name IS NOT NULL AND mb.Name = Name))
    ORDER BY mb.Id;
END$$

-- The branches in use of a merchant.
CREATE PROCEDURE solranex_MerchantBranchSelectByMerchatRefId(IN MerchantRefId BIGINT)
BEGIN
    SELECT mb.Id, mb.Code, mb.Name, mb.Address, mb.InsertionDate, mb.UpdateDate, mb.MerchantRefId, mb.IsDeleted,
           mb.CanRefund, mb.DeletionDate, mb.StateCityId
    FROM MerchantBranches mb
    WHERE mb.MerchantRefId = MerchantRefId AND mb.IsDeleted = 0
    ORDER BY mb.Id;
END$$

CREATE PROCEDURE solranex_MerchantBranchInsert(IN MerchantRefId INT, IN Code TEXT, IN Name TEXT, IN IsDeleted TINYINT(1),
    IN Address TEXT, IN InsertionDate DATETIME(3), IN UpdateDate DATETIME(3), IN CanRefund TINYINT(1), IN StateCityId BIGINT)
BEGIN
    INSERT INTO MerchantBranches (Code, Name, Address, InsertionDate, UpdateDate, MerchantRefId, IsDeleted, CanRefund,
                                  StateCityId)
    VALUES (Code, Name, Address, InsertionDate, UpdateDate, MerchantRefId, IFNULL(IsDeleted, 0), CanRefund, StateCityId);
    SELECT LAST_INSERT_ID();
END$$

-- The merchant of a branch does not change.
CREATE PROCEDURE solranex_MerchantBranchUpdate(IN Id BIGINT, IN Code TEXT, IN Name TEXT, IN IsDeleted TINYINT(1),
    IN Address TEXT, IN InsertionDate DATETIME(3), IN UpdateDate DATETIME(3), IN CanRefund TINYINT(1),
    IN DeletionDate DATETIME(3), IN StateCityId BIGINT)
BEGIN
    UPDATE MerchantBranches mb
    SET mb.Code = Code, mb.Name = Name, mb.IsDeleted = IFNULL(IsDeleted, 0), mb.Address = Address,
        mb.InsertionDate = InsertionDate, mb.UpdateDate = UpdateDate, mb.CanRefund = CanRefund,
        mb.DeletionDate = DeletionDate, mb.StateCityId = StateCityId
    WHERE mb.Id = Id;
    SELECT Id;
END$$

-- One page of the branches that match a search, each with its merchant, its city and its branch user. Name and
-- Code match a part of the value; MerchantRefId, BankId and AggregatorId apply when not zero (AggregatorId: the
-- branches of the aggregator and of its sub-merchants), IsDeleted when given.
CREATE PROCEDURE solranex_MerchantBranchSearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
    IN SortDir VARCHAR(8), IN MerchantRefId DECIMAL(20,0), IN BankId BIGINT, IN Name TEXT, IN Code TEXT,
    IN AggregatorId INT, IN IsDeleted TINYINT(1))
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT mb.Id, mb.Code, mb.Name, mb.Address, mb.InsertionDate, mb.UpdateDate, mb.MerchantRefId, mb.IsDeleted,
               mb.CanRefund, mb.DeletionDate, mb.StateCityId,
               m.MerchantName, m.BankId, CAST(m.MerchantId AS SIGNED) AS MerchantID,
               u.Email AS UserEmail, u.Phone AS UserPhone, u.UserName, sc.Name AS StateCityName
        FROM MerchantBranches mb
            LEFT JOIN Merchants m ON m.MerchantRefId = mb.MerchantRefId
            LEFT JOIN StateCities sc ON sc.Id = mb.StateCityId
            LEFT JOIN UserProfiles u ON u.UserId = (SELECT MIN(bu.UserId) FROM UserProfiles bu
                                                    WHERE bu.MerchantBranchId = mb.Id AND bu.IsDeleted = 0)
        WHERE (IFNULL(MerchantRefId, 0) = 0 OR mb.MerchantRefId = MerchantRefId)
          AND (IFNULL(BankId, 0) = 0 OR m.BankId = BankId)
          AND (IFNULL(Name, '') = '' OR mb.Name LIKE CONCAT('%', Name, '%'))
          AND (IFNULL(Code, '') = '' OR mb.Code LIKE CONCAT('%', Code, '%'))
          AND (IFNULL(AggregatorId, 0) = 0 OR m.MerchantRefId = AggregatorId OR m.AggregatorId = AggregatorId)
          AND (IsDeleted IS NULL OR mb.IsDeleted = IsDeleted);
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'Id');
END$$
DELIMITER ;
