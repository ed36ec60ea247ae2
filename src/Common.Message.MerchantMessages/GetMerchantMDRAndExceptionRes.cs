/*
 * Response carrying a list of MerchantMDRAndExceptional records, named with the full
 * Common.DbPropertyLayer namespace.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class GetMerchantMDRAndExceptionRes:TransformResponseBase
    {
        [DataMember]
        public List<Common.DbPropertyLayer.MerchantMDRAndExceptional> MerchantMDRAndExceptions { get; set; }
    }
}
