-- TerminalTypeDBHelper
DROP PROCEDURE IF EXISTS solranex_TerminalTypeSelect;
DELIMITER $$
CREATE PROCEDURE solranex_TerminalTypeSelect(IN Id INT, IN TypeName VARCHAR(255), IN InvetoryAllowed TINYINT(1))
BEGIN
    SELECT tt.*
    FROM TerminalTypes tt
    WHERE (Id IS NULL OR tt.Id = Id)
      AND (TypeName IS NULL OR tt.TypeName = TypeName)
      AND (InvetoryAllowed IS NULL OR tt.InvetoryAllowed = InvetoryAllowed)
    ORDER BY tt.Id;
END$$
DELIMITER ;
