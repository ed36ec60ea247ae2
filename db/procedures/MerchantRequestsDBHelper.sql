-- MerchantRequestsDBHelper: support tickets (MerchantRequests). A ticket is raised for a terminal; it takes the
-- terminal's bank and, among the terminal's merchant links (TerminalMerchants), the branch of the ticket's merchant.
-- A ticket with no merchant takes the terminal's merchant (its primary link first). IsHandled: the ticket is closed.
-- The rows carry the names the portal shows: request type, severity, terminal id, merchant and creator.
DROP PROCEDURE IF EXISTS solranex_MerchantRequestsSelect;
DROP PROCEDURE IF EXISTS solranex_MerchantRequestsSelectByBank;
DROP PROCEDURE IF EXISTS solranex_MerchantRequestsSelectByMerchantRefId;
DROP PROCEDURE IF EXISTS solranex_MerchantRequestsSelectByMerchantBranchId;
DROP PROCEDURE IF EXISTS solranex_MerchantRequestsInsert;
DROP PROCEDURE IF EXISTS solranex_MerchantRequestsUpdate;
DROP PROCEDURE IF EXISTS solranex_MerchantRequestSearch;
DELIMITER $$
-- One ticket (Id), or every ticket (Id null), newest first.
CREATE PROCEDURE solranex_MerchantRequestsSelect(IN Id INT)
BEGIN
    SELECT r.*, st.Name AS SeverityTypeName, rt.RequestName AS RequestTypeName,
           CAST(IFNULL(te.TerminalId, 0) AS SIGNED) AS TerminalId, m.MerchantName, IFNULL(m.MerchantId, 0) AS MerchantId,
           COALESCE(NULLIF(cu.FullName, ''), cu.UserName) AS CreatorName
    FROM MerchantRequests r
    LEFT JOIN SupportTiecktSeverityTypes st ON st.Id = r.SeverityTypeId
    LEFT JOIN MerchantRequestTypes rt ON rt.Id = r.RequestTypeId
    LEFT JOIN Terminals te ON te.NodeId = r.TerminalNodeId
    LEFT JOIN Merchants m ON m.MerchantRefId = r.MerchantRefId
    LEFT JOIN UserProfiles cu ON cu.UserId = r.CreatorId
    WHERE Id IS NULL OR r.Id = Id
    ORDER BY r.RequestDateTime DESC, r.Id DESC;
END$$

-- Every ticket of the bank.
CREATE PROCEDURE solranex_MerchantRequestsSelectByBank(IN bankId BIGINT)
BEGIN
    SELECT r.* FROM MerchantRequests r
    WHERE r.BankId = bankId
    ORDER BY r.RequestDateTime DESC, r.Id DESC;
END$$

-- The merchant's open tickets.
CREATE PROCEDURE solranex_MerchantRequestsSelectByMerchantRefId(IN MerchantRefId DECIMAL(20,0))
BEGIN
    SELECT r.* FROM MerchantRequests r
    WHERE r.MerchantRefId = MerchantRefId AND IFNULL(r.IsHandled, 0) = 0
    ORDER BY r.RequestDateTime DESC, r.Id DESC;
END$$

-- The branch's open tickets.
CREATE PROCEDURE solranex_MerchantRequestsSelectByMerchantBranchId(IN MerchantBranchId BIGINT)
BEGIN
    SELECT r.* FROM MerchantRequests r
    WHERE r.MerchantBranchId = MerchantBranchId AND IFNULL(r.IsHandled, 0) = 0
    ORDER BY r.RequestDateTime DESC, r.Id DESC;
END$$

CREATE PROCEDURE solranex_MerchantRequestsInsert(IN RequestTypeID INT, IN RequestDateTime DATETIME(3), IN MerchantRefID INT,
    IN isHandled TINYINT(1), IN Details TEXT, IN CloseDate DATETIME(3), IN ClosedBy TEXT, IN Comments TEXT,
    IN TerminalNodeId INT, IN SeverityTypeID INT, IN CreatorID INT)
BEGIN
    DECLARE merchantRef INT DEFAULT NULLIF(MerchantRefID, 0);
    IF merchantRef IS NULL THEN
        SELECT tm.MerchantRefId INTO merchantRef FROM TerminalMerchants tm
        WHERE tm.NodeId = TerminalNodeId ORDER BY tm.IsPrimary DESC, tm.Id LIMIT 1;
    END IF;
    INSERT INTO MerchantRequests (RequestTypeId, RequestDateTime, MerchantRefId, IsHandled, Details, CloseDate, ClosedBy,
                                  Comments, TerminalNodeId, SeverityTypeId, CreatorId, BankId, MerchantBranchId)
    SELECT RequestTypeID, IFNULL(RequestDateTime, NOW(3)), IFNULL(merchantRef, 0), isHandled, Details, CloseDate, ClosedBy,
           Comments, TerminalNodeId, SeverityTypeID, CreatorID,
           COALESCE((SELECT te.BankId FROM Terminals te WHERE te.NodeId = TerminalNodeId),
                    (SELECT m.BankId FROM Merchants m WHERE m.MerchantRefId = merchantRef)),
           (SELECT tm.MerchantBranchId FROM TerminalMerchants tm
            WHERE tm.NodeId = TerminalNodeId AND tm.MerchantRefId = merchantRef AND tm.MerchantBranchId IS NOT NULL
            ORDER BY tm.IsPrimary DESC, tm.Id LIMIT 1);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_MerchantRequestsUpdate(IN Id INT, IN RequestTypeID INT, IN RequestDateTime DATETIME(3),
    IN MerchantRefID INT, IN isHandled TINYINT(1), IN Details TEXT, IN CloseDate DATETIME(3), IN ClosedBy TEXT,
    IN Comments TEXT, IN TerminalNodeId INT, IN SeverityTypeID INT, IN CreatorID INT)
BEGIN
    UPDATE MerchantRequests r
    SET r.RequestTypeId = RequestTypeID, r.RequestDateTime = IFNULL(RequestDateTime, r.RequestDateTime),
        r.MerchantRefId = IFNULL(NULLIF(MerchantRefID, 0), r.MerchantRefId), r.IsHandled = isHandled, r.Details = Details,
        r.CloseDate = CloseDate, r.ClosedBy = ClosedBy, r.Comments = Comments, r.TerminalNodeId = TerminalNodeId,
        r.SeverityTypeId = SeverityTypeID, r.CreatorId = CreatorID
    WHERE r.Id = Id;
    SELECT Id;
END$$

-- Tickets of bank BankId (0: any): TicketNumber is a ticket id, ServerityType a severity, ProblemTypeId a request
-- type, DateFrom/DateTo bound the request date (a DateTo without a time of day takes in that whole day), IsClosed
-- (null: any) open or closed tickets, RequestFromUserType the user type of the ticket's creator. Zero, null or
-- empty filters are left out. One page, with the names the portal shows.
CREATE PROCEDURE solranex_MerchantRequestSearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
    IN SortDir VARCHAR(8), IN BankId BIGINT, IN TicketNumber VARCHAR(64), IN ServerityType INT, IN MerchantRefId BIGINT,
    IN TerminalNodeId BIGINT, IN ProblemTypeId INT, IN DateFrom DATETIME(3), IN DateTo DATETIME(3), IN IsClosed TINYINT(1),
    IN MerchantBranchId BIGINT, IN CreatorID INT, IN RequestFromUserType VARCHAR(128))
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT r.Id, r.RequestTypeId, r.RequestDateTime, r.MerchantRefId, r.IsHandled, r.Details, r.CloseDate, r.ClosedBy,
               r.Comments, r.TerminalNodeId, r.SeverityTypeId, r.CreatorId, r.BankId, r.MerchantBranchId,
               st.Name AS SeverityTypeName, rt.RequestName AS RequestTypeName,
               CAST(IFNULL(te.TerminalId, 0) AS SIGNED) AS TerminalId, m.MerchantName, IFNULL(m.MerchantId, 0) AS MerchantId,
               COALESCE(NULLIF(cu.FullName, ''), cu.UserName) AS CreatorName
        FROM MerchantRequests r
        LEFT JOIN SupportTiecktSeverityTypes st ON st.Id = r.SeverityTypeId
        LEFT JOIN MerchantRequestTypes rt ON rt.Id = r.RequestTypeId
        LEFT JOIN Terminals te ON te.NodeId = r.TerminalNodeId
        LEFT JOIN Merchants m ON m.MerchantRefId = r.MerchantRefId
        LEFT JOIN UserProfiles cu ON cu.UserId = r.CreatorId
        WHERE (IFNULL(BankId, 0) = 0 OR r.BankId = BankId)
          AND (IFNULL(TRIM(TicketNumber), '') = '' OR CAST(r.Id AS CHAR) = TRIM(TicketNumber))
          AND (IFNULL(ServerityType, 0) = 0 OR r.SeverityTypeId = ServerityType)
          AND (IFNULL(MerchantRefId, 0) = 0 OR r.MerchantRefId = MerchantRefId)
          AND (IFNULL(TerminalNodeId, 0) = 0 OR r.TerminalNodeId = TerminalNodeId)
          AND (IFNULL(ProblemTypeId, 0) = 0 OR r.RequestTypeId = ProblemTypeId)
          AND (DateFrom IS NULL OR r.RequestDateTime >= DateFrom)
          AND (DateTo IS NULL OR r.RequestDateTime < IF(TIME(DateTo) = '00:00:00', DateTo + INTERVAL 1 DAY,
                                                         DateTo + INTERVAL 1 MICROSECOND))
          AND (IsClosed IS NULL OR IFNULL(r.IsHandled, 0) = IsClosed)
          AND (IFNULL(MerchantBranchId, 0) = 0 OR r.MerchantBranchId = MerchantBranchId)
          AND (IFNULL(CreatorID, 0) = 0 OR r.CreatorId = CreatorID)
          AND (IFNULL(RequestFromUserType, '') = '' OR cu.UserType = RequestFromUserType);
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'RequestDateTime');
END$$
DELIMITER ;
