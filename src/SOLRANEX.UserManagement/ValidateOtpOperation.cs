/*
 * Closes the generic ValidateOtp operation over ValidateOtpReq and ValidateOtpRes, adding no
 * members of its own.
 */
using Common.Constants;
using Common.Message.LoginRegistration;
using Common.Message.SysPrefManagerMessages;
using Common.Message.UserMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using SOLRANEX.DBHelper;
using SOLRANEX.SysPrefrenceManagement;
using SOLRANEX.Utilities;

namespace SOLRANEX.UserManagement
{
    public class ValidateOtp : ValidateOtp<ValidateOtpReq, ValidateOtpRes>
    {
    }
}
