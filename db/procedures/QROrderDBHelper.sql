-- QROrderDBHelper
DROP PROCEDURE IF EXISTS solranex_QROrderSelect;
DROP PROCEDURE IF EXISTS solranex_QROrderInsert;
DROP PROCEDURE IF EXISTS solranex_QROrderUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_QROrderSelect(IN Id BIGINT)
BEGIN
    SELECT q.* FROM QROrders q WHERE q.Id = Id;
END$$

CREATE PROCEDURE solranex_QROrderInsert(IN mVisaOrderId BIGINT, IN PWMSTxnId INT, IN Validity BIGINT, IN MerchantReference TEXT,
    IN MerchantRefId INT, IN TerminalNodeId INT, IN OrderId TEXT, IN BillNumber TEXT, IN AdditionalDataField TEXT,
    IN TransactionId BIGINT, IN TransactionReference TEXT, IN ReqTerminalNodeId INT, IN OrderSource INT)
BEGIN
    INSERT INTO QROrders (mVisaOrderId, PWMSTxnId, Validity, MerchantReference, MerchantRefId, TerminalNodeId, OrderId, BillNumber,
                          AdditionalDataField, TransactionId, TransactionReference, ReqTerminalNodeId, OrderSource, CreateDate)
    VALUES (mVisaOrderId, PWMSTxnId, Validity, MerchantReference, MerchantRefId, TerminalNodeId, OrderId, BillNumber,
            AdditionalDataField, TransactionId, TransactionReference, ReqTerminalNodeId, IFNULL(OrderSource, 0), NOW(3));
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_QROrderUpdate(IN Id BIGINT, IN mVisaOrderId BIGINT, IN PWMSTxnId INT, IN Validity BIGINT,
    IN MerchantReference TEXT, IN MerchantRefId INT, IN TerminalNodeId INT, IN OrderId TEXT, IN BillNumber TEXT,
    IN AdditionalDataField TEXT, IN TransactionId BIGINT, IN TransactionReference TEXT, IN ReqTerminalNodeId INT, IN OrderSource INT)
BEGIN
    UPDATE QROrders q
    SET q.mVisaOrderId = mVisaOrderId, q.PWMSTxnId = PWMSTxnId, q.Validity = Validity, q.MerchantReference = MerchantReference,
        q.MerchantRefId = MerchantRefId, q.TerminalNodeId = TerminalNodeId, q.OrderId = OrderId, q.BillNumber = BillNumber,
        q.AdditionalDataField = AdditionalDataField, q.TransactionId = TransactionId, q.TransactionReference = TransactionReference,
        q.ReqTerminalNodeId = ReqTerminalNodeId, q.OrderSource = IFNULL(OrderSource, 0)
    WHERE q.Id = Id;
    SELECT Id;
END$$
DELIMITER ;

-- mVisa P2M payments: the QR order a payment paid, the QR order of an mVisa order.
DROP PROCEDURE IF EXISTS solranex_QROrderSelectByTransactionId;
DROP PROCEDURE IF EXISTS solranex_QROrderSelectBymVisaOrderId;
DELIMITER $$
CREATE PROCEDURE solranex_QROrderSelectByTransactionId(IN TransactionId BIGINT)
BEGIN
    SELECT q.* FROM QROrders q WHERE q.TransactionId = TransactionId ORDER BY q.Id DESC LIMIT 1;
END$$

CREATE PROCEDURE solranex_QROrderSelectBymVisaOrderId(IN mVisaOrderId BIGINT)
BEGIN
    SELECT q.* FROM QROrders q WHERE q.mVisaOrderId = mVisaOrderId ORDER BY q.Id DESC LIMIT 1;
END$$
DELIMITER ;
