-- TerminalTemplateDBHelper
-- CheckTerminalTemplateName(id, templateName): the template of that name of bank Id (or of no bank), not deleted.
DROP PROCEDURE IF EXISTS solranex_TerminalTemplateCheckExists;
DELIMITER $$
CREATE PROCEDURE solranex_TerminalTemplateCheckExists(IN Id BIGINT, IN TemplateName VARCHAR(255))
BEGIN
    SELECT tpl.*
    FROM TerminalTemplates tpl
    WHERE tpl.IsDeleted = 0 AND tpl.TemplateName = TemplateName
      AND (tpl.BankId IS NULL OR tpl.BankId = Id)
    ORDER BY tpl.BankId DESC, tpl.Id
    LIMIT 1;
END$$
DELIMITER ;
