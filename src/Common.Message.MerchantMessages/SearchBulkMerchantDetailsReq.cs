/*
 * Search filter over bulk merchant detail rows by bank, bulk master, merchant name, and optional
 * status and record-validity flags.
 */
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class SearchBulkMerchantDetailsReq : SearchRequestBase
    {
        [DataMember]
        public long BankId { get; set; }

        [DataMember]
        public long BulkMerchantMasterId { get; set; }

        [DataMember]
        public string MerchantName { get; set; }

        [DataMember]
        public int? Status { get; set; }

        [DataMember]
        public bool? ValidRecord { get; set; }
    }
}
