/*
 * Search filter over bulk refund detail rows by bulk master, system reference and optional status.
 */
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class SearchBulkRefundDetailsReq : SearchRequestBase
    {
        [DataMember]
        public long BulkRefundMasterId { get; set; }

        [DataMember]
        public string SystemReference { get; set; }

        [DataMember]
        public int? Status { get; set; }
    }
}
