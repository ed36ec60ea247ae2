/*
 * Registration request and reply variants for external callers; the request adds HMac and
 * TxnDateTime strings.
 */
namespace Common.Message.UserMessages
{
    public class RegisterUserExternalRes : RegisterUserRes
    {

    }

    public class RegisterUserExternalReq : RegisterUserReq
    {
       public string HMac { get; set; }
       public string TxnDateTime { get; set; }
    }
}
