/*
 * Signs a user out by saving their login data through SaveUserProfileLoginData, passing along the
 * stored FBToken. The non-generic SignOut binds the generic operation to SignOutReq and
 * SignOutRes.
 */
using Common.Exceptions;
using Common.Message.PrivoraBillMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using SOLRANEX.DBHelper;
using SOLRANEX.Security;

namespace SOLRANEX.PrivoraBillManagement
{
    public class SignOut:SignOut<SignOutReq,SignOutRes>
    {        
    }
    public class SignOut<T, R> : PrivoraBillOperationBase<T, R>
        where T : SignOutReq, new()
        where R : SignOutRes, new()
    {
        public override bool AllowAnonymous { get { return true; } }
        protected override void Execute(T requestParameter, R responseParameter)
        {
            var userProfile = UserProfileDBHelper.GetUserProfileByUserName(requestParameter.UserName);
            // A positive UserId in the request is used directly. Otherwise the id comes from the
            // profile looked up by UserName.
            if(requestParameter.UserId>0)
                UserProfileDBHelper.SaveUserProfileLoginData(requestParameter.UserId, null, false, userProfile!=null?userProfile.FBToken:null, false);
            else
                UserProfileDBHelper.SaveUserProfileLoginData(userProfile.UserId, null, false, userProfile != null ? userProfile.FBToken : null, false);
            // Success is set once the save call returns; failures surface only as exceptions.
            responseParameter.Success = SuccessEnum.Success;
        }                
    }
}
