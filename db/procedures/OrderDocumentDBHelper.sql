-- OrderDocumentDBHelper
DROP PROCEDURE IF EXISTS solranex_OrderDocumentInsert;
DELIMITER $$
CREATE PROCEDURE solranex_OrderDocumentInsert(IN OrderId BIGINT, IN DocumentFilePath TEXT, IN DocumentFileName TEXT, IN FileDescription TEXT)
BEGIN
    INSERT INTO OrderDocuments (OrderId, DocumentFilePath, DocumentFileName, FileDescription)
    VALUES (OrderId, DocumentFilePath, DocumentFileName, FileDescription);
    SELECT LAST_INSERT_ID();
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS solranex_OrderDocumentSelect;
DELIMITER $$
CREATE PROCEDURE solranex_OrderDocumentSelect(IN OrderId BIGINT)
BEGIN
    -- The order's latest document.
    SELECT d.* FROM OrderDocuments d WHERE d.OrderId = OrderId ORDER BY d.OrderDocumentId DESC LIMIT 1;
END$$
DELIMITER ;
