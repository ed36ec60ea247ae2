// Stands in for WebMatrix.WebData.SimpleMembershipProvider, the configured Membership provider: validates a
// user's password against the webpages_Membership table and counts the failures. Members of MembershipProvider
// that the program does not call are not supported.
using System;
using System.Web.Security;

namespace WebMatrix.WebData
{
    public class SimpleMembershipProvider : MembershipProvider
    {
        public override bool ValidateUser(string username, string password)
        {
            int userId = MembershipStore.GetUserId(username);
            if (userId == -1)
                return false;
            string hash = (string)MembershipStore.Scalar("SELECT Password FROM webpages_Membership WHERE UserId = @p0 AND IsConfirmed = 1", userId);
            if (hash == null)
                return false;
            if (PasswordHasher.Verify(hash, password))
            {
                MembershipStore.Execute("UPDATE webpages_Membership SET PasswordFailuresSinceLastSuccess = 0 WHERE UserId = @p0", userId);
                return true;
            }
            MembershipStore.Execute(
                "UPDATE webpages_Membership SET PasswordFailuresSinceLastSuccess = PasswordFailuresSinceLastSuccess + 1, LastPasswordFailureDate = @p1 WHERE UserId = @p0",
                userId, DateTime.Now);
            return false;
        }

        public override string ApplicationName { get; set; }
        public override bool EnablePasswordReset => false;
        public override bool EnablePasswordRetrieval => false;
        public override int MaxInvalidPasswordAttempts => int.MaxValue;
        public override int MinRequiredNonAlphanumericCharacters => 0;
        public override int MinRequiredPasswordLength => 0;
        public override int PasswordAttemptWindow => 0;
        public override MembershipPasswordFormat PasswordFormat => MembershipPasswordFormat.Hashed;
        public override string PasswordStrengthRegularExpression => string.Empty;
        public override bool RequiresQuestionAndAnswer => false;
        public override bool RequiresUniqueEmail => false;

        /// <summary>
        /// Throws in this stub, unlike the library provider, which changes the password once the
        /// old one is verified.
        /// </summary>
        public override bool ChangePassword(string username, string oldPassword, string newPassword) => throw new NotSupportedException();
        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer) => throw new NotSupportedException();
        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status) => throw new NotSupportedException();
        /// <summary>
        /// Throws here, where the library provider deletes the user's membership row.
        /// </summary>
        public override bool DeleteUser(string username, bool deleteAllRelatedData) => throw new NotSupportedException();
        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override int GetNumberOfUsersOnline() => throw new NotSupportedException();
        public override string GetPassword(string username, string answer) => throw new NotSupportedException();
        /// <summary>
        /// Throws here too, unlike the library provider, which returns a MembershipUser for a known
        /// user.
        /// </summary>
        public override MembershipUser GetUser(string username, bool userIsOnline) => throw new NotSupportedException();
        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline) => throw new NotSupportedException();
        public override string GetUserNameByEmail(string email) => throw new NotSupportedException();
        public override string ResetPassword(string username, string answer) => throw new NotSupportedException();
        public override bool UnlockUser(string userName) => throw new NotSupportedException();
        public override void UpdateUser(MembershipUser user) => throw new NotSupportedException();
    }
}
