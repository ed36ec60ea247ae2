-- ApprovalPipelineDBHelper
-- Status values are those of PipelineStatus (Waiting = 1, Approved = 2, Rejected = 3, Deferred = 4); OperationType
-- those of PipelineOperations (Merchant = 1, User = 2, UserRegister = 3, Register = 4, MerchantOperationsOnly = 5, ...).
-- A list of ids reaches a procedure as the text "1,2,3".
DROP PROCEDURE IF EXISTS solranex_ApprovalPipelineSelect;
DROP PROCEDURE IF EXISTS solranex_ApprovalPipelineSelectCount;
DROP PROCEDURE IF EXISTS solranex_ApprovalPipelineChildId;
DROP PROCEDURE IF EXISTS solranex_ApprovalPipelineSelectByMagicField;
DROP PROCEDURE IF EXISTS solranex_UpdateApprovalPipelineStatus;
DROP PROCEDURE IF EXISTS solranex_IsApprovalPipelineNotWaiting;
DROP PROCEDURE IF EXISTS solranex_ApprovalPipelineInsert;
DROP PROCEDURE IF EXISTS solranex_ApprovalPipelineUpdate;
DROP PROCEDURE IF EXISTS solranex_ApprovalPipelineSearchFill;
DROP PROCEDURE IF EXISTS solranex_ApprovalPipelineSearch;
DROP PROCEDURE IF EXISTS solranex_ApprovalPipelineSearchGrid;
DROP PROCEDURE IF EXISTS solranex_ApprovalPipelineIdsSearch;
DELIMITER $$
-- A pipeline of the bank BankID (0 or null: of any bank).
CREATE PROCEDURE solranex_ApprovalPipelineSelect(IN Id BIGINT, IN BankID BIGINT)
BEGIN
    SELECT ap.Id, ap.MakerId, ap.CheckerId, ap.CreationDate, ap.CheckingDate, ap.BankId, ap.Status, ap.ActionType,
           ap.OperationType, ap.RejectReason, ap.SerializedRequest, ap.OldDataUpdateSerialized, ap.ParentId, ap.MagicField
    FROM ApprovalPipelines ap
    WHERE ap.Id = Id AND (IFNULL(BankID, 0) = 0 OR ap.BankId = BankID);
END$$

-- How many pipelines of the bank with this action type and status reached that status on the day of Date (a checked
-- pipeline on its checking day, one not yet checked on its creation day).
CREATE PROCEDURE solranex_ApprovalPipelineSelectCount(IN BankID BIGINT, IN ActionType INT, IN Status INT, IN Date DATETIME(3))
BEGIN
    SELECT COUNT(*)
    FROM ApprovalPipelines ap
    WHERE ap.BankId = BankID AND ap.ActionType = ActionType AND ap.Status = Status
      AND IFNULL(ap.CheckingDate, ap.CreationDate) >= DATE(Date)
      AND IFNULL(ap.CheckingDate, ap.CreationDate) < DATE(Date) + INTERVAL 1 DAY;
END$$

-- The newest pipeline made from the pipeline ParentId (no row: none).
CREATE PROCEDURE solranex_ApprovalPipelineChildId(IN ParentId BIGINT)
BEGIN
    SELECT ap.Id FROM ApprovalPipelines ap WHERE ap.ParentId = ParentId ORDER BY ap.Id DESC LIMIT 1;
END$$

-- The newest pipeline about the record magicField (a merchant's MerchantRefId, a user's UserId) for an operation
-- type, in the bank bankId (0: any bank); the callers look at its status.
CREATE PROCEDURE solranex_ApprovalPipelineSelectByMagicField(IN magicField TEXT, IN bankId BIGINT, IN operationType INT)
BEGIN
    SELECT ap.Id, ap.MakerId, ap.CheckerId, ap.CreationDate, ap.CheckingDate, ap.BankId, ap.Status, ap.ActionType,
           ap.OperationType, ap.RejectReason, ap.SerializedRequest, ap.OldDataUpdateSerialized, ap.ParentId, ap.MagicField
    FROM ApprovalPipelines ap
    WHERE ap.MagicField = magicField AND ap.OperationType = operationType
      AND (IFNULL(bankId, 0) = 0 OR ap.BankId = bankId)
    ORDER BY ap.Id DESC
    LIMIT 1;
END$$

-- Sets the status of the pipelines IDs ("1,2,3").
CREATE PROCEDURE solranex_UpdateApprovalPipelineStatus(IN IDs TEXT, IN Status INT)
BEGIN
    UPDATE ApprovalPipelines ap SET ap.Status = Status WHERE FIND_IN_SET(ap.Id, IDs) > 0;
END$$

-- How many of the pipelines IDs ("1,2,3") are not waiting.
CREATE PROCEDURE solranex_IsApprovalPipelineNotWaiting(IN IDs TEXT)
BEGIN
    SELECT COUNT(*) FROM ApprovalPipelines ap WHERE FIND_IN_SET(ap.Id, IDs) > 0 AND ap.Status <> 1;
END$$

CREATE PROCEDURE solranex_ApprovalPipelineInsert(IN MakerId INT, IN CheckerId INT, IN CreationDate DATETIME(3),
    IN CheckingDate DATETIME(3), IN BankId BIGINT, IN ActionType INT, IN Status INT, IN OperationType INT,
    IN RejectReason TEXT, IN SerializedRequest LONGTEXT, IN OldDataUpdateSerialized LONGTEXT, IN ParentId BIGINT,
    IN MagicField TEXT)
BEGIN
    INSERT INTO ApprovalPipelines (MakerId, CheckerId, CreationDate, CheckingDate, BankId, Status, ActionType,
                                   OperationType, RejectReason, SerializedRequest, OldDataUpdateSerialized, ParentId,
                                   MagicField)
    VALUES (MakerId, CheckerId, CreationDate, CheckingDate, BankId, Status, ActionType, OperationType, RejectReason,
            SerializedRequest, OldDataUpdateSerialized, ParentId, MagicField);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_ApprovalPipelineUpdate(IN Id BIGINT, IN MakerId INT, IN CheckerId INT, IN CreationDate DATETIME(3),
    IN CheckingDate DATETIME(3), IN BankId BIGINT, IN ActionType INT, IN Status INT, IN OperationType INT,
    IN RejectReason TEXT, IN SerializedRequest LONGTEXT, IN OldDataUpdateSerialized LONGTEXT, IN ParentId BIGINT,
    IN MagicField TEXT)
BEGIN
    UPDATE ApprovalPipelines ap
    SET ap.MakerId = MakerId, ap.CheckerId = CheckerId, ap.CreationDate = CreationDate, ap.CheckingDate = CheckingDate,
        ap.BankId = BankId, ap.Status = Status, ap.ActionType = ActionType, ap.OperationType = OperationType,
        ap.RejectReason = RejectReason, ap.SerializedRequest = SerializedRequest,
        ap.OldDataUpdateSerialized = OldDataUpdateSerialized, ap.ParentId = ParentId, ap.MagicField = MagicField
    WHERE ap.Id = Id;
    SELECT Id;
END$$

-- Fills SearchResult with the pipelines that match a search, each with its maker's and checker's names, the record
-- it is about (DestinationName: "MerchantId-MerchantName" or "UserId-UserName", from MagicField) and its last error.
-- A filter applies when given (null or 0 is no filter):
--   BankId, PipelineId (the pipeline's Id), MakerUserId, CheckerUserId, StatusId, OperationType, ActionType, MagicField;
--   ModuleId: the operation type (the module an approver is given rights on);
--   MerchantRefId: pipelines that the merchant's users made or that are about the merchant;
--   CreationDateFrom/CreationDateTo bound the creation date (a CreationDateTo without a time takes in that whole day);
--   IsAggregatorRequest (true): pipelines that merchant or aggregator users made (those a BankAggregatorApprover checks);
--   ActionTypeList/OperationTypeList: "1,2,3" lists of action or operation types;
--   BulkBatchID: the pipelines that the bulk approval BulkBatchID takes in;
--   UserId, the user who searches: an Approver or BankAggregatorApprover sees the pipelines of the operations that his
--   ApprovalModuleAccesses cover (a User pipeline made by a BankMerchantsAdministrator, AggregatorMerchantAdmin or
--   AggregatorAccountAdmin needs the Merchant right), ItSupport and DBA see all, any other user the pipelines he made.
CREATE PROCEDURE solranex_ApprovalPipelineSearchFill(IN BankId BIGINT, IN PipelineId BIGINT, IN UserId BIGINT,
    IN MakerUserId BIGINT, IN CheckerUserId BIGINT, IN MerchantRefId INT, IN ModuleId INT, IN CreationDateFrom DATETIME(3),
    IN CreationDateTo DATETIME(3), IN StatusId INT, IN MagicField TEXT, IN OperationType INT, IN ActionType INT,
    IN IsAggregatorRequest TINYINT(1), IN ActionTypeList TEXT, IN OperationTypeList TEXT, IN BulkBatchID BIGINT)
BEGIN
    DECLARE searcherType TEXT DEFAULT NULL;
    IF IFNULL(UserId, 0) <> 0 THEN
        SELECT su.UserType INTO searcherType FROM UserProfiles su WHERE su.UserId = UserId;
    END IF;

    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT ap.Id, ap.CreationDate, ap.CheckingDate, ap.Status, ap.ActionType, ap.OperationType, ap.RejectReason,
               ap.MakerId, ap.CheckerId, ap.BankId, ap.MagicField, ap.ParentId,
               mk.UserName AS MakerName, ck.UserName AS CheckerName,
               CASE WHEN ap.OperationType IN (1, 4, 5) THEN
                        (SELECT CONCAT(CAST(dm.MerchantId AS CHAR), '-', IFNULL(dm.MerchantName, '')) FROM Merchants dm
                         WHERE CAST(dm.MerchantRefId AS CHAR) = ap.MagicField)
                    WHEN ap.OperationType IN (2, 3) THEN
                        (SELECT CONCAT(CAST(du.UserId AS CHAR), '-', IFNULL(du.UserName, '')) FROM UserProfiles du
                         WHERE CAST(du.UserId AS CHAR) = ap.MagicField)
               END AS DestinationName,
               (SELECT e.MessageError FROM ApprovalPipelineErrors e WHERE e.PipelineId = ap.Id
                ORDER BY e.Id DESC LIMIT 1) AS MessageError
        FROM ApprovalPipelines ap
            LEFT JOIN UserProfiles mk ON mk.UserId = ap.MakerId
            LEFT JOIN UserProfiles ck ON ck.UserId = ap.CheckerId
        WHERE (IFNULL(BankId, 0) = 0 OR ap.BankId = BankId)
          AND (IFNULL(PipelineId, 0) = 0 OR ap.Id = PipelineId)
          AND (IFNULL(MakerUserId, 0) = 0 OR ap.MakerId = MakerUserId)
          AND (IFNULL(CheckerUserId, 0) = 0 OR ap.CheckerId = CheckerUserId)
          AND (IFNULL(StatusId, 0) = 0 OR ap.Status = StatusId)
          AND (IFNULL(OperationType, 0) = 0 OR ap.OperationType = OperationType)
          AND (IFNULL(ActionType, 0) = 0 OR ap.ActionType = ActionType)
          AND (IFNULL(ModuleId, 0) = 0 OR ap.OperationType = ModuleId)
          AND (IFNULL(MagicField, '') = '' OR ap.MagicField = MagicField)
          AND (IFNULL(MerchantRefId, 0) = 0 OR mk.MerchantRefId = MerchantRefId
               OR (ap.OperationType IN (1, 4, 5) AND ap.MagicField = CAST(MerchantRefId AS CHAR)))
          AND (CreationDateFrom IS NULL OR ap.CreationDate >= CreationDateFrom)
          AND (CreationDateTo IS NULL OR ap.CreationDate < IF(TIME(CreationDateTo) = '00:00:00',
                                                              CreationDateTo + INTERVAL 1 DAY,
                                                              CreationDateTo + INTERVAL 1 MICROSECOND))
          AND (IFNULL(IsAggregatorRequest, 0) = 0
               OR mk.UserType IN ('Merchant', 'AggregatorMerchantAdmin', 'AggregatorAccountAdmin'))
          AND (IFNULL(ActionTypeList, '') = '' OR FIND_IN_SET(ap.ActionType, REPLACE(ActionTypeList, ' ', '')) > 0)
          AND (IFNULL(OperationTypeList, '') = ''
               OR FIND_IN_SET(ap.OperationType, REPLACE(OperationTypeList, ' ', '')) > 0)
          AND (IFNULL(BulkBatchID, 0) = 0 OR EXISTS (SELECT 1 FROM BulkApprovalDetails bad
                                                      WHERE bad.BulkApprovalMasterId = BulkBatchID AND bad.ApprovalId = ap.Id))
          AND (IFNULL(UserId, 0) = 0
               OR searcherType IN ('ItSupport', 'DBA')
               OR (searcherType IN ('Approver', 'BankAggregatorApprover') AND EXISTS (
                      SELECT 1 FROM ApprovalModuleAccesses ama
                      WHERE ama.UserId = UserId
                        AND ama.PipelineOperation = IF(ap.OperationType = 2 AND mk.UserType IN
                                ('BankMerchantsAdministrator', 'AggregatorMerchantAdmin', 'AggregatorAccountAdmin'),
                                1, ap.OperationType)))
               OR (IFNULL(searcherType, '') NOT IN ('ItSupport', 'DBA', 'Approver', 'BankAggregatorApprover')
                   AND ap.MakerId = UserId));
END$$

-- All the pipelines that match the search, paged and sorted as asked (the export).
CREATE PROCEDURE solranex_ApprovalPipelineSearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
    IN SortDir VARCHAR(8), IN BankId BIGINT, IN PipelineId BIGINT, IN UserId BIGINT, IN MakerUserId BIGINT,
    IN CheckerUserId BIGINT, IN MerchantRefId INT, IN ModuleId INT, IN CreationDateFrom DATETIME(3),
    IN CreationDateTo DATETIME(3), IN StatusId INT, IN MagicField TEXT, IN OperationType INT, IN ActionType INT,
    IN IsAggregatorRequest TINYINT(1), IN ActionTypeList TEXT, IN OperationTypeList TEXT, IN BulkBatchID BIGINT)
BEGIN
    CALL solranex_ApprovalPipelineSearchFill(BankId, PipelineId, UserId, MakerUserId, CheckerUserId, MerchantRefId,
        ModuleId, CreationDateFrom, CreationDateTo, StatusId, MagicField, OperationType, ActionType, IsAggregatorRequest,
        ActionTypeList, OperationTypeList, BulkBatchID);
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'Id');
END$$

-- One page of the pipelines that match the search (the grid).
CREATE PROCEDURE solranex_ApprovalPipelineSearchGrid(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
    IN SortDir VARCHAR(8), IN BankId BIGINT, IN PipelineId BIGINT, IN UserId BIGINT, IN MakerUserId BIGINT,
    IN CheckerUserId BIGINT, IN MerchantRefId INT, IN ModuleId INT, IN CreationDateFrom DATETIME(3),
    IN CreationDateTo DATETIME(3), IN StatusId INT, IN MagicField TEXT, IN OperationType INT, IN ActionType INT,
    IN IsAggregatorRequest TINYINT(1), IN ActionTypeList TEXT, IN OperationTypeList TEXT, IN BulkBatchID BIGINT)
BEGIN
    CALL solranex_ApprovalPipelineSearchFill(BankId, PipelineId, UserId, MakerUserId, CheckerUserId, MerchantRefId,
        ModuleId, CreationDateFrom, CreationDateTo, StatusId, MagicField, OperationType, ActionType, IsAggregatorRequest,
        ActionTypeList, OperationTypeList, BulkBatchID);
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'Id');
END$$

-- The ids and action types of the waiting pipelines that match the search (StatusId, when given, in place of
-- waiting): those a bulk approval can take in.
CREATE PROCEDURE solranex_ApprovalPipelineIdsSearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
    IN SortDir VARCHAR(8), IN BankId BIGINT, IN PipelineId BIGINT, IN UserId BIGINT, IN MakerUserId BIGINT,
    IN CheckerUserId BIGINT, IN MerchantRefId INT, IN ModuleId INT, IN CreationDateFrom DATETIME(3),
    IN CreationDateTo DATETIME(3), IN StatusId INT, IN MagicField TEXT, IN OperationType INT, IN ActionType INT,
    IN IsAggregatorRequest TINYINT(1), IN ActionTypeList TEXT, IN OperationTypeList TEXT, IN BulkBatchID BIGINT)
BEGIN
    CALL solranex_ApprovalPipelineSearchFill(BankId, PipelineId, UserId, MakerUserId, CheckerUserId, MerchantRefId,
        ModuleId, CreationDateFrom, CreationDateTo, IF(IFNULL(StatusId, 0) = 0, 1, StatusId), MagicField, OperationType,
        ActionType, IsAggregatorRequest, ActionTypeList, OperationTypeList, BulkBatchID);
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'Id');
END$$
DELIMITER ;
