/*
 * Request and response for bulk merchant detail rows: the request carries a detail Id and a
 * BulkMerchantMasterId, and the response returns a list of BulkMerchantDetails records.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Framework.Definitions.Transform;
using Common.DbPropertyLayer;


namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class FetchBulkMerchantDetailsReq:TransformRequestBase
    {
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public long BulkMerchantMasterId { get; set; }
    }

    public class FetchBulkMerchantDetailsRes:TransformResponseBase
    {
        [DataMember]
        public List<BulkMerchantDetails> BulkMerchantDetails { get; set; }
    }
}
