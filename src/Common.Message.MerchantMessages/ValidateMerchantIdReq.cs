/*
 * Request checking a merchant id, carrying the same identifying fields as FetchMerchantReq:
 * MerchantId, MerchantRefId, BankId, AcquirerId and MerchantName.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class ValidateMerchantIdReq: TransformRequestBase
    {
        [DataMember]
        public decimal MerchantId { get; set; }
        [DataMember]
        public int MerchantRefId { get; set; }
        [DataMember]
        public long BankId { get; set; }
        [DataMember]
        public string AcquirerId { get; set; }
        [DataMember]
        public string MerchantName { get; set; }
    }
}
