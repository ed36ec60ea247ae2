/*
 * Binds the generic ValidateOtp operation to the PrivoraBill ValidateOtpReq and ValidateOtpRes
 * message types, so callers can use it without type arguments.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.UserMessages;
using Common.Message.PrivoraBillMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using SOLRANEX.DBHelper;
using System.Web.Security;
using WebMatrix.WebData;
namespace SOLRANEX.PrivoraBillManagement
{
    public class ValidateOtp : ValidateOtp<Common.Message.PrivoraBillMessages.ValidateOtpReq, Common.Message.PrivoraBillMessages.ValidateOtpRes>
    {
    }
}
