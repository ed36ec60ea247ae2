/*
 * Search filter over bulk R2P master records by merchant, master Id and optional status.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class SearchBulkR2PMasterReq:SearchRequestBase
    {
        [DataMember]
        public long MerchantRefId { get; set; }
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public int? Status { get; set; }
    }
}
