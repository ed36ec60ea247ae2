-- SystemEventLogDBHelper: system events (their data is written to files, FileIndex names the file).
DROP PROCEDURE IF EXISTS solranex_SystemEventLogInsert;
DROP PROCEDURE IF EXISTS solranex_SystemEventLogUpdate;
DROP PROCEDURE IF EXISTS solranex_SystemLogSearch;
DELIMITER $$
CREATE PROCEDURE solranex_SystemEventLogInsert(IN DateTime DATETIME(3), IN EventType INT, IN EventSubType INT,
                                               IN ParentEventLogID INT, IN FileIndex INT)
BEGIN
    INSERT INTO SystemEventLogs (DateTime, EventType, EventSubType, ParentEventLogId, FileIndex)
    VALUES (DateTime, EventType, EventSubType, ParentEventLogID, FileIndex);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_SystemEventLogUpdate(IN ID INT, IN DateTime DATETIME(3), IN EventType INT, IN EventSubType INT,
                                               IN ParentEventLogID INT)
BEGIN
    UPDATE SystemEventLogs se
    SET se.DateTime = DateTime, se.EventType = EventType, se.EventSubType = EventSubType,
        se.ParentEventLogId = ParentEventLogID
    WHERE se.ID = ID;
    SELECT ID;
END$$

-- Events between DateTimeFrom and DateTimeTo (a DateTimeTo without a time of day takes in that whole day), of the
-- given type and sub type (null: any). One page.
CREATE PROCEDURE solranex_SystemLogSearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
    IN SortDir VARCHAR(8), IN DateTimeFrom DATETIME(3), IN DateTimeTo DATETIME(3), IN EventType INT, IN EventSubType INT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT se.* FROM SystemEventLogs se
        WHERE (DateTimeFrom IS NULL OR se.DateTime >= DateTimeFrom)
          AND (DateTimeTo IS NULL OR se.DateTime < IF(TIME(DateTimeTo) = '00:00:00', DateTimeTo + INTERVAL 1 DAY,
                                                      DateTimeTo + INTERVAL 1 MICROSECOND))
          AND (EventType IS NULL OR se.EventType = EventType)
          AND (EventSubType IS NULL OR se.EventSubType = EventSubType);
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'ID');
END$$
DELIMITER ;
