-- webpages_MembershipDBHelper
DROP PROCEDURE IF EXISTS solranex_webpages_MembershipSelect;
DELIMITER $$
-- The membership account (password, creation and failures) of a user.
CREATE PROCEDURE solranex_webpages_MembershipSelect(IN UserId INT)
BEGIN
    SELECT wm.UserId, wm.CreateDate, wm.ConfirmationToken, wm.IsConfirmed, wm.LastPasswordFailureDate,
           wm.PasswordFailuresSinceLastSuccess, wm.Password, wm.PasswordChangedDate, wm.PasswordSalt,
           wm.PasswordVerificationToken, wm.PasswordVerificationTokenExpirationDate
    FROM webpages_Membership wm
    WHERE wm.UserId = UserId;
END$$
DELIMITER ;
