/*
 * Builds an outgoing bank notification request from a shared request object held in AdditionalData
 * on the base adapter, and never reads the internal transaction request. ConvertToExternalRequest
 * maps that object into numbered Body slots. Fallback chains let one slot carry different values
 * depending on which fields the caller filled. Each request gets a fresh GUID as its reference,
 * and the method returns null when no AdditionalData is set.
 */
using Common.Constants;
using Common.Message.CubeMessages;
using Common.Message.IntegrationMessages;
using Common.Message.IntegrationMessages.UPG;

namespace SOLRANEX.Adapters
{
    public class BankNotificationmanagementAdapter : HTTPMessagesAdapter
    {
        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq request)
        {
            throw new System.NotImplementedException();
        }
        public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
        {
            throw new System.NotImplementedException();
        }

        public override void ConvertFromExternalResponse(ExecuteUPGTransactionRes externalResponse, UPGRes internalResponse)
        {
            throw new System.NotImplementedException();
        }

        public override ExternalRequestBase ConvertToDCRequest(ExecuteTransactionReq internalRequest, ExternalRequestBase request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// The internalRequest and format arguments are not read. Every value comes from
        /// AdditionalData, so callers must set AdditionalData before calling, or they get null back
        /// instead of a request.
        /// </summary>
        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq internalRequest, MessageFormat format)
        {
            if (AdditionalData != null)
            {
                // AdditionalData must be a BankNotificationManagement.SharedReq. The explicit cast
                // throws InvalidCastException for any other type rather than returning null.
                var data = (Common.Message.IntegrationMessages.BankNotificationManagement.SharedReq)AdditionalData;

                // Amount1 and Amount2 both carry TransactionAmount, or "0" when it is null, and
                // Amount3 is always "0". Each Data slot takes the first non-null value in its
                // chain. For example, a notification with only PayerName set puts PayerName in
                // Data7, and one with only MaskCard set puts MaskCard in Data8. RefId is a new
                // GUID on every call, so converting the same data twice gives two different
                // references. TranCode is the only header field.
                return new Common.Message.IntegrationMessages.BankNotificationManagement.SendBankNotificationReq
                {
                    Body = new Common.Message.IntegrationMessages.BankNotificationManagement.Body
                    {
                        Amount1 = data?.TransactionAmount ?? "0",
                        Amount2 = data?.TransactionAmount ?? "0",
                        Amount3 = "0",
                        Data1 = data?.MerchantName,
                        Data2 = data?.MerchantId ?? "0",
                        Data3 = data?.TerminalId ?? "0",
                        Data4 = data?.ExternalReceiptNo,
                        Data5 = data?.Action,
                        Data6 = data?.TransactionId ?? data.PayLinkUrl,
                        Data7 = data.SupportTicketMessage ?? data?.UserName ?? data?.CardHolderName ?? data?.PayerName,
                        Data8 = data?.Password ?? data?.MaskCard ?? data?.MerchantMessage ?? data?.GeneratedOTP,
                        Narration = data?.TransactionDateTime,
                        AccessKey = data?.AccessKey,
                        SrcAccount = data?.SrcAccount,
                        RefId = System.Guid.NewGuid().ToString()
                    },
                    Header = new Common.Message.IntegrationMessages.BankNotificationManagement.Header
                    {
                        TranCode = data?.TranCode
                    }
                };
            }
            else
                return null;
        }

        public override ExternalUPGRequestBase ConvertToExternalRequest(UPGReq internalRequest, MessageFormat format)
        {
            throw new System.NotImplementedException();
        }

        public override SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
        {
            throw new System.NotImplementedException();
        }
    }
}
