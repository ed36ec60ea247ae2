-- TerminalDBHelper
DROP PROCEDURE IF EXISTS solranex_AssignTerminalToAppVersion;
DELIMITER $$
CREATE PROCEDURE solranex_AssignTerminalToAppVersion(IN NodeId INT, IN ApplicationVersionId INT, IN IsUpdateNow TINYINT(1),
    IN UpdateStartDate DATETIME(3), IN UpdateTimeFrom TIME, IN UpdateTimeTo TIME)
BEGIN
    UPDATE Terminals t
    SET t.ApplicationVersionId = ApplicationVersionId, t.IsUpdateNow = IsUpdateNow, t.UpdateStartDate = UpdateStartDate,
        t.UpdateTimeFrom = UpdateTimeFrom, t.UpdateTimeTo = UpdateTimeTo, t.IsUpdated = 0
    WHERE t.NodeId = NodeId;
    SELECT ROW_COUNT();
END$$
DELIMITER ;
