-- mVisaAdviceDBHelper: the advices and reversals the mVisa switch sent, by retrieval reference number.
DROP PROCEDURE IF EXISTS solranex_mVisaAdviceSelectByRRN;
DROP PROCEDURE IF EXISTS solranex_mVisaAdviceInsert;
DELIMITER $$
CREATE PROCEDURE solranex_mVisaAdviceSelectByRRN(IN RRN TEXT)
BEGIN
    SELECT ma.* FROM mVisaAdvices ma WHERE ma.RRN = RRN ORDER BY ma.Id DESC LIMIT 1;
END$$

CREATE PROCEDURE solranex_mVisaAdviceInsert(IN RRN TEXT, IN CreationDate DATETIME(3))
BEGIN
    INSERT INTO mVisaAdvices (RRN, CreationDate) VALUES (RRN, CreationDate);
    SELECT LAST_INSERT_ID();
END$$
DELIMITER ;
