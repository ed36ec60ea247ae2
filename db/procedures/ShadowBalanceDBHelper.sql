-- ShadowBalanceDBHelper
DROP PROCEDURE IF EXISTS solranex_ShadowBalanceCheckRunningTrxn;
DELIMITER $$
-- 1 while a transaction is under way: a shadow balance of a merchant (of the bank, where BankId is given) holds a
-- running credit or debit; else 0.
CREATE PROCEDURE solranex_ShadowBalanceCheckRunningTrxn(IN BankId BIGINT)
BEGIN
    SELECT EXISTS (SELECT 1
                   FROM ShadowBalances sb
                        LEFT JOIN Merchants m ON m.MerchantRefId = sb.MerchantRefId
                   WHERE (sb.RunningCR <> 0 OR sb.RunningDR <> 0)
                     AND (BankId IS NULL OR m.BankId = BankId)) AS IsRunningTransaction;
END$$
DELIMITER ;
