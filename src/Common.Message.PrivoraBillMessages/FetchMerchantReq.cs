/*
 * Asks for a merchant's record using reference id, acquirer id, merchant id, name and bank as
 * criteria, plus an aggregator-services flag that defaults to false.
 */
using Framework.Definitions.PrivoraBill;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages
{
    [DataContract]
    public class FetchMerchantReq : PrivoraBillRequestBase
    {
        /// <summary>
        /// sp parameter
        /// </summary>
        [DataMember]
        public int MerchantRefId { get; set; }
        [DataMember]
        public string AcquirerId { get; set; }
        [DataMember]
        public decimal MerchantId { get; set; }
        [DataMember]
        public string MerchantName { get; set; }
        [DataMember]
        public long BankId { get; set; }
        [DataMember]
        public bool AggregatorServices { get; set; }
    }
}
