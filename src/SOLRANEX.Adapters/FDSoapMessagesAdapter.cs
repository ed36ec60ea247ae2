/*
 * Maps a First Data SOAP order reply (an OrderRequestRes wrapping an IPGApiOrderResponse) onto the
 * internal ExecuteTransactionRes, and gives fixed answers for the terminal check and the SMS
 * template. The transaction id, the approval code and the processor response code are copied
 * across, and the response code is looked up in the cached transaction-response list to build the
 * user message. When no message results, the host-error constant is used instead.
 */
using Common.Constants;
using Common.Message.CubeMessages;
using Common.Message.IntegrationMessages;
using Common.Message.IntegrationMessages.FDSoap;
using Framework.Manager;
using SOLRANEX.HostsCommunicatorEngine.IPGAPIWebReference;
using System;
using System.Linq;

namespace SOLRANEX.Adapters
{
    public class FDSoapMessagesAdapter : HTTPMessagesAdapter
    {
        public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
        {
            // A direct cast, so a reply of another type throws here; only a null reply skips the
            // mapping and falls through to the host-error message.
            OrderRequestRes result = (OrderRequestRes)externalResponse;
            if(result != null)
            {
                if(result.Response != null)
                {
                    IPGApiOrderResponse response = (IPGApiOrderResponse)result.Response;
                    if (response != null)
                    {   
                        internalResponse.TransactionNo = response.IpgTransactionId.ToString();
                        internalResponse.ApprovalCode = response.ProcessorApprovalCode;
                        // The processor response code goes into both TxnResponseCode and
                        // ActionCode unchanged.
                        internalResponse.TxnResponseCode = response.ProcessorResponseCode;
                        internalResponse.ActionCode = response.ProcessorResponseCode;
                        if(!string.IsNullOrWhiteSpace( response.ProcessorResponseCode))
                        {
                            // Matches only when the code parses as an integer, so a code such as
                            // "05" finds entry 5, and a non-numeric code matches no entry.
                            var txnRepsponse = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => int.TryParse(response.ProcessorResponseCode, out int code) && t.Code == code);
                            // Code 0 uses the description as is; any other code is prefixed, e.g.
                            // code 5 gives "Response code " followed by its description.
                            if (txnRepsponse != null)
                                internalResponse.Message = txnRepsponse.Code == 0 ? txnRepsponse.Description : "Response code " + txnRepsponse.Description;
                        }
                    }
                }
            }
            // Catches every path that left Message blank: a null reply, a blank code, no cached
            // match, or a blank description.
            if (string.IsNullOrWhiteSpace(internalResponse.Message))
            {
                internalResponse.Message= MwServerConstants.HostError ; 
            }
        }

        /// <summary>
        /// Accepts every request without comparing terminal and merchant.
        /// </summary>
        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq request)
        {
            return true;
        }

        /// <summary>
        /// Returns null, so this adapter produces no SMS.
        /// </summary>
        public override SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
        {
            return null;
        }

        public override ExternalRequestBase ConvertToDCRequest(ExecuteTransactionReq internalRequest, ExternalRequestBase request)
        {
            throw new NotImplementedException();
        }

        public override ExternalUPGRequestBase ConvertToExternalRequest(Common.Message.IntegrationMessages.UPG.UPGReq internalRequest, MessageFormat format)
        {
            throw new NotImplementedException();
        }

        public override void ConvertFromExternalResponse(ExecuteUPGTransactionRes externalResponse, Common.Message.IntegrationMessages.UPG.UPGRes internalResponse)
        {
            throw new NotImplementedException();
        }
    }
}
