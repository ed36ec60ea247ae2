/*
 * Declares the WCF contract for wallet operations. Each operation takes one request message and
 * returns its matching response type from PWMSMessages.
 */
using System.ServiceModel;
using Common.Message.PWMSMessages;

namespace SOLRANEX.Services.Interfaces.PWMS
{
    [ServiceContract]
    public interface IPWMS
    {
        /// <summary>
        /// Operation names default to the method names, so renaming a method changes what clients
        /// call.
        /// </summary>
        [OperationContract]
        WalletTrxnRes ExecuteWallet(WalletTrxnReq request);

        [OperationContract]
        UnregisterWalletMerchantRes UnregisterMerchant(UnregisterWalletMerchantReq request);

        [OperationContract]
        CheckMerchantLimitRes CheckMerchantLimit(CheckMerchantLimitReq request);

        [OperationContract]
        PushNotificationRes PushNotification(PushNotificationReq request);

        [OperationContract]
        ValidatePasswordRes ValidatePassword(ValidatePasswordReq request);
    }
}
