/*
 * Response carrying a list of CustomMerchant records; under the data contract only members marked
 * DataMember are serialized.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class FetchAllCustomMerchantRes : TransformResponseBase
    {
        [DataMember]
        public List<CustomMerchant> Merchants { get; set; }
    }
}
