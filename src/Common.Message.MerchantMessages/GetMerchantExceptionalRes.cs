/*
 * Response carrying a list of MerchantExceptional records, named with the full
 * Common.DbPropertyLayer namespace.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class GetMerchantExceptionalRes:TransformResponseBase
    {
        [DataMember]
        public List<Common.DbPropertyLayer.MerchantExceptional> MerchantExceptionals { get; set; }
    }
}
