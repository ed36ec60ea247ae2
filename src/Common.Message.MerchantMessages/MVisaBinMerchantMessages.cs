/*
 * Request and response for a merchant bin operation keyed by bank; the response returns the new
 * account id strings and a nullable NewId.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class MVisaBinMerchantReq : TransformRequestBase
    {
        [DataMember()]
        public long BankId { get; set; }
        /// <summary>
        /// MerchantRefId, AggregatorMerchantRefId and TerminalNodeId are nullable and may be
        /// omitted, while BankId and the two bool switches always carry a value, defaulting to 0 or
        /// false.
        /// </summary>
        [DataMember()]
        public int? MerchantRefId { get; set; }
        [DataMember()]
        public bool IsSetmVisaBinRange { get; set; }
        [DataMember()]
        public int? AggregatorMerchantRefId { get; set; }
        [DataMember()]
        public bool IsMerchant { get; set; }
        [DataMember()]
        public int? TerminalNodeId { get; set; }
    }

    [DataContract]
    public class MVisaBinMerchantRes : TransformResponseBase
    {
        [DataMember()]
        public string NewmVisaAccountId { get; set; }

        [DataMember()]
        public string NewMerchantAccountId { get; set; }

        [DataMember()]
        public long? NewId { get; set; }
        
    }
}
