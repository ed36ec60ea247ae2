-- BulkR2PDetailsDBHelper
DROP PROCEDURE IF EXISTS solranex_BulkR2PDetailsSelect;
DELIMITER $$
CREATE PROCEDURE solranex_BulkR2PDetailsSelect(IN Id BIGINT, IN BulkR2PMasterId BIGINT)
BEGIN
    SELECT d.* FROM BulkR2PDetails d
    WHERE (IFNULL(Id, 0) = 0 OR d.Id = Id) AND (BulkR2PMasterId IS NULL OR d.BulkR2PMasterId = BulkR2PMasterId)
    ORDER BY d.RowNum, d.Id;
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_BulkR2PDetailsInsert;
DELIMITER $$
CREATE PROCEDURE solranex_BulkR2PDetailsInsert(IN BulkR2PMasterId BIGINT, IN ReceiverId TEXT, IN TransactionAmount TEXT, IN TipsEnabled TEXT, IN FixedConvenienceFees TEXT, IN PercentageConvenienceFees TEXT, IN BillNumber TEXT, IN MobileNumber TEXT, IN StoreLabel TEXT, IN LoyaltyNumber TEXT, IN ReferenceLabel TEXT, IN CustomerLabel TEXT, IN TerminalLabel TEXT, IN PurposeOfTransaction TEXT, IN ValidationMessage TEXT, IN RecordStatus INT, IN CreateDate DATETIME(3), IN RowNum INT, IN TransactionReference TEXT)
BEGIN
    INSERT INTO BulkR2PDetails (BulkR2PMasterId, ReceiverId, TransactionAmount, TipsEnabled, FixedConvenienceFees, PercentageConvenienceFees, BillNumber, MobileNumber, StoreLabel, LoyaltyNumber, ReferenceLabel, CustomerLabel, TerminalLabel, PurposeOfTransaction, ValidationMessage, RecordStatus, CreateDate, RowNum, TransactionReference)
    VALUES (BulkR2PMasterId, ReceiverId, TransactionAmount, TipsEnabled, FixedConvenienceFees, PercentageConvenienceFees, BillNumber, MobileNumber, StoreLabel, LoyaltyNumber, ReferenceLabel, CustomerLabel, TerminalLabel, PurposeOfTransaction, ValidationMessage, RecordStatus, CreateDate, RowNum, TransactionReference);
    SELECT LAST_INSERT_ID();
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_BulkR2PDetailsUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_BulkR2PDetailsUpdate(IN Id BIGINT, IN ValidationMessage TEXT, IN InsertionMessage TEXT, IN RecordStatus INT, IN UpdateDate DATETIME(3), IN QROrderId BIGINT)
BEGIN
    UPDATE BulkR2PDetails t
    SET t.ValidationMessage = ValidationMessage,
        t.InsertionMessage = InsertionMessage,
        t.RecordStatus = RecordStatus,
        t.UpdateDate = UpdateDate,
        t.QROrderId = QROrderId
    WHERE t.Id = Id;
    SELECT Id;
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_BulkR2PDetailsSearch;
DELIMITER $$
CREATE PROCEDURE solranex_BulkR2PDetailsSearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128), IN SortDir VARCHAR(8), IN BulkR2PMasterId BIGINT, IN MerchantRefId INT, IN UserId INT, IN ReceiverId TEXT, IN Status INT, IN ValidRecord TINYINT(1))
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
    SELECT d.Id, d.BulkR2PMasterId, m.MerchantRefId, d.ReceiverId, d.TransactionAmount, d.RecordStatus, d.ValidationMessage,
           d.InsertionMessage, d.CreateDate, d.UpdateDate, d.QROrderId AS TransactionId, d.RowNum
    FROM BulkR2PDetails d JOIN BulkR2PMasters m ON m.Id = d.BulkR2PMasterId
    WHERE d.BulkR2PMasterId = BulkR2PMasterId
      AND (IFNULL(MerchantRefId, 0) = 0 OR m.MerchantRefId = MerchantRefId)
      AND (IFNULL(UserId, 0) = 0 OR m.UserId = UserId)
      AND (IFNULL(ReceiverId, '') = '' OR d.ReceiverId = ReceiverId)
      AND (IFNULL(Status, 0) = 0 OR d.RecordStatus = Status)
      AND (ValidRecord IS NULL OR (ValidRecord = 1) = (d.RecordStatus <> 1));
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'RowNum');
END$$
DELIMITER ;
