/*
 * Asks the invoice cloud to send a reminder for one order, identified by its OrderKey.
 * ValidateRequest requires a non-null request, a nonzero MerchantId and a non-blank OrderKey.
 * Execute loads the merchant and its bank configuration. It then sends the merchant and terminal
 * ids, the key and the merchant's IsTahweel and IsmVisa flags to the reminder service in English.
 */
using Common.Constants;
using Common.Exceptions;
using Common.Message.PrivoraBillMessages.InvoiceCloudMessages;
using Common.Message.IntegrationMessages.Invoice;
using SOLRANEX.HostsCommunicatorEngine;
using Framework.Manager;
using SOLRANEX.DBHelper;
using SOLRANEX.MerchantManagement;

namespace SOLRANEX.PrivoraBillManagement.Invoice
{
    public class SendOrderReminder : SendOrderReminder<SendOrderReminderReq, SendOrderReminderRes>
    {
    }

    public class SendOrderReminder<T, R> : Framework.Core.PrivoraBillOperationBase<T, R>
        where T : SendOrderReminderReq, new()
        where R : SendOrderReminderRes, new()
    {
        protected override void ValidateRequest(T requestParameter)
        {
            if (requestParameter == null)
                throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidFetchOrderDetailsPoid);
            if (requestParameter.MerchantId == decimal.Zero)
                throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidInitiateOrderMerchantId);
            // Whitespace-only keys such as "  " are rejected, as well as null and empty ones.
            if (string.IsNullOrWhiteSpace(requestParameter.OrderKey))
                throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidConfirmPaymentOrderId);
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            var merchant = MerchantDBHelper.GetMerchantByMerchantId(requestParameter.MerchantId);
            if (merchant == null)
                throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidInitiateOrderMerchantId);

            // Unlike the order detail operations, no terminal or pairing check is made here. Only
            // the merchant and its bank configuration must exist, and a null BankId is looked up
            // as 0.
            var bankconfiguration = CacheManager.Instance.GetBankConfiguration(merchant.BankId.GetValueOrDefault());
            if (bankconfiguration == null)
                throw new SOLRANEXBusinessException(MwServerConstants.BankConfigurationMissing);


            SendOrderReminderExternalReq request = new SendOrderReminderExternalReq
            {
                MerchantId = requestParameter.MerchantId,
                TerminalId = (decimal)requestParameter.TerminalId,
                IsTahweel = merchant.IsTahweel,
                IsmVisa = merchant.IsmVisa,
                OrderKey = requestParameter.OrderKey
            };

            SendOrderReminderExternalRes invoiceResponse = InvoiceCloudCommunicator.Instance.SendRequest<SendOrderReminderExternalRes>(request, InvoiceCloudCommunicatorServices.SendOrderReminder, Common.Constants.CUBELang.EN, false);
            // A null reply means a connection failure and raises a system exception. Success false
            // surfaces the remote message as a business exception.
            if (invoiceResponse == null)
                throw new SOLRANEXSystemException(MwServerConstants.ServerConnectionError);
            if (!invoiceResponse.Success)
                throw new SOLRANEXBusinessException(invoiceResponse.Message);
            responseParameter.Success = Framework.Definitions.SuccessEnum.Yes;

        }
    }
}
