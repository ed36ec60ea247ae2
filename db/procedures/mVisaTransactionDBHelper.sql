-- mVisaTransactionDBHelper: the mVisa switch's data of a P2M payment, by its transaction or its retrieval reference number.
DROP PROCEDURE IF EXISTS solranex_mVisaTransactionSelectByTransactionId;
DROP PROCEDURE IF EXISTS solranex_mVisaTransactionSelectByReferenceNumber;
DROP PROCEDURE IF EXISTS solranex_mVisaTransactionInsert;
DROP PROCEDURE IF EXISTS solranex_mVisaTransactionUpdate;
DELIMITER $$
CREATE PROCEDURE solranex_mVisaTransactionSelectByTransactionId(IN TransactionId BIGINT)
BEGIN
    SELECT mt.* FROM mVisaTransactions mt WHERE mt.TransactionId = TransactionId ORDER BY mt.Id DESC LIMIT 1;
END$$

CREATE PROCEDURE solranex_mVisaTransactionSelectByReferenceNumber(IN ReferenceNumber TEXT)
BEGIN
    SELECT mt.* FROM mVisaTransactions mt WHERE mt.ReferenceNumber = ReferenceNumber ORDER BY mt.Id DESC LIMIT 1;
END$$

CREATE PROCEDURE solranex_mVisaTransactionInsert(IN B62 TEXT, IN versions TEXT, IN MerchantType TEXT, IN POSEntryMode TEXT,
    IN POSCondCode TEXT, IN AcquirerCode TEXT, IN TransactionId BIGINT, IN mVisaMerchantName TEXT, IN mVisaTerminalName TEXT,
    IN ConsumerPAN TEXT, IN ReferenceNumber TEXT, IN StatusId INT, IN IsShadowBalanceUpdated TINYINT(1))
BEGIN
    INSERT INTO mVisaTransactions (B62, versions, MerchantType, POSEntryMode, POSCondCode, AcquirerCode, TransactionId,
        mVisaMerchantName, mVisaTerminalName, ConsumerPAN, ReferenceNumber, StatusId, IsShadowBalanceUpdated)
    VALUES (B62, versions, MerchantType, POSEntryMode, POSCondCode, AcquirerCode, TransactionId, mVisaMerchantName,
        mVisaTerminalName, ConsumerPAN, ReferenceNumber, IFNULL(StatusId, 0), IFNULL(IsShadowBalanceUpdated, 0));
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_mVisaTransactionUpdate(IN Id BIGINT, IN TransactionId BIGINT, IN StatusId INT)
BEGIN
    UPDATE mVisaTransactions mt SET mt.TransactionId = TransactionId, mt.StatusId = IFNULL(StatusId, 0) WHERE mt.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
