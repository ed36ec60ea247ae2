/*
 * Maps an internal transaction request onto a Benefit payment request by copying its fields one by
 * one, without changing any value. CheckTerminalWithMerchant accepts every request, so this
 * adapter performs no terminal-to-merchant check.
 */
using Common.Constants;
using Common.Message.CubeMessages;
using Common.Message.IntegrationMessages;
using Common.Message.IntegrationMessages.Benefit;
using Common.Message.IntegrationMessages.UPG;

namespace SOLRANEX.Adapters
{
    public class BenefitMessagesAdapter : HTTPMessagesAdapter
    {
        /// <summary>
        /// Returns true without looking at the request. Any terminal and merchant pair passes for
        /// Benefit transactions.
        /// </summary>
        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq request)
        {
            return true;
        }

        /// <summary>
        /// Converting from External Response
        /// </summary>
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
        /// Convert to External Request
        /// </summary>
        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq internalRequest, MessageFormat format)
        {
            // Each field is assigned from the internal request as it stands, and format is not
            // read. AmountTrxn appears twice, as amt and again in udf5. ResponseUrl fills both
            // responseURL and errorURL, so success and failure go back to the same address. udf4
            // is left unset.
            return new BenefitPayReq
            {
                amt = internalRequest.AmountTrxn,
                action = internalRequest.ActionCode,
                currencycode = internalRequest.CurrencyCodeTrxn,
                trackId = internalRequest.OrderId,
                udf1 = internalRequest.CardAcceptorIDcode,
                udf2 = internalRequest.CardAcceptorTerminalID,
                udf3 = internalRequest.MerchantReference,
                udf5 = internalRequest.AmountTrxn,
                responseURL = internalRequest.ResponseUrl,
                errorURL = internalRequest.ResponseUrl
            };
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
