-- UserNotificationDBHelper: the notices kept for the users of a merchant (the merchant app's notifications).
DROP PROCEDURE IF EXISTS Solranex_UserNotificationInsert;
DELIMITER $$
CREATE PROCEDURE Solranex_UserNotificationInsert(IN Message TEXT, IN Date DATETIME(3), IN TransId BIGINT, IN MessageAr TEXT,
    IN `From` TEXT, IN FromName TEXT, IN `To` TEXT, IN ToName TEXT, IN PWMSTransId INT, IN ISOQR TEXT, IN MerchantRefId INT,
    IN IsPaid TINYINT(1))
BEGIN
    INSERT INTO UserNotifications (Message, Date, TransId, MessageAr, `From`, FromName, `To`, ToName, PWMSTransId, ISOQR,
                                   MerchantRefId, IsPaid)
    VALUES (Message, Date, TransId, MessageAr, `From`, FromName, `To`, ToName, PWMSTransId, ISOQR, MerchantRefId,
            IFNULL(IsPaid, 0));
    SELECT LAST_INSERT_ID();
END$$
DELIMITER ;
