/*
 * Reply to session creation; SessionId is a Guid here but a string in the requests that reuse it.
 */
using System;

namespace Common.Message.IntegrationMessages.BraroniaTokenization
{
    public class CreatePaymentSessionRes : BraroniaTokenizationIntegrationResponseBase
    {
        public Guid SessionId { get; set; }
    }
}
