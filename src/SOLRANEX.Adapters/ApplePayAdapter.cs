/*
 * Builds outgoing Apple Pay requests for the HTTP adapter pipeline from the adapter's
 * AdditionalData rather than from the transaction request itself. ConvertToExternalRequest reads a
 * SharedReq from AdditionalData and returns either a merchant-registration request or a
 * session-start request, depending on its transaction type. The terminal check accepts every
 * request, and the remaining overrides throw NotImplementedException.
 */
using System;
using System.Linq;
using System.Web;
using Common.Message.CubeMessages;
using Common.Message.IntegrationMessages;
using SOLRANEX.Adapters;
using Common.Constants;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.Utilities;
using Common.Message.IntegrationMessages.ApplePay;
using Common.Message.IntegrationMessages.UPG;
using SOLRANEX.ISOEngine;
using RestSharp;
using Newtonsoft.Json;
using Common.Exceptions;
using Common.Message.ApplePayMessages;

namespace SOLRANEX.Adapters
{
    public class ApplePayAdapter : HTTPMessagesAdapter
    {
        /// <summary>
        /// Accepts every request, so no terminal-to-merchant binding is enforced for Apple Pay.
        /// </summary>
        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq request)
        {
           
            return true;
        }
        public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
        {
            throw new NotImplementedException();
        }

        public override void ConvertFromExternalResponse(ExecuteUPGTransactionRes externalResponse, UPGRes internalResponse)
        {
            throw new NotImplementedException();
        }

        public override ExternalRequestBase ConvertToDCRequest(ExecuteTransactionReq internalRequest, ExternalRequestBase request)
        {
            throw new NotImplementedException();
        }

        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq internalRequest, Common.Constants.MessageFormat format)
        {
            // AdditionalData has to be set on the adapter before this call; when it is null, the
            // method returns null.
            if (AdditionalData != null)
            {
                // A direct cast, so any other type in AdditionalData throws InvalidCastException.
                SharedReq res = (SharedReq)AdditionalData;
                if (res.ApplePayTransactionType == ApplePayConstants.TrasnactionType.RegisterMerchantForApplepay)
                {
                    return new RegisterMerchantForApplePayReq() { domainNames = res.DomainNames, encryptTo = res.EncryptTo, partnerInternalMerchantIdentifier = res.InternalMerchantIdentifier, partnerMerchantName = res.PartnerMerchantName };
                }
                else if (res.ApplePayTransactionType == ApplePayConstants.TrasnactionType.StartSessionApplepay)
                {
                    // The display name comes from MerchantChannel, not the shared request.
                    // initiativeContext is the first domain name, which is null for an empty list.
                    // EncryptTo doubles as the merchant identifier.
                    return new StartSessionReq() { displayName = MerchantChannel.MerchantName, initiative = ApplePayConstants.WebInitiative, initiativeContext = res.DomainNames.FirstOrDefault(), merchantIdentifier = res.EncryptTo };
                }

            }
            // Also reached when the transaction type matches neither case.
            return null;
        }

        public override ExternalUPGRequestBase ConvertToExternalRequest(UPGReq internalRequest, Common.Constants.MessageFormat format)
        {
            throw new NotImplementedException();
        }

        public override SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
        {
            throw new NotImplementedException();
        }

      
    }
}
