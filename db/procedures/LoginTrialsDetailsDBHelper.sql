-- LoginTrialsDetailsDBHelper
DROP PROCEDURE IF EXISTS solranex_LoginTrialsDetailsSelectByUserId;
DROP PROCEDURE IF EXISTS solranex_RestUserLoginTrialDetailsByUserId;
DROP PROCEDURE IF EXISTS solranex_LoginTrialsDetailsInsert;
DELIMITER $$
-- The logins of a user in the last LastMinutes minutes, since the user's trials were last reset.
CREATE PROCEDURE solranex_LoginTrialsDetailsSelectByUserId(IN UserId BIGINT, IN LastMinutes INT)
BEGIN
    SELECT ltd.Id, ltd.UserId, ltd.DateTime, ltd.IpAddress, ltd.Notes, ltd.IsUserReset
    FROM LoginTrialsDetails ltd
    WHERE ltd.UserId = UserId AND ltd.IsUserReset = 0
      AND ltd.DateTime >= NOW(3) - INTERVAL IFNULL(LastMinutes, 0) MINUTE
    ORDER BY ltd.DateTime DESC, ltd.Id DESC;
END$$

-- Resets a user's trials: the logins recorded so far no longer count.
CREATE PROCEDURE solranex_RestUserLoginTrialDetailsByUserId(IN UserId BIGINT)
BEGIN
    UPDATE LoginTrialsDetails ltd
    SET ltd.IsUserReset = 1
    WHERE ltd.UserId = UserId AND ltd.IsUserReset = 0;
END$$

CREATE PROCEDURE solranex_LoginTrialsDetailsInsert(IN UserId INT, IN DateTime DATETIME(3), IN IpAddress TEXT, IN Notes TEXT)
BEGIN
    INSERT INTO LoginTrialsDetails (UserId, DateTime, IpAddress, Notes, IsUserReset)
    VALUES (UserId, DateTime, IpAddress, Notes, 0);
    SELECT LAST_INSERT_ID();
END$$
DELIMITER ;
