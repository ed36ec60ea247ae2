/*
 * Exposes wallet operations as service methods on the cube pipeline. Each method hands its request
 * to the inherited ExecuteOperation, which builds a fresh instance of the named operation class
 * and returns that operation's response unchanged.
 */
using System.Diagnostics.Eventing.Reader;
using Common.Message.PWMSMessages;
using static Common.Constants.Enums;
using Framework.Core;
using Framework.Manager;
using SOLRANEX.PWMSManagement;
using SOLRANEX.Services.Interfaces.PWMS;
using SOLRANEX.TransactionManagement;
using SOLRANEX.PrivoraBillManagement;

namespace SOLRANEX.Services.PWMS
{
    /// <summary>
    /// Every request and response type used here must derive from the cube request and response
    /// bases, because the inherited helper constrains them that way. Adding a method means pairing
    /// an operation class with its request and response types.
    /// </summary>
    public class PWMSService : SOLRANEXCubeServiceBase, IPWMS
    {

        public WalletTrxnRes ExecuteWallet(WalletTrxnReq request)
        {
            // The local variable only holds the result before it is returned; the method adds no
            // checks or mapping of its own.
            WalletTrxnRes executeWalletRes = ExecuteOperation<ExecuteWallet, WalletTrxnReq, WalletTrxnRes>(request);
            return executeWalletRes;
        }

        public UnregisterWalletMerchantRes UnregisterMerchant(UnregisterWalletMerchantReq request)
        {
            UnregisterWalletMerchantRes unregisterMerchantRes = ExecuteOperation<UnregisterMerchant, UnregisterWalletMerchantReq, UnregisterWalletMerchantRes>(request);
            return unregisterMerchantRes;
        }

        public CheckMerchantLimitRes CheckMerchantLimit(CheckMerchantLimitReq request)
        {
            CheckMerchantLimitRes checkMerchantLimitRes = ExecuteOperation<CheckMerchantLimit, CheckMerchantLimitReq, CheckMerchantLimitRes>(request);
            return checkMerchantLimitRes;
        }

        public PushNotificationRes PushNotification(PushNotificationReq request)
        {
            PushNotificationRes pushNotificationRes = ExecuteOperation<PushNotification, PushNotificationReq, PushNotificationRes>(request);
            return pushNotificationRes;
        }

        public ValidatePasswordRes ValidatePassword(ValidatePasswordReq request)
        {
            ValidatePasswordRes validatePasswordRes = ExecuteOperation<ValidatePassword, ValidatePasswordReq, ValidatePasswordRes>(request);
            return validatePasswordRes;
        }

    }
}
