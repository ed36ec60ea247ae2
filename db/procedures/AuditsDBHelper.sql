-- AuditsDBHelper: one Audits row per user session, its actions in AuditActionLogs.
-- RequestFromUserType, when given, keeps to the sessions of users of that user type (UserProfiles.UserType).
DROP PROCEDURE IF EXISTS solranex_AuditsSelect;
DROP PROCEDURE IF EXISTS solranex_AuditsInsert;
DROP PROCEDURE IF EXISTS solranex_AuditsUpdate;
DROP PROCEDURE IF EXISTS solranex_AuditsActionLogBySessionId;
DROP PROCEDURE IF EXISTS solranex_AuditsActionLogBySessionIdSelectOne;
DROP PROCEDURE IF EXISTS solranex_AuditsSearch;
DELIMITER $$
CREATE PROCEDURE solranex_AuditsSelect(IN AuditID INT)
BEGIN
    SELECT a.* FROM Audits a WHERE a.AuditId = AuditID;
END$$

CREATE PROCEDURE solranex_AuditsInsert(IN SessionID VARCHAR(255), IN IPAddress TEXT, IN UserName TEXT, IN Data LONGTEXT,
                                       IN UserId INT)
BEGIN
    INSERT INTO Audits (SessionId, IpAddress, UserName, Data, UserId)
    VALUES (SessionID, IPAddress, UserName, Data, UserId);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_AuditsUpdate(IN AuditID INT, IN SessionID VARCHAR(255), IN IPAddress TEXT, IN UserName TEXT,
                                       IN Data LONGTEXT, IN UserId INT)
BEGIN
    UPDATE Audits a
    SET a.SessionId = SessionID, a.IpAddress = IPAddress, a.UserName = UserName, a.Data = Data, a.UserId = UserId
    WHERE a.AuditId = AuditID;
    SELECT AuditID;
END$$

-- The actions of session SessionId in the order they were taken; auditLogId (0: any) picks one action, BankId (0: any)
-- the actions on that bank, DateFrom/DateTo bound the action date (a DateTo without a time of day takes in that
-- whole day), UserName the session's user.
CREATE PROCEDURE solranex_AuditsActionLogBySessionId(IN SessionId VARCHAR(255), IN RequestFromUserType VARCHAR(128),
    IN auditLogId INT, IN BankId BIGINT, IN DateFrom DATETIME(3), IN DateTo DATETIME(3), IN UserName VARCHAR(255))
BEGIN
    SELECT aal.*
    FROM AuditActionLogs aal
    JOIN Audits a ON a.AuditId = aal.AuditId
    LEFT JOIN UserProfiles u ON u.UserId = a.UserId
    WHERE a.SessionId = SessionId
      AND (IFNULL(RequestFromUserType, '') = '' OR u.UserType = RequestFromUserType)
      AND (IFNULL(auditLogId, 0) = 0 OR aal.Id = auditLogId)
      AND (IFNULL(BankId, 0) = 0 OR aal.BankId = BankId OR u.BankId = BankId)
      AND (DateFrom IS NULL OR aal.ActionDate >= DateFrom)
      AND (DateTo IS NULL OR aal.ActionDate < IF(TIME(DateTo) = '00:00:00', DateTo + INTERVAL 1 DAY,
                                                 DateTo + INTERVAL 1 MICROSECOND))
      AND (IFNULL(UserName, '') = '' OR a.UserName = UserName)
    ORDER BY aal.ActionDate, aal.Id;
END$$

CREATE PROCEDURE solranex_AuditsActionLogBySessionIdSelectOne(IN SessionId VARCHAR(255), IN RequestFromUserType VARCHAR(128),
    IN auditLogId INT, IN BankId BIGINT)
BEGIN
    SELECT aal.*
    FROM AuditActionLogs aal
    JOIN Audits a ON a.AuditId = aal.AuditId
    LEFT JOIN UserProfiles u ON u.UserId = a.UserId
    WHERE a.SessionId = SessionId
      AND (IFNULL(RequestFromUserType, '') = '' OR u.UserType = RequestFromUserType)
      AND (IFNULL(auditLogId, 0) = 0 OR aal.Id = auditLogId)
      AND (IFNULL(BankId, 0) = 0 OR aal.BankId = BankId OR u.BankId = BankId)
    ORDER BY aal.ActionDate, aal.Id
    LIMIT 1;
END$$

-- Sessions with their count of actions, first and last action date and last action, of users whose name contains
-- UserName, with actions on bank BankId (0: any) between startDate and endDate (an endDate without a time of day
-- takes in that whole day). One page.
CREATE PROCEDURE solranex_AuditsSearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128), IN SortDir VARCHAR(8),
    IN UserName VARCHAR(255), IN BankId BIGINT, IN startDate DATETIME(3), IN endDate DATETIME(3),
    IN RequestFromUserType VARCHAR(128))
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT a.AuditId, IFNULL(a.UserId, 0) AS UserId, a.UserName, a.SessionId,
               COUNT(aal.Id) AS AuditCounts, MIN(aal.ActionDate) AS MinActionDate, MAX(aal.ActionDate) AS MaxActionDate,
               (SELECT la.ActionValue FROM AuditActionLogs la WHERE la.AuditId = a.AuditId
                ORDER BY la.ActionDate DESC, la.Id DESC LIMIT 1) AS ActionValue
        FROM Audits a
        JOIN AuditActionLogs aal ON aal.AuditId = a.AuditId
        LEFT JOIN UserProfiles u ON u.UserId = a.UserId
        WHERE (IFNULL(UserName, '') = '' OR a.UserName LIKE CONCAT('%', UserName, '%'))
          AND (IFNULL(BankId, 0) = 0 OR aal.BankId = BankId OR u.BankId = BankId)
          AND (startDate IS NULL OR aal.ActionDate >= startDate)
          AND (endDate IS NULL OR aal.ActionDate < IF(TIME(endDate) = '00:00:00', endDate + INTERVAL 1 DAY,
                                                      endDate + INTERVAL 1 MICROSECOND))
          AND (IFNULL(RequestFromUserType, '') = '' OR u.UserType = RequestFromUserType)
        GROUP BY a.AuditId, a.UserId, a.UserName, a.SessionId;
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'MaxActionDate');
END$$
DELIMITER ;
