/*
 * Card details returned for one card: number, holder name, expiry, token id and a masked number,
 * each a string and left null when absent.
 */
namespace Common.Message.IntegrationMessages.BraroniaTokenization
{
    public class CardDetailsRes : BraroniaTokenizationIntegrationResponseBase
    {
        public string CardNumber { get; set; }
        public string CardHolderName { get; set; }
        public string ExpDate { get; set; }

        public string TokenId { get; set; }
        public string GetWay { get; set; }

        public string MaskedCardNumber { get; set; }
    }
}
