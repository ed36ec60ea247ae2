/*
 * Response for a merchant grid search: the matching SearchMerchantGrid rows and a TotalCount kept
 * as a separate member.
 */
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.DbPropertyLayer;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class SearchMerchantGridRes : TransformResponseBase
    {
        [DataMember]
        public int TotalCount { get; set; }
        [DataMember]
        public List<SearchMerchantGrid> Merchants { get; set; }
    }
}
