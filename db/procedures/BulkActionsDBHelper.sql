-- BulkActionsDBHelper
-- StatusId values are those of BulkActionsStatus (New = 1: queued for the bulk worker).
DROP PROCEDURE IF EXISTS solranex_BulkActionsSelect;
DROP PROCEDURE IF EXISTS solranex_SelectInQueuedBulkActions;
DROP PROCEDURE IF EXISTS solranex_BulkActionsInsert;
DROP PROCEDURE IF EXISTS solranex_BulkActionsUpdate;
DELIMITER $$
-- The bulk action of an id or of a bulk merchant, terminal or approval master (null is no filter).
CREATE PROCEDURE solranex_BulkActionsSelect(IN Id INT, IN BulkMerchantMasterId BIGINT, IN BulkTerminalMasterId BIGINT,
    IN BulkApprovalMasterId BIGINT)
BEGIN
    SELECT ba.Id, ba.BulkMerchantMasterId, ba.BulkTerminalMasterId, ba.BulkApprovalMasterId, ba.CreationDate,
           ba.UpdatedDate, ba.StatusId, ba.OnSpot
    FROM BulkActions ba
    WHERE (Id IS NULL OR ba.Id = Id)
      AND (BulkMerchantMasterId IS NULL OR ba.BulkMerchantMasterId = BulkMerchantMasterId)
      AND (BulkTerminalMasterId IS NULL OR ba.BulkTerminalMasterId = BulkTerminalMasterId)
      AND (BulkApprovalMasterId IS NULL OR ba.BulkApprovalMasterId = BulkApprovalMasterId)
    ORDER BY ba.Id DESC
    LIMIT 1;
END$$

-- The queued bulk actions (New) that run on the spot or in the bulk hours (OnSpot), of a type: 1 bulk approvals,
-- 2 bulk terminal files; oldest first.
CREATE PROCEDURE solranex_SelectInQueuedBulkActions(IN TypeId INT, IN OnSpot TINYINT(1))
BEGIN
    SELECT ba.Id, ba.BulkMerchantMasterId, ba.BulkTerminalMasterId, ba.BulkApprovalMasterId, ba.CreationDate,
           ba.UpdatedDate, ba.StatusId, ba.OnSpot
    FROM BulkActions ba
    WHERE ba.StatusId = 1 AND ba.OnSpot = OnSpot
      AND ((TypeId = 1 AND ba.BulkApprovalMasterId IS NOT NULL) OR (TypeId = 2 AND ba.BulkTerminalMasterId IS NOT NULL))
    ORDER BY ba.Id;
END$$

CREATE PROCEDURE solranex_BulkActionsInsert(IN BulkMerchantMasterId BIGINT, IN BulkTerminalMasterId BIGINT,
    IN BulkApprovalMasterId BIGINT, IN CreationDate DATETIME(3), IN StatusId INT, IN OnSpot TINYINT(1))
BEGIN
    INSERT INTO BulkActions (BulkMerchantMasterId, BulkTerminalMasterId, BulkApprovalMasterId, CreationDate, StatusId, OnSpot)
    VALUES (BulkMerchantMasterId, BulkTerminalMasterId, BulkApprovalMasterId, CreationDate, StatusId, IFNULL(OnSpot, 0));
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_BulkActionsUpdate(IN Id INT, IN UpdatedDate DATETIME(3), IN StatusId INT)
BEGIN
    UPDATE BulkActions ba SET ba.UpdatedDate = UpdatedDate, ba.StatusId = StatusId WHERE ba.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
