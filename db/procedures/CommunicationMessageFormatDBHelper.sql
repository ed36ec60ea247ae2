-- CommunicationMessageFormatDBHelper
DROP PROCEDURE IF EXISTS solranex_CommunicationMessageFormatSelect;
DELIMITER $$
CREATE PROCEDURE solranex_CommunicationMessageFormatSelect(IN Id INT)
BEGIN
    SELECT cmf.Id, cmf.Name, cmf.Label, cmf.MessageTypeId
    FROM CommunicationMessageFormats cmf
    WHERE cmf.Id = Id;
END$$
DELIMITER ;
