// Stands in for WebMatrix.WebData.WebSecurity: the members that the program calls.
using System;

namespace WebMatrix.WebData
{
    public static class WebSecurity
    {
        public static bool UserExists(string userName)
        {
            return MembershipStore.GetUserId(userName) != -1;
        }

        /// <summary>The id of the user, -1 where there is no such user.</summary>
        public static int GetUserId(string userName)
        {
            return MembershipStore.GetUserId(userName);
        }

        /// <summary>When the password was last set; DateTime.MinValue where the user has no account.</summary>
        public static DateTime GetPasswordChangedDate(string userName)
        {
            object date = MembershipStore.Scalar(
                "SELECT m.PasswordChangedDate FROM webpages_Membership m JOIN UserProfiles u ON u.UserId = m.UserId WHERE u.UserName = @p0", userName);
            return date == null ? DateTime.MinValue : Convert.ToDateTime(date);
        }

        /// <summary>Creates the membership account, with its password, of a user that the user table holds.</summary>
        public static string CreateAccount(string userName, string password, bool requireConfirmationToken = false)
        {
            int userId = MembershipStore.GetUserId(userName);
            if (userId == -1)
                throw new InvalidOperationException("No user named " + userName + ".");
            if (MembershipStore.Scalar("SELECT UserId FROM webpages_Membership WHERE UserId = @p0", userId) != null)
                throw new InvalidOperationException("The user " + userName + " has an account already.");
            string token = requireConfirmationToken ? Guid.NewGuid().ToString("N") : null;
            MembershipStore.Execute(
                "INSERT INTO webpages_Membership (UserId, CreateDate, ConfirmationToken, IsConfirmed, PasswordFailuresSinceLastSuccess, Password, PasswordChangedDate, PasswordSalt) " +
                "VALUES (@p0, @p1, @p2, @p3, 0, @p4, @p1, '')",
                userId, DateTime.Now, token, !requireConfirmationToken, PasswordHasher.Hash(password));
            return token;
        }
    }
}
