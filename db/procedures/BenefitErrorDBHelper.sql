-- BenefitErrorDBHelper: errors that the Benefit payment page reports (BenefitErrors).
DROP PROCEDURE IF EXISTS solranex_BenefitErrorInsert;
DELIMITER $$
-- Keeps an error (a new id when none is given) and returns the number of rows kept.
CREATE PROCEDURE solranex_BenefitErrorInsert(IN Id CHAR(36), IN PaymentId TEXT, IN Error TEXT)
BEGIN
    INSERT INTO BenefitErrors (Id, PaymentId, Error, CreationDate) VALUES (IFNULL(Id, UUID()), PaymentId, Error, NOW(3));
    SELECT ROW_COUNT();
END$$
DELIMITER ;
