-- ExceptionLogDBHelper: errors written by the services; an error's Id is the ticket number its user is shown.
DROP PROCEDURE IF EXISTS solranex_ExceptionLogSelect;
DROP PROCEDURE IF EXISTS solranex_ExceptionLogSelectByCommunicationLog;
DROP PROCEDURE IF EXISTS solranex_ExceptionLogInsert;
DROP PROCEDURE IF EXISTS solranex_ExceptionLogUpdate;
DROP PROCEDURE IF EXISTS solranex_ExceptionLogSearch;
DELIMITER $$
-- One error by Id, or all errors (newest first) when Id is null.
CREATE PROCEDURE solranex_ExceptionLogSelect(IN Id BIGINT)
BEGIN
    SELECT el.* FROM ExceptionLogs el WHERE Id IS NULL OR el.Id = Id ORDER BY el.Id DESC;
END$$

CREATE PROCEDURE solranex_ExceptionLogSelectByCommunicationLog(IN LogId BIGINT)
BEGIN
    SELECT el.* FROM ExceptionLogs el WHERE el.CommunicationLogId = LogId ORDER BY el.Id;
END$$

CREATE PROCEDURE solranex_ExceptionLogInsert(IN Data LONGTEXT, IN CommunicationLogId BIGINT, IN DateTime DATETIME(3),
                                             IN FileIndex INT, IN FilePrefix TEXT)
BEGIN
    INSERT INTO ExceptionLogs (Data, CommunicationLogId, DateTime, FileIndex, FilePrefix)
    VALUES (Data, NULLIF(CommunicationLogId, 0), DateTime, FileIndex, FilePrefix);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_ExceptionLogUpdate(IN Id BIGINT, IN Data LONGTEXT, IN CommunicationLogId BIGINT, IN DateTime DATETIME(3))
BEGIN
    UPDATE ExceptionLogs el
    SET el.Data = Data, el.CommunicationLogId = NULLIF(CommunicationLogId, 0), el.DateTime = DateTime
    WHERE el.Id = Id;
    SELECT Id;
END$$

-- Errors between dateFrom and dateto (a dateto without a time of day takes in that whole day), or the one whose
-- ticket number is ticketNo (0: any). One page; TotalCountParam, when given, is the total.
CREATE PROCEDURE solranex_ExceptionLogSearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
    IN SortDir VARCHAR(8), IN dateFrom DATETIME(3), IN dateto DATETIME(3), IN ticketNo BIGINT, IN TotalCountParam INT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT el.* FROM ExceptionLogs el
        WHERE (dateFrom IS NULL OR el.DateTime >= dateFrom)
          AND (dateto IS NULL OR el.DateTime < IF(TIME(dateto) = '00:00:00', dateto + INTERVAL 1 DAY,
                                                  dateto + INTERVAL 1 MICROSECOND))
          AND (IFNULL(ticketNo, 0) = 0 OR el.Id = ticketNo);
    CALL solranex_PageResultKnownTotal(SortCol, SortDir, DisplayStart, DisplayLength, 'Id', TotalCountParam);
END$$
DELIMITER ;
