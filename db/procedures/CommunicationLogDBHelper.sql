-- CommunicationLogDBHelper: the log of messages exchanged with terminals, merchants and hosts.
DROP PROCEDURE IF EXISTS solranex_CommunicationLogSearch;
DROP PROCEDURE IF EXISTS solranex_CommunicationLogSelect;
DROP PROCEDURE IF EXISTS solranex_CheckRequestReplay;
DROP PROCEDURE IF EXISTS solranex_CommunicationLogInsert;
DROP PROCEDURE IF EXISTS solranex_CommunicationLogUpdate;
DELIMITER $$
-- Logs that match every filter given (0, null or empty leaves a filter out): bankId through the log's terminal or
-- merchant, ticketNo is an error ticket (the id of an ExceptionLogs row) and finds the log that the error was written
-- for, TxnTypeId and ResponseCode are those of the log's transaction, dateFrom/dateto bound the insertion date (a
-- dateto without a time of day takes in that whole day). One page; TotalCountParam, when given, is the total.
CREATE PROCEDURE solranex_CommunicationLogSearch(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
    IN SortDir VARCHAR(8), IN bankId BIGINT, IN BatchId INT, IN messageTypeId INT, IN messageFormatId INT,
    IN dateFrom DATETIME(3), IN dateto DATETIME(3), IN ticketNo BIGINT, IN TxnTypeId INT, IN ResponseCode INT,
    IN ServiceName VARCHAR(255), IN merchantRefId INT, IN terminalNodeId INT, IN TotalCountParam INT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT cl.*, mt.Name AS MessageType, mf.Name AS MessageFormat, m.MerchantId, t.TerminalId
        FROM CommunicationLogs cl
        LEFT JOIN CommuncationMessageTypes mt ON mt.Id = cl.MessageTypeId
        LEFT JOIN CommunicationMessageFormats mf ON mf.Id = cl.MessageFormatId
        LEFT JOIN Merchants m ON m.MerchantRefId = cl.MerchantRefId
        LEFT JOIN Terminals t ON t.NodeId = cl.TerminalNodeId
        LEFT JOIN Transactions tx ON tx.ID = cl.TransactionLogId
        WHERE (IFNULL(bankId, 0) = 0 OR t.BankId = bankId OR m.BankId = bankId)
          AND (IFNULL(BatchId, 0) = 0 OR cl.BatchId = BatchId)
          AND (IFNULL(messageTypeId, 0) = 0 OR cl.MessageTypeId = messageTypeId)
          AND (IFNULL(messageFormatId, 0) = 0 OR cl.MessageFormatId = messageFormatId)
          AND (dateFrom IS NULL OR cl.InsertionDate >= dateFrom)
          AND (dateto IS NULL OR cl.InsertionDate < IF(TIME(dateto) = '00:00:00', dateto + INTERVAL 1 DAY,
                                                       dateto + INTERVAL 1 MICROSECOND))
          AND (IFNULL(ticketNo, 0) = 0 OR cl.Id = (SELECT el.CommunicationLogId FROM ExceptionLogs el WHERE el.Id = ticketNo))
          AND (IFNULL(TxnTypeId, 0) = 0 OR tx.TxnTypeId = TxnTypeId)
          AND (IFNULL(ResponseCode, 0) = 0 OR tx.ResponseCode = ResponseCode)
          AND (IFNULL(ServiceName, '') = '' OR cl.ServiceName LIKE CONCAT('%', ServiceName, '%'))
          AND (IFNULL(merchantRefId, 0) = 0 OR cl.MerchantRefId = merchantRefId)
          AND (IFNULL(terminalNodeId, 0) = 0 OR cl.TerminalNodeId = terminalNodeId);
    CALL solranex_PageResultKnownTotal(SortCol, SortDir, DisplayStart, DisplayLength, 'Id', TotalCountParam);
END$$

-- One log by Id; without an Id (null or 0), the log of terminal TerminalId (its terminal id) with request time RequestDateTime.
CREATE PROCEDURE solranex_CommunicationLogSelect(IN Id BIGINT, IN TerminalId DECIMAL(20,0), IN RequestDateTime VARCHAR(255))
BEGIN
    IF IFNULL(Id, 0) <> 0 THEN
        SELECT cl.* FROM CommunicationLogs cl WHERE cl.Id = Id;
    ELSE
        SELECT cl.* FROM CommunicationLogs cl JOIN Terminals t ON t.NodeId = cl.TerminalNodeId
        WHERE t.TerminalId = TerminalId AND cl.RequestDateTime = RequestDateTime
        ORDER BY cl.Id
        LIMIT 1;
    END IF;
END$$

-- 1 when terminal TerminalId (its terminal id) already sent a request with this request time: a replay; else 0.
CREATE PROCEDURE solranex_CheckRequestReplay(IN TerminalId DECIMAL(20,0), IN RequestDateTime VARCHAR(255))
BEGIN
    SELECT EXISTS (
        SELECT 1 FROM CommunicationLogs cl JOIN Terminals t ON t.NodeId = cl.TerminalNodeId
        WHERE t.TerminalId = TerminalId AND cl.RequestDateTime = RequestDateTime
    ) AS IsReplay;
END$$

CREATE PROCEDURE solranex_CommunicationLogInsert(IN TransactionLogId BIGINT, IN MessageTypeId INT, IN MessageFormatId INT,
    IN BatchId INT, IN InsertionDate DATETIME(3), IN LastUpdateDate DATETIME(3), IN RequestDateTime VARCHAR(255),
    IN ServiceName TEXT, IN MerchantRefId INT, IN TerminalNodeId INT, IN FileIndex INT, IN FilePrefix TEXT)
BEGIN
    INSERT INTO CommunicationLogs (TransactionLogId, MessageTypeId, MessageFormatId, BatchId, InsertionDate, LastUpdateDate,
                                   RequestDateTime, ServiceName, MerchantRefId, TerminalNodeId, FileIndex, FilePrefix)
    VALUES (TransactionLogId, MessageTypeId, MessageFormatId, BatchId, InsertionDate, LastUpdateDate,
            RequestDateTime, ServiceName, MerchantRefId, TerminalNodeId, FileIndex, FilePrefix);
    SELECT LAST_INSERT_ID();
END$$

-- FileIndex and FilePrefix are not passed and keep their values; so does InsertionDate when it is not given.
CREATE PROCEDURE solranex_CommunicationLogUpdate(IN Id BIGINT, IN TransactionLogId BIGINT, IN MessageTypeId INT,
    IN MessageFormatId INT, IN BatchId INT, IN InsertionDate DATETIME(3), IN LastUpdateDate DATETIME(3),
    IN RequestDateTime VARCHAR(255), IN ServiceName TEXT, IN MerchantRefId INT, IN TerminalNodeId INT)
BEGIN
    UPDATE CommunicationLogs cl
    SET cl.TransactionLogId = TransactionLogId, cl.MessageTypeId = MessageTypeId, cl.MessageFormatId = MessageFormatId,
        cl.BatchId = BatchId, cl.InsertionDate = COALESCE(InsertionDate, cl.InsertionDate),
        cl.LastUpdateDate = LastUpdateDate, cl.RequestDateTime = RequestDateTime,
        cl.ServiceName = ServiceName, cl.MerchantRefId = MerchantRefId, cl.TerminalNodeId = TerminalNodeId
    WHERE cl.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
