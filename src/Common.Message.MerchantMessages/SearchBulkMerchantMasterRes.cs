/*
 * Search result listing bulk merchant master records with a total count.
 */
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.DbPropertyLayer;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class SearchBulkMerchantMasterRes : TransformResponseBase
    {
        [DataMember]
        public List<BulkMerchantMasterModel> BulkMerchantMasters { get; set; }

        [DataMember]
        public int TotalCount { get; set; }
    }


    /// <summary>
    /// Extends each master row with its own TotalCount and a BankName string, so the bank's name
    /// travels next to the entity's own fields.
    /// </summary>
    public class BulkMerchantMasterModel : Common.DbPropertyLayer.BulkMerchantMaster
    {
        [DataMember]
        public int TotalCount { get; set; }

        [DataMember]
        public string BankName { get; set; }
    }
}
