/*
 * Reply that holds a list of CardsListData entries, each pairing a long card id with a display
 * name.
 */
#region Dependencies
using System.Collections.Generic;
using System.Runtime.Serialization;
#endregion Dependencies

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class GetAllCardsForCustomerRes: PayLinkResponseBase
    {
        /// <summary>
        /// This list is null when unset, and its lower-case property name is also its serialized
        /// member name.
        /// </summary>
        [DataMember]
        public List<CardsListData> cardsLists { get; set; }
    }

    [DataContract]
    public class CardsListData
    {
        [DataMember]
        public long CardId { get; set; }
        [DataMember]
        public string DisplayName { get; set; }
    }

}
