-- TerminalsHeartBeatsDBHelper
DROP PROCEDURE IF EXISTS solranex_TerminalsHeartBeatsSelect;
DROP PROCEDURE IF EXISTS solranex_TerminalsHeartBeatsUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_TerminalsHeartBeatsSelect(IN TerminalNodeID INT)
BEGIN
    SELECT hb.* FROM TerminalsHeartBeats hb WHERE hb.TerminalNodeId = TerminalNodeID;
END$$

-- The last beat of a terminal: its row, made at its first beat.
CREATE PROCEDURE solranex_TerminalsHeartBeatsUpdate(IN TerminalNodeID INT, IN LastBeatTime DATETIME(3))
BEGIN
    INSERT INTO TerminalsHeartBeats (TerminalNodeId, LastBeatTime) VALUES (TerminalNodeID, LastBeatTime)
    ON DUPLICATE KEY UPDATE LastBeatTime = VALUES(LastBeatTime);
    SELECT TerminalNodeID;
END$$
DELIMITER ;
