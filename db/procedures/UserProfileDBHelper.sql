-- UserProfileDBHelper
DROP PROCEDURE IF EXISTS solranex_UserProfileSelect;
DROP PROCEDURE IF EXISTS solranex_UserProfileSelectByUserName;
DROP PROCEDURE IF EXISTS solranex_UserProfileSelectByMerchantRefId;
DROP PROCEDURE IF EXISTS solranex_UserProfileSelectByTerminalNodeId;
DROP PROCEDURE IF EXISTS solranex_UserProfileSelectRole;
DROP PROCEDURE IF EXISTS solranex_UserProfileInsert;
DROP PROCEDURE IF EXISTS solranex_UserProfileUpdate;
DROP PROCEDURE IF EXISTS solranex_UserProfileUpdateLoginData;
DROP PROCEDURE IF EXISTS solranex_UserProfileSearchFill;
DROP PROCEDURE IF EXISTS solranex_UserProfileSearch;
DROP PROCEDURE IF EXISTS solranex_UserProfileSearchGrid;
DELIMITER $$
CREATE PROCEDURE solranex_UserProfileSelect(IN UserId BIGINT, IN IncludeDeleted TINYINT(1))
BEGIN
    SELECT u.*
    FROM UserProfiles u
    WHERE u.UserId = UserId AND (IFNULL(IncludeDeleted, 0) = 1 OR u.IsDeleted = 0);
END$$

CREATE PROCEDURE solranex_UserProfileSelectByUserName(IN UserName TEXT)
BEGIN
    SELECT u.*
    FROM UserProfiles u
    WHERE u.UserName = UserName AND u.IsDeleted = 0
    ORDER BY u.UserId;
END$$

CREATE PROCEDURE solranex_UserProfileSelectByMerchantRefId(IN MerchantRefId INT)
BEGIN
    SELECT u.*
    FROM UserProfiles u
    WHERE u.MerchantRefId = MerchantRefId AND u.IsDeleted = 0
    ORDER BY u.UserId;
END$$

CREATE PROCEDURE solranex_UserProfileSelectByTerminalNodeId(IN TerminalNodeId INT)
BEGIN
    SELECT u.*
    FROM UserProfiles u
    WHERE u.TerminalNodeId = TerminalNodeId AND u.IsDeleted = 0
    ORDER BY u.UserId;
END$$

-- The name of the (first) role the user is in.
CREATE PROCEDURE solranex_UserProfileSelectRole(IN UserId INT)
BEGIN
    SELECT r.RoleName
    FROM webpages_UsersInRoles ur JOIN webpages_Roles r ON r.RoleId = ur.RoleId
    WHERE ur.UserId = UserId
    ORDER BY r.RoleId
    LIMIT 1;
END$$

CREATE PROCEDURE solranex_UserProfileInsert(IN UserName TEXT, IN FullName TEXT, IN Email TEXT, IN Phone TEXT,
    IN LastActivityDate DATETIME(3), IN IsOnline TINYINT(1), IN IsDeleted TINYINT(1), IN BankId BIGINT,
    IN TerminalNodeId INT, IN Status INT, IN UserType TEXT, IN MerchantBranchId BIGINT, IN MerchantRefId INT,
    IN NotificationMethod INT, IN ForceChangePassword TINYINT(1), IN ExpirationDate DATETIME(3), IN FBToken TEXT,
    IN CurrentSessionId TEXT, IN Lang TEXT, IN CreatedByUserId INT)
BEGIN
    INSERT INTO UserProfiles (UserName, FullName, Email, Phone, LastActivityDate, IsOnline, IsDeleted, BankId,
                              TerminalNodeId, Status, UserType, MerchantBranchId, MerchantRefId, NotificationMethod,
                              ForceChangePassword, ExpirationDate, FBToken, CurrentSessionId, Lang, CreatedByUserId)
    VALUES (UserName, FullName, Email, Phone, LastActivityDate, IsOnline, IFNULL(IsDeleted, 0), BankId,
            TerminalNodeId, IFNULL(Status, 0), UserType, MerchantBranchId, MerchantRefId, NotificationMethod,
            ForceChangePassword, ExpirationDate, FBToken, CurrentSessionId, Lang, CreatedByUserId);
    SET @userId = LAST_INSERT_ID();
    -- The user's type is the user's role.
    IF UserType IS NOT NULL AND UserType <> '' THEN
        INSERT IGNORE INTO webpages_Roles (RoleName) VALUES (UserType);
        DELETE FROM webpages_UsersInRoles WHERE webpages_UsersInRoles.UserId = @userId;
        INSERT INTO webpages_UsersInRoles (UserId, RoleId)
        SELECT @userId, r.RoleId FROM webpages_Roles r WHERE r.RoleName = UserType;
    END IF;
    SELECT @userId;
END$$

CREATE PROCEDURE solranex_UserProfileUpdate(IN UserId INT, IN UserName TEXT, IN FullName TEXT, IN Email TEXT,
    IN Phone TEXT, IN LastActivityDate DATETIME(3), IN IsOnline TINYINT(1), IN IsDeleted TINYINT(1), IN BankId BIGINT,
    IN TerminalNodeId INT, IN Status INT, IN UserType TEXT, IN MerchantBranchId BIGINT, IN MerchantRefId INT,
    IN NotificationMethod INT, IN ForceChangePassword TINYINT(1), IN ExpirationDate DATETIME(3), IN FBToken TEXT,
    IN CurrentSessionId TEXT, IN Lang TEXT, IN CreatedByUserId INT)
BEGIN
    UPDATE UserProfiles u
    SET u.UserName = UserName, u.FullName = FullName, u.Email = Email, u.Phone = Phone,
        u.LastActivityDate = LastActivityDate, u.IsOnline = IsOnline, u.IsDeleted = IFNULL(IsDeleted, 0),
        u.BankId = BankId, u.TerminalNodeId = TerminalNodeId, u.Status = IFNULL(Status, 0), u.UserType = UserType,
        u.MerchantBranchId = MerchantBranchId, u.MerchantRefId = MerchantRefId, u.NotificationMethod = NotificationMethod,
        u.ForceChangePassword = ForceChangePassword, u.ExpirationDate = ExpirationDate, u.FBToken = FBToken,
        u.CurrentSessionId = CurrentSessionId, u.Lang = Lang, u.CreatedByUserId = CreatedByUserId
    WHERE u.UserId = UserId;
    SET @userId = UserId;
    -- The user's type is the user's role.
    IF UserType IS NOT NULL AND UserType <> '' THEN
        INSERT IGNORE INTO webpages_Roles (RoleName) VALUES (UserType);
        DELETE FROM webpages_UsersInRoles WHERE webpages_UsersInRoles.UserId = @userId;
        INSERT INTO webpages_UsersInRoles (UserId, RoleId)
        SELECT @userId, r.RoleId FROM webpages_Roles r WHERE r.RoleName = UserType;
    END IF;
    SELECT UserId;
END$$

-- A login or a logout: the session id and the online flag; a login from the mobile application also records the
-- device's push token.
CREATE PROCEDURE solranex_UserProfileUpdateLoginData(IN UserId INT, IN CurrentSessionId TEXT, IN IsOnline TINYINT(1),
                                                     IN FBToken TEXT, IN IsMobile TINYINT(1))
BEGIN
    UPDATE UserProfiles u
    SET u.CurrentSessionId = CurrentSessionId, u.IsOnline = IsOnline,
        u.FBToken = IF(IFNULL(IsMobile, 0) = 1, FBToken, u.FBToken)
    WHERE u.UserId = UserId;
END$$

-- Fills SearchResult with the users that match a search. Text filters match a part of the value; the other filters
-- apply when they are given (a zero id or a false IsOnline is not a filter). An approver whose approval rights do not
-- cover user operations (UserApproveStatus 0, 2 or 4: merchants, bulk payments, or both) sees merchant users only.
CREATE PROCEDURE solranex_UserProfileSearchFill(IN UserName TEXT, IN FullName TEXT, IN Email TEXT, IN Phone TEXT,
    IN UserType TEXT, IN IsOnline TINYINT(1), IN TerminalNodeId INT, IN BankId BIGINT, IN MerchantRefIdToGetTerminals INT,
    IN Status INT, IN IsDeleted TINYINT(1), IN MerchantRefId BIGINT, IN AggregatorId INT, IN UserApproveStatus INT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT u.UserId, u.UserName, u.FullName, u.Email, u.Phone, u.LastActivityDate, u.IsOnline, u.IsDeleted,
               u.BankId, u.TerminalNodeId, u.Status, u.UserType, u.MerchantBranchId, u.MerchantRefId,
               u.NotificationMethod, u.ForceChangePassword, u.ExpirationDate, u.Lang, u.CreatedByUserId,
               (SELECT r.RoleName FROM webpages_UsersInRoles ur JOIN webpages_Roles r ON r.RoleId = ur.RoleId
                WHERE ur.UserId = u.UserId ORDER BY r.RoleId LIMIT 1) AS UserTypeDescription,
               c.UserName AS CreatedByUserName
        FROM UserProfiles u LEFT JOIN UserProfiles c ON c.UserId = u.CreatedByUserId
        WHERE (IFNULL(UserName, '') = '' OR u.UserName LIKE CONCAT('%', UserName, '%'))
          AND (IFNULL(FullName, '') = '' OR u.FullName LIKE CONCAT('%', FullName, '%'))
          AND (IFNULL(Email, '') = '' OR u.Email LIKE CONCAT('%', Email, '%'))
          AND (IFNULL(Phone, '') = '' OR u.Phone LIKE CONCAT('%', Phone, '%'))
          AND (IFNULL(UserType, '') = '' OR u.UserType = UserType)
          AND (IFNULL(IsOnline, 0) = 0 OR u.IsOnline = 1)
          AND (IFNULL(TerminalNodeId, 0) = 0 OR u.TerminalNodeId = TerminalNodeId)
          AND (IFNULL(BankId, 0) = 0 OR u.BankId = BankId)
          AND (IFNULL(MerchantRefIdToGetTerminals, 0) = 0 OR u.TerminalNodeId IN
                (SELECT tm.NodeId FROM TerminalMerchants tm WHERE tm.MerchantRefId = MerchantRefIdToGetTerminals))
          AND (Status IS NULL OR u.Status = Status)
          AND (IsDeleted IS NULL OR u.IsDeleted = IsDeleted)
          AND (IFNULL(MerchantRefId, 0) = 0 OR u.MerchantRefId = MerchantRefId)
          AND (IFNULL(AggregatorId, 0) = 0 OR u.MerchantRefId IN
                (SELECT m.MerchantRefId FROM Merchants m WHERE m.MerchantRefId = AggregatorId OR m.AggregatorId = AggregatorId))
          AND (IFNULL(UserApproveStatus, -1) NOT IN (0, 2, 4) OR u.MerchantRefId IS NOT NULL);
END$$

-- All the users that match the search (the export).
CREATE PROCEDURE solranex_UserProfileSearch(IN UserName TEXT, IN FullName TEXT, IN Email TEXT, IN Phone TEXT,
    IN UserType TEXT, IN IsOnline TINYINT(1), IN TerminalNodeId INT, IN BankId BIGINT, IN MerchantRefIdToGetTerminals INT,
    IN Status INT, IN IsDeleted TINYINT(1), IN MerchantRefId BIGINT, IN AggregatorId INT, IN UserApproveStatus INT)
BEGIN
    CALL solranex_UserProfileSearchFill(UserName, FullName, Email, Phone, UserType, IsOnline, TerminalNodeId, BankId,
        MerchantRefIdToGetTerminals, Status, IsDeleted, MerchantRefId, AggregatorId, UserApproveStatus);
    CALL solranex_PageResult(NULL, NULL, 0, 0, 'UserId');
END$$

-- One page of the users that match the search.
CREATE PROCEDURE solranex_UserProfileSearchGrid(IN UserName TEXT, IN FullName TEXT, IN Email TEXT, IN Phone TEXT,
    IN UserType TEXT, IN IsOnline TINYINT(1), IN TerminalNodeId INT, IN BankId BIGINT, IN MerchantRefIdToGetTerminals INT,
    IN Status INT, IN IsDeleted TINYINT(1), IN MerchantRefId BIGINT, IN AggregatorId INT, IN UserApproveStatus INT,
    IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128), IN SortDir VARCHAR(8))
BEGIN
    CALL solranex_UserProfileSearchFill(UserName, FullName, Email, Phone, UserType, IsOnline, TerminalNodeId, BankId,
        MerchantRefIdToGetTerminals, Status, IsDeleted, MerchantRefId, AggregatorId, UserApproveStatus);
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'UserId');
END$$
DELIMITER ;
