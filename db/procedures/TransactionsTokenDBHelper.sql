-- TransactionsTokenDBHelper: the token of the card of a payment.
DROP PROCEDURE IF EXISTS solranex_TransactionsTokenInsert;
DELIMITER $$
CREATE PROCEDURE solranex_TransactionsTokenInsert(IN OriginalTrxnId BIGINT, IN Token TEXT, IN CreateDate DATETIME(3))
BEGIN
    INSERT INTO TransactionsTokens (OriginalTrxnId, Token, CreateDate) VALUES (OriginalTrxnId, Token, CreateDate);
    SELECT LAST_INSERT_ID();
END$$
DELIMITER ;
