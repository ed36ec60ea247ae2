-- mVisaOrderDBHelper: the mVisa orders of QR orders, paid by an mVisa payment.
DROP PROCEDURE IF EXISTS solranex_mVisaOrderSelect;
DROP PROCEDURE IF EXISTS solranex_mVisaOrderSelectBymVisaTransactionId;
DROP PROCEDURE IF EXISTS solranex_mVisaOrderInsert;
DROP PROCEDURE IF EXISTS solranex_mVisaOrderUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_mVisaOrderSelect(IN Id BIGINT)
BEGIN
    SELECT mo.* FROM mVisaOrders mo WHERE mo.Id = Id;
END$$

CREATE PROCEDURE solranex_mVisaOrderSelectBymVisaTransactionId(IN mVisaTransactionId BIGINT)
BEGIN
    SELECT mo.* FROM mVisaOrders mo WHERE mo.mVisaTransactionId = mVisaTransactionId ORDER BY mo.Id DESC LIMIT 1;
END$$

CREATE PROCEDURE solranex_mVisaOrderInsert(IN Amount DECIMAL(20,4), IN Date DATETIME(3), IN TerminalNodeId INT, IN OrderId TEXT,
    IN Status INT, IN mVisaTransactionId BIGINT)
BEGIN
    INSERT INTO mVisaOrders (Amount, Date, TerminalNodeId, OrderId, Status, mVisaTransactionId)
    VALUES (Amount, Date, TerminalNodeId, OrderId, Status, mVisaTransactionId);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_mVisaOrderUpdate(IN Id BIGINT, IN Amount DECIMAL(20,4), IN Date DATETIME(3), IN TerminalNodeId INT,
    IN OrderId TEXT, IN Status INT, IN mVisaTransactionId BIGINT)
BEGIN
    UPDATE mVisaOrders mo SET mo.Amount = Amount, mo.Date = Date, mo.TerminalNodeId = TerminalNodeId, mo.OrderId = OrderId,
        mo.Status = Status, mo.mVisaTransactionId = mVisaTransactionId
    WHERE mo.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
