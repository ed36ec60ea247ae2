/*
 * Response returning a list of Merchant records together with a separate list of MerchantMDR
 * entries.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class FetchAllMerchantRes : TransformResponseBase
    {
        [DataMember]
        public List<Merchant> Merchants { get; set; }

        [DataMember]
        public List<MerchantMDR> MerchantMDRListData { get; set; }
    }
}
