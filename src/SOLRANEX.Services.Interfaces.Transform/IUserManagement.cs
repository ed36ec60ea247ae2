/*
 * Declares the user-management WCF contract for login, OTP validation, and saving, searching,
 * registering and updating users. Its UserMessages types are distinct from those of the
 * PrivoraBill IUser contract.
 */
using System.ServiceModel;
using Common.Message.UserMessages;

namespace SOLRANEX.Services.Interfaces.Transform
{
    [ServiceContract]
    public interface IUserManagement
    {
        [OperationContract]
        UserLoginRes UserLogin(UserLoginReq request);

        [OperationContract]
        ValidateOtpRes ValidateOtp(ValidateOtpReq request);

        [OperationContract]
        SaveUserRes SaveUser(SaveUserReq request);

        [OperationContract]
        SearchUserRes SearchUser(SearchUserReq request);

        [OperationContract]
        RegisterUserRes RegisterUser(RegisterUserReq request);

        [OperationContract]
        UpdateUserRes UpdateUser(UpdateUserReq request);
    }
}
