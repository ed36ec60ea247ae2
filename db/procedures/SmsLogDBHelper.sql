-- SmsLogDBHelper: SMS messages sent, with the gateway (API) that sent them and its status.
DROP PROCEDURE IF EXISTS solranex_SMSLogSelect;
DROP PROCEDURE IF EXISTS solranex_SMSLogInsert;
DROP PROCEDURE IF EXISTS solranex_SMSLogUpdate;
DROP PROCEDURE IF EXISTS solranex_SMSLogSearch;
DELIMITER $$
CREATE PROCEDURE solranex_SMSLogSelect(IN Id BIGINT)
BEGIN
    SELECT s.* FROM SMSLogs s WHERE s.Id = Id;
END$$

CREATE PROCEDURE solranex_SMSLogInsert(IN ToMobileNumber TEXT, IN SMS TEXT, IN DateTime DATETIME(3), IN Status TEXT,
                                       IN API TEXT, IN BankId BIGINT)
BEGIN
    INSERT INTO SMSLogs (ToMobileNumber, SMS, DateTime, Status, API, BankId)
    VALUES (ToMobileNumber, SMS, DateTime, Status, API, BankId);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_SMSLogUpdate(IN Id BIGINT, IN ToMobileNumber TEXT, IN SMS TEXT, IN DateTime DATETIME(3),
                                       IN Status TEXT, IN API TEXT, IN BankId BIGINT)
BEGIN
    UPDATE SMSLogs s
    SET s.ToMobileNumber = ToMobileNumber, s.SMS = SMS, s.DateTime = DateTime, s.Status = Status, s.API = API,
        s.BankId = BankId
    WHERE s.Id = Id;
    SELECT Id;
END$$

-- Messages whose number and text contain the given texts, sent by gateway Gateway with status Status, between
-- DateFrom and DateTo (a DateTo without a time of day takes in that whole day), of bank BankId (0: any); empty or
-- null filters are left out. One page, with the bank's name.
CREATE PROCEDURE solranex_SMSLogSearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
    IN SortDir VARCHAR(8), IN MobileNumber VARCHAR(64), IN SmsContent VARCHAR(1000), IN Gateway VARCHAR(255),
    IN Status VARCHAR(255), IN DateFrom DATETIME(3), IN DateTo DATETIME(3), IN BankId BIGINT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT s.*, b.Name AS BankName
        FROM SMSLogs s LEFT JOIN Banks b ON b.Id = s.BankId
        WHERE (IFNULL(MobileNumber, '') = '' OR s.ToMobileNumber LIKE CONCAT('%', MobileNumber, '%'))
          AND (IFNULL(SmsContent, '') = '' OR s.SMS LIKE CONCAT('%', SmsContent, '%'))
          AND (IFNULL(Gateway, '') = '' OR s.API = Gateway)
          AND (IFNULL(Status, '') = '' OR s.Status = Status)
          AND (DateFrom IS NULL OR s.DateTime >= DateFrom)
          AND (DateTo IS NULL OR s.DateTime < IF(TIME(DateTo) = '00:00:00', DateTo + INTERVAL 1 DAY,
                                                 DateTo + INTERVAL 1 MICROSECOND))
          AND (IFNULL(BankId, 0) = 0 OR s.BankId = BankId);
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'Id');
END$$
DELIMITER ;
