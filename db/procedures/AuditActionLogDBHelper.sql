-- AuditActionLogDBHelper: the actions of the users' sessions (AuditActionLogs of Audits), each with its session's user
-- (the maker) and IP address and, for an action on a request held by the approval pipeline (PipelineId), the user who
-- checked that request. DestinationName is what the action was taken on.
DROP PROCEDURE IF EXISTS solranex_AuditActionLogInsert;
DROP PROCEDURE IF EXISTS solranex_AuditsDetailsSearch;
DELIMITER $$
-- One action of a session's audit (AuditID); returns its id.
CREATE PROCEDURE solranex_AuditActionLogInsert(IN AuditID INT, IN ActionDate DATETIME(3), IN ActionName TEXT,
    IN ActionValue TEXT, IN PipelineId BIGINT, IN ActionType INT, IN OperationType INT, IN OldDataUpdateSerialized LONGTEXT,
    IN Destination TEXT, IN BankId BIGINT)
BEGIN
    INSERT INTO AuditActionLogs (AuditId, ActionDate, ActionName, ActionValue, PipelineId, ActionType, OperationType,
                                 OldDataUpdateSerialized, Destination, BankId)
    VALUES (AuditID, IFNULL(ActionDate, NOW(3)), ActionName, ActionValue, PipelineId, ActionType, OperationType,
            OldDataUpdateSerialized, Destination, BankId);
    SELECT LAST_INSERT_ID();
END$$

-- Filters (a zero, null or empty one is left out):
--   UserName: part of the session's user name; BankId: actions on that bank or by its users; startDate/endDate bound
--   the action date (an endDate without a time of day takes in that whole day); RequestFromUserType: the session's
--   user is of that user type; ActionTypeList/OperationTypeList: "1,2,3" lists of action or operation types;
--   IPAddress and Destination: part of the session's IP address or of what the action was taken on; AuditLogId: one
--   action; AuditId: one session; Approval*: the action's pipeline request has that maker, checker, magic field,
--   creation or checking day, id, parent or status.
-- One page, newest first unless SortCol says otherwise.
CREATE PROCEDURE solranex_AuditsDetailsSearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
    IN SortDir VARCHAR(8), IN UserName VARCHAR(255), IN BankId BIGINT, IN startDate DATETIME(3), IN endDate DATETIME(3),
    IN RequestFromUserType VARCHAR(128), IN ApprovalMakerId INT, IN ApprovalCheckerId INT, IN ActionTypeList TEXT,
    IN OperationTypeList TEXT, IN ApprovalMagicField TEXT, IN ApprovalCreationDate DATETIME(3),
    IN ApprovalCheckingDate DATETIME(3), IN ApprovalId BIGINT, IN ApprovalParentId BIGINT, IN ApprovalStatus INT,
    IN IPAddress VARCHAR(255), IN Destination VARCHAR(255), IN AuditLogId INT, IN AuditId INT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT aal.Id AS AuditLogId, aal.ActionDate, aal.ActionValue, aal.OperationType, aal.OldDataUpdateSerialized,
               aal.ActionType, a.IpAddress AS IPAddress, a.UserName, a.SessionId AS SessionID,
               chk.UserName AS CheckerName, aal.Destination AS DestinationName
        FROM AuditActionLogs aal
        JOIN Audits a ON a.AuditId = aal.AuditId
        LEFT JOIN UserProfiles u ON u.UserId = a.UserId
        LEFT JOIN ApprovalPipelines ap ON ap.Id = aal.PipelineId
        LEFT JOIN UserProfiles chk ON chk.UserId = ap.CheckerId
        WHERE (IFNULL(UserName, '') = '' OR a.UserName LIKE CONCAT('%', UserName, '%'))
          AND (IFNULL(BankId, 0) = 0 OR aal.BankId = BankId OR u.BankId = BankId)
          AND (startDate IS NULL OR aal.ActionDate >= startDate)
          AND (endDate IS NULL OR aal.ActionDate < IF(TIME(endDate) = '00:00:00', endDate + INTERVAL 1 DAY,
                                                      endDate + INTERVAL 1 MICROSECOND))
          AND (IFNULL(RequestFromUserType, '') = '' OR u.UserType = RequestFromUserType)
          AND (IFNULL(ActionTypeList, '') = '' OR FIND_IN_SET(aal.ActionType, REPLACE(ActionTypeList, ' ', '')) > 0)
          AND (IFNULL(OperationTypeList, '') = ''
               OR FIND_IN_SET(aal.OperationType, REPLACE(OperationTypeList, ' ', '')) > 0)
          AND (IFNULL(IPAddress, '') = '' OR a.IpAddress LIKE CONCAT('%', IPAddress, '%'))
          AND (IFNULL(Destination, '') = '' OR aal.Destination LIKE CONCAT('%', Destination, '%'))
          AND (IFNULL(AuditLogId, 0) = 0 OR aal.Id = AuditLogId)
          AND (IFNULL(AuditId, 0) = 0 OR aal.AuditId = AuditId)
          AND (IFNULL(ApprovalMakerId, 0) = 0 OR ap.MakerId = ApprovalMakerId)
          AND (IFNULL(ApprovalCheckerId, 0) = 0 OR ap.CheckerId = ApprovalCheckerId)
          AND (IFNULL(ApprovalMagicField, '') = '' OR ap.MagicField = ApprovalMagicField)
          AND (ApprovalCreationDate IS NULL OR DATE(ap.CreationDate) = DATE(ApprovalCreationDate))
          AND (ApprovalCheckingDate IS NULL OR DATE(ap.CheckingDate) = DATE(ApprovalCheckingDate))
          AND (IFNULL(ApprovalId, 0) = 0 OR aal.PipelineId = ApprovalId)
          AND (IFNULL(ApprovalParentId, 0) = 0 OR ap.ParentId = ApprovalParentId)
          AND (IFNULL(ApprovalStatus, 0) = 0 OR ap.Status = ApprovalStatus);
    CALL solranex_PageResult(SortCol, IF(IFNULL(SortCol, '') = '', 'desc', SortDir), DisplayStart, DisplayLength, 'ActionDate');
END$$
DELIMITER ;
