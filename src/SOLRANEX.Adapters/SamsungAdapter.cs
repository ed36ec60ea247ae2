/*
 * Turns an internal request into a Samsung checkout-creation request over HTTP.
 * ConvertToExternalRequest adds positive fee and tip amounts to the transaction amount, looks up
 * the currency in the cached currency list, and builds a CreateTransactionReq only when the
 * inherited SamsungTxnTypeId is CreateCheckout. The terminal check always passes and no SMS
 * template is produced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Message;
using Common.Message.CubeMessages;
using Common.Constants;
using RestSharp;
using SOLRANEX.Utilities;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.IntegrationMessages;
using Common.Message.IntegrationMessages.Samsung;
using Merchant = Common.Message.IntegrationMessages.Samsung.Merchant;
using System.Security.Cryptography.X509Certificates;
using Framework.Manager;

namespace SOLRANEX.Adapters
{
    public class SamsungAdapter : HTTPMessagesAdapter
    {
        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq request)
        {
            return true;
        }

        public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
        {
            // The response must be a SharedRes; any other type fails the cast with
            // InvalidCastException.
            var samsungRes = (SharedRes)externalResponse;
        }

        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq internalRequest, MessageFormat format)
        {
            // Fees and tips are added only when the amount is not blank: "1000" with fee "50" and
            // tip "-5" gives 1050, because negative or unparseable extras are skipped.
            int amount = 0;
            if (!string.IsNullOrWhiteSpace(internalRequest.AmountTrxn))
            {
                // A non-numeric amount leaves amount at 0, but valid fees and tips are still
                // added.
                int.TryParse(internalRequest.AmountTrxn, out amount);
                int fees;
                if (int.TryParse(internalRequest.FeeAmount, out fees) && fees > 0)
                {
                    amount += fees;
                }
                int tip;
                if (int.TryParse(internalRequest.TipAmount, out tip) && tip > 0)
                {
                    amount += tip;
                }
            }

            var amountStr = string.Empty;


            // The currency code is numeric; when it is not found in the cache, the currency sent
            // is an empty string.
            var currencyCode = Convert.ToInt16(internalRequest.CurrencyCodeTrxn);
            var currencyObj = CacheManager.Instance.CurrencyList.FirstOrDefault(s => s.Id == currencyCode);

            if (currencyObj != null)
                amountStr = currencyObj.Describtion;

            ExternalRequestBase request = null;
            // Any other transaction type returns null.
            if (SamsungTxnTypeId == SamsungConstants.TrasnactionType.CreateCheckout)
            {
                request = new CreateTransactionReq()
                {
                    callback = internalRequest.ResponseUrl,
                    paymentDetails = new PaymentDetails()
                    {
                        service = new Service() { id = SamsungServiceId },
                        recurring = false.ToString(),
                        protocol = new Protocol() { type = SamsungConstants.ProtocolType, version = SamsungConstants.ProtocolVersion },
                        amount = new Amount() { total = AmountConverter.ConvertFromPiaster(amount, 2), currency = amountStr },
                        merchant = new Merchant() { name = TransactionMerchant.MerchantName },
                        allowedBrands = new List<string>() { "VI", "MC" }
                    }
                };
            }
            return request;

        }


        public override SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
        {
            return null;
        }
    }
}
