/*
 * Two responses of identical shape, each returning MerchantBalance rows and a total count; as
 * separate classes they serialize under different data contract names.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class SearchMerchantNegativeBalanceRes : TransformResponseBase
    {
        [DataMember]
        public List<MerchantBalance> MerchantBalances { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
    }

    [DataContract]
    public class SearchMerchantBalanceRes : TransformResponseBase
    {
        [DataMember]
        public List<MerchantBalance> MerchantBalances { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
    }
}
