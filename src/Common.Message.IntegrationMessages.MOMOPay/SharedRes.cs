/*
 * Adds no members to ExternalResponseBase; GetR2PStatusRes derives from it.
 */
using Common.Message.IntegrationMessages;

namespace Common.Message.IntegrationMessages.MOMOPay
{
    public class SharedRes:ExternalResponseBase
    {
    }
}
