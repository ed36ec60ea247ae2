-- LoginTrialsDBHelper
DROP PROCEDURE IF EXISTS solranex_LoginTrialsSelectByUserId;
DROP PROCEDURE IF EXISTS solranex_LoginTrialsInsert;
DROP PROCEDURE IF EXISTS solranex_LoginTrialsUpdate;
DELIMITER $$
-- The failed-login counter of a user (one row a user; the newest where there are more).
CREATE PROCEDURE solranex_LoginTrialsSelectByUserId(IN UserId BIGINT)
BEGIN
    SELECT lt.Id, lt.UserId, lt.LastLoginDate, lt.TrialCount
    FROM LoginTrials lt
    WHERE lt.UserId = UserId
    ORDER BY lt.Id DESC
    LIMIT 1;
END$$

CREATE PROCEDURE solranex_LoginTrialsInsert(IN UserId INT, IN LastLoginDate DATETIME(3), IN TrialCount INT)
BEGIN
    INSERT INTO LoginTrials (UserId, LastLoginDate, TrialCount)
    VALUES (UserId, LastLoginDate, TrialCount);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_LoginTrialsUpdate(IN Id BIGINT, IN UserId INT, IN LastLoginDate DATETIME(3), IN TrialCount INT)
BEGIN
    UPDATE LoginTrials lt
    SET lt.UserId = UserId, lt.LastLoginDate = LastLoginDate, lt.TrialCount = TrialCount
    WHERE lt.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
