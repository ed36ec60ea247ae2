-- MenuDBHelper
DROP PROCEDURE IF EXISTS solranex_UserMenu;
DROP PROCEDURE IF EXISTS solranex_MenuInsert;
DROP PROCEDURE IF EXISTS solranex_MenuUpdate;
DELIMITER $$
-- The menu items that the role named Role sees, in the role's order: top items (MenuId null) and their children
-- (MenuId: the parent item). A top item that only opens its children has no controller or action: '' (the login
-- compares these texts).
CREATE PROCEDURE solranex_UserMenu(IN Role TEXT)
BEGIN
    SELECT m.Id, IFNULL(m.Controller, '') AS Controller, IFNULL(m.Action, '') AS Action, m.Area,
           m.ImageUrl, IFNULL(m.Title, '') AS Title, m.MenuId, m.IsDeleted
    FROM RoleMenus rm
        JOIN webpages_Roles r ON r.RoleId = rm.RoleId
        JOIN Menus m ON m.Id = rm.MenuId
    WHERE r.RoleName = Role AND m.IsDeleted = 0
    ORDER BY rm.`Order`, m.Id;
END$$

CREATE PROCEDURE solranex_MenuInsert(IN Controller TEXT, IN Action TEXT, IN Area TEXT, IN ImageURL TEXT, IN Title TEXT,
    IN MenuId BIGINT, IN IsDeleted TINYINT(1))
BEGIN
    INSERT INTO Menus (Controller, Action, Area, ImageUrl, Title, MenuId, IsDeleted)
    VALUES (Controller, Action, Area, ImageURL, Title, MenuId, IFNULL(IsDeleted, 0));
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_MenuUpdate(IN Id BIGINT, IN Controller TEXT, IN Action TEXT, IN Area TEXT, IN ImageURL TEXT,
    IN Title TEXT, IN MenuId BIGINT, IN IsDeleted TINYINT(1))
BEGIN
    UPDATE Menus m
    SET m.Controller = Controller, m.Action = Action, m.Area = Area, m.ImageUrl = ImageURL, m.Title = Title,
        m.MenuId = MenuId, m.IsDeleted = IFNULL(IsDeleted, 0)
    WHERE m.Id = Id;
    SELECT Id;
END$$
DELIMITER ;
