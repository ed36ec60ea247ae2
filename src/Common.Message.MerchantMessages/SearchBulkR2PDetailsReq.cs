/*
 * Search filter over bulk R2P detail rows by merchant, bulk master, receiver, and optional status
 * and record-validity flags.
 */
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class SearchBulkR2PDetailsReq : SearchRequestBase
    {
        [DataMember]
        public long MerchantRefId { get; set; }

        [DataMember]
        public long BulkR2PMasterId { get; set; }

        [DataMember]
        public string ReceiverId { get; set; }

        [DataMember]
        public int? Status { get; set; }

        [DataMember]
        public bool? ValidRecord { get; set; }
    }
}
