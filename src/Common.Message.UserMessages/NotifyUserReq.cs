/*
 * Holds the contact details, credentials and bank id used to notify a user, plus an IsUserCreation
 * flag that defaults to false.
 */
using Framework.Definitions.Transform;

namespace Common.Message.UserMessages
{
    public class NotifyUserReq : TransformRequestBase
    {
        public string Email { get; set; }

        public string Phone { get; set; }

        public string Password { get; set; }

        public string UserName { get; set; }

        public int BankId { get; set; }

        public bool IsUserCreation { get; set; }
    }
}
