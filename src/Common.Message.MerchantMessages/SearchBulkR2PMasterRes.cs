/*
 * Search result listing bulk R2P master records with a total count; the row type adds its own
 * TotalCount to the stored BulkR2PMaster entity.
 */
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class SearchBulkR2PMasterRes : TransformResponseBase
    {
        [DataMember]
        public List<BulkR2PMasterModel> BulkR2PMasters { get; set; }

        [DataMember]
        public int TotalCount { get; set; }
    }

    public class BulkR2PMasterModel:Common.DbPropertyLayer.BulkR2PMaster
    {
        [DataMember]
       public int TotalCount { get; set; }

    }
}
