/*
 * Apple Pay merchant registration data: the partner's internal merchant identifier and name, the
 * list of domain names and the encryptTo value.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.ApplePay
{
    /// <summary>Apple Pay merchant registration request</summary>
    public class RegisterMerchantForApplePayReq : ExternalRequestBase
    {
        public string partnerInternalMerchantIdentifier { get; set; }
        public string partnerMerchantName { get; set; }
        public List<string> domainNames { get; set; }
        public string encryptTo { get; set; }
    }
}
