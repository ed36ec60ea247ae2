/*
 * Response that returns a child merchant and its aggregator merchant as two plain strings rather
 * than full records.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class FetchChildMerchantRes:TransformResponseBase
    {
       [DataMember]
        public string ChildMerchant { get; set; }
        [DataMember]
        public string AggMerchant { get; set; }
    }
}
