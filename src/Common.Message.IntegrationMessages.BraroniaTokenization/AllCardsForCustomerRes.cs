/*
 * Reply listing a customer's cards, each as a numeric CardId with a DisplayName, on top of the
 * shared success and error fields.
 */
using System.Collections.Generic;

namespace Common.Message.IntegrationMessages.BraroniaTokenization
{
    public class AllCardsForCustomerRes : BraroniaTokenizationIntegrationResponseBase
    {
        public List<CardsListViewModel> cardsLists { get; set; }
    }
    public class CardsListViewModel
    {
        public long CardId { get; set; }
        public string DisplayName { get; set; }
    }
}
