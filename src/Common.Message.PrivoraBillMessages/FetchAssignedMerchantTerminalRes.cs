/*
 * Returns the merchant terminals found; the list stays null unless the producer assigns one.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.PrivoraBill;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages
{
    [DataContract]
    public class FetchAssignedMerchantTerminalRes : PrivoraBillResponseBase
    {
        [DataMember]
        public List<MerchantTerminal> MerchantTerminals { get; set; }
    }
}
