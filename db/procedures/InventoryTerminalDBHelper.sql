-- InventoryTerminalDBHelper
-- The inventory terminals: the one of an id, or the one deployed on a terminal (TerminalNodeId), or all.
DROP PROCEDURE IF EXISTS solranex_InventoryTerminalSelect;
DELIMITER $$
CREATE PROCEDURE solranex_InventoryTerminalSelect(IN TerminalNodeId INT, IN Id INT)
BEGIN
    SELECT it.* FROM InventoryItems_InventoryTerminal it
    WHERE IFNULL(it.IsDeleted, 0) = 0 AND (Id IS NULL OR it.Id = Id) AND (TerminalNodeId IS NULL OR it.TerminalNodeId = TerminalNodeId);
END$$
DELIMITER ;
