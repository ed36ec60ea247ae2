/*
 * Search filter over bulk refund master records by bank, master Id and optional status.
 */
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class SearchBulkRefundMasterReq : SearchRequestBase
    {
        [DataMember]
        public long BankId { get; set; }
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public int? Status { get; set; }
    }
}
