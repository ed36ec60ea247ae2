/*
 * Declares a WCF contract for user login, one-time-password validation and sign-out using
 * PrivoraBillMessages types. IUserManagement has same-named operations that use UserMessages types
 * instead.
 */
using System.ServiceModel;
using Common.Message.PrivoraBillMessages;

namespace SOLRANEX.Services.Interfaces.PrivoraBill
{
    [ServiceContract]
    public interface IUser
    {
        [OperationContract]
        UserLoginRes UserLogin(UserLoginReq request);

        [OperationContract]
        ValidateOtpRes ValidateOtp(ValidateOtpReq request);

        [OperationContract]
        SignOutRes SignOut(SignOutReq request);
    }
}
