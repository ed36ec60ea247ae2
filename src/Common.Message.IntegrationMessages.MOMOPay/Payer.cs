/*
 * Identifies the paying party by a partyIdType string and a partyId string.
 */
namespace Common.Message.IntegrationMessages.MOMOPay
{
    public class Payer
    {
        public string partyIdType { get; set; }
        public string partyId { get; set; }
    }
}
