-- UserPasswordHistoryDBHelper
DROP PROCEDURE IF EXISTS solranex_UserPasswordHistorySelect;
DROP PROCEDURE IF EXISTS solranex_ChangeDateForLastPasswordHistory;
DROP PROCEDURE IF EXISTS solranex_UserPasswordHistoryInsert;
DROP PROCEDURE IF EXISTS solranex_UserPasswordHistoryUpdate;
DELIMITER $$
-- The passwords a user had (UserId), or one row (Id); each given filter applies. Newest first.
CREATE PROCEDURE solranex_UserPasswordHistorySelect(IN Id BIGINT, IN UserId INT)
BEGIN
    SELECT uph.Id, uph.UserId, uph.ChangeDate, uph.UserPassword
    FROM UserPasswordHistories uph
    WHERE (Id IS NULL OR uph.Id = Id) AND (UserId IS NULL OR uph.UserId = UserId)
    ORDER BY uph.ChangeDate DESC, uph.Id DESC;
END$$

-- When the user last changed the password (null: never).
CREATE PROCEDURE solranex_ChangeDateForLastPasswordHistory(IN userId INT)
BEGIN
    SELECT MAX(uph.ChangeDate) FROM UserPasswordHistories uph WHERE uph.UserId = userId;
END$$

CREATE PROCEDURE solranex_UserPasswordHistoryInsert(IN UserId INT, IN ChangeDate DATETIME(3), IN UserPassword TEXT)
BEGIN
    INSERT INTO UserPasswordHistories (UserId, ChangeDate, UserPassword) VALUES (UserId, ChangeDate, UserPassword);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_UserPasswordHistoryUpdate(IN Id BIGINT, IN UserId INT, IN ChangeDate DATETIME(3), IN UserPassword TEXT)
BEGIN
    UPDATE UserPasswordHistories uph
    SET uph.UserId = UserId, uph.ChangeDate = ChangeDate, uph.UserPassword = UserPassword
    WHERE uph.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
