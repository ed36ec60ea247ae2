-- MerchantDocumentsDBHelper
DROP PROCEDURE IF EXISTS solranex_MerchantDocumentsSelectByMerchantRefID;
DELIMITER $$
CREATE PROCEDURE solranex_MerchantDocumentsSelectByMerchantRefID(IN MerchantRefID INT)
BEGIN
    SELECT d.* FROM MerchantDocuments d WHERE d.MerchantRefID = MerchantRefID AND IFNULL(d.IsDeleted, 0) = 0;
END$$
DELIMITER ;
