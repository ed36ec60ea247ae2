/*
 * Reply to a settlement search carrying the SearchSettlement rows and an int TotalCount. The count
 * is kept separately from the list, so the two are set independently.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class SearchSettlementRes : TransformResponseBase
    {
        #region Properties

        [DataMember]
        public List<SearchSettlement> SettlementList { get; set; } 

        #endregion

        #region Properties

        [DataMember]
        public int TotalCount { get; set; }

        #endregion
    }
}
