-- MerchantRequestMessageDBHelper: the messages of a support ticket (MerchantRequestMessages), each with the name
-- of the user who wrote it.
DROP PROCEDURE IF EXISTS solranex_MerchantRequestMessageSearch;
DROP PROCEDURE IF EXISTS solranex_MerchantRequestMessageInsert;
DROP PROCEDURE IF EXISTS solranex_MerchantRequestMessageUpdate;
DELIMITER $$
-- The messages of ticket RequestId, one page, in the order they were written unless SortCol says otherwise.
CREATE PROCEDURE solranex_MerchantRequestMessageSearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
    IN SortDir VARCHAR(8), IN RequestId BIGINT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT mm.Id, mm.MessageDetails, mm.MessageDate, mm.UserId, mm.MerchantRequestId, u.FullName, u.UserName
        FROM MerchantRequestMessages mm
        LEFT JOIN UserProfiles u ON u.UserId = mm.UserId
        WHERE mm.MerchantRequestId = RequestId;
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'MessageDate');
END$$

CREATE PROCEDURE solranex_MerchantRequestMessageInsert(IN MessageDetails TEXT, IN MessageDate DATETIME(3), IN UserId INT,
    IN MerchantRequestId INT)
BEGIN
    INSERT INTO MerchantRequestMessages (MessageDetails, MessageDate, UserId, MerchantRequestId)
    VALUES (MessageDetails, IFNULL(MessageDate, NOW(3)), UserId, MerchantRequestId);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_MerchantRequestMessageUpdate(IN Id BIGINT, IN MessageDetails TEXT, IN MessageDate DATETIME(3),
    IN UserId INT, IN MerchantRequestId INT)
BEGIN
    UPDATE MerchantRequestMessages mm
    SET mm.MessageDetails = MessageDetails, mm.MessageDate = IFNULL(MessageDate, mm.MessageDate), mm.UserId = UserId,
        mm.MerchantRequestId = MerchantRequestId
    WHERE mm.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
