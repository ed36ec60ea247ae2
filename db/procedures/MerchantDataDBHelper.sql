-- MerchantDataDBHelper
DROP PROCEDURE IF EXISTS solranex_MerchantDataSelectByMerchantRefId;
DELIMITER $$
CREATE PROCEDURE solranex_MerchantDataSelectByMerchantRefId(IN MerchantRefId INT)
BEGIN
    SELECT md.* FROM MerchantDatas md WHERE md.MerchantRefId = MerchantRefId ORDER BY md.Id DESC LIMIT 1;
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_MerchantDataInsert;
DELIMITER $$
CREATE PROCEDURE solranex_MerchantDataInsert(IN BankId BIGINT, IN MerchantRefId INT, IN MerchantID DECIMAL(20,0), IN MakerUserId INT, IN MakerDate DATETIME(3), IN ApprovalUserId INT, IN ApprovalDate DATETIME(3), IN MerchantEmail TEXT, IN UpdatedDate DATETIME(3), IN ParentMerchantId DECIMAL(20,0), IN AggregatorMerchantId DECIMAL(20,0), IN DeletionUserId INT, IN DeletionDate DATETIME(3), IN IsLocked TINYINT(1))
BEGIN
    INSERT INTO MerchantDatas (BankId, MerchantRefId, MerchantID, MakerUserId, MakerDate, ApprovalUserId, ApprovalDate, MerchantEmail, UpdatedDate, ParentMerchantId, AggregatorMerchantId, DeletionUserId, DeletionDate, IsLocked)
    VALUES (BankId, MerchantRefId, MerchantID, MakerUserId, MakerDate, ApprovalUserId, ApprovalDate, MerchantEmail, UpdatedDate, ParentMerchantId, AggregatorMerchantId, DeletionUserId, DeletionDate, IsLocked);
    SELECT LAST_INSERT_ID();
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_MerchantDataUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_MerchantDataUpdate(IN Id BIGINT, IN BankId BIGINT, IN MerchantRefId INT, IN MerchantID DECIMAL(20,0), IN MakerUserId INT, IN MakerDate DATETIME(3), IN ApprovalUserId INT, IN ApprovalDate DATETIME(3), IN MerchantEmail TEXT, IN UpdatedDate DATETIME(3), IN ParentMerchantId DECIMAL(20,0), IN AggregatorMerchantId DECIMAL(20,0), IN DeletionUserId INT, IN DeletionDate DATETIME(3), IN IsLocked TINYINT(1))
BEGIN
    UPDATE MerchantDatas t
    SET t.BankId = BankId,
        t.MerchantRefId = MerchantRefId,
        t.MerchantID = MerchantID,
        t.MakerUserId = MakerUserId,
        t.MakerDate = MakerDate,
        t.ApprovalUserId = ApprovalUserId,
        t.ApprovalDate = ApprovalDate,
        t.MerchantEmail = MerchantEmail,
        t.UpdatedDate = UpdatedDate,
        t.ParentMerchantId = ParentMerchantId,
        t.AggregatorMerchantId = AggregatorMerchantId,
        t.DeletionUserId = DeletionUserId,
        t.DeletionDate = DeletionDate,
        t.IsLocked = IsLocked
    WHERE t.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
