-- LoginVerificationsDBHelper
DROP PROCEDURE IF EXISTS solranex_CheckLoginVerficationCode;
DROP PROCEDURE IF EXISTS solranex_LoginVerificationsInsert;
DROP PROCEDURE IF EXISTS solranex_LoginVerificationsUpdate;
DELIMITER $$
-- A row where the user has the verification code VerificationCode that has not expired at ServerDateTime. A code is
-- sent on Date at the time of day Time and expires at the time of day ExpiryTime (on the next day where ExpiryTime
-- is earlier than Time).
CREATE PROCEDURE solranex_CheckLoginVerficationCode(IN userId INT, IN VerificationCode TEXT, IN ServerDateTime DATETIME(3))
BEGIN
    SELECT lv.Id, lv.UserId, lv.Message, lv.VerifactionCode, lv.Date, lv.Time, lv.ExpiryTime
    FROM LoginVerifications lv
    WHERE lv.UserId = userId AND lv.VerifactionCode = VerificationCode
      AND IFNULL(ServerDateTime, NOW(3)) <= TIMESTAMP(DATE(lv.Date), lv.ExpiryTime)
                                            + INTERVAL IF(lv.ExpiryTime < lv.Time, 1, 0) DAY
    ORDER BY lv.Id DESC
    LIMIT 1;
END$$

CREATE PROCEDURE solranex_LoginVerificationsInsert(IN UserId INT, IN Message TEXT, IN VerifactionCode TEXT,
    IN Date DATETIME(3), IN Time TIME, IN ExpiryTime TIME)
BEGIN
    INSERT INTO LoginVerifications (UserId, Message, VerifactionCode, Date, Time, ExpiryTime)
    VALUES (UserId, Message, VerifactionCode, Date, Time, ExpiryTime);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_LoginVerificationsUpdate(IN Id BIGINT, IN UserId INT, IN Message TEXT, IN VerifactionCode TEXT,
    IN Date DATETIME(3), IN Time TIME, IN ExpiryTime TIME)
BEGIN
    UPDATE LoginVerifications lv
    SET lv.UserId = UserId, lv.Message = Message, lv.VerifactionCode = VerifactionCode, lv.Date = Date,
        lv.Time = Time, lv.ExpiryTime = ExpiryTime
    WHERE lv.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
