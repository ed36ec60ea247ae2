/*
 * Search response with a page of SearchBalanceAudit rows in BalanceAudit, plus a TotalCount int
 * sent beside them.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.BalanceManagement
{
    [DataContract]
    public class SearchBalanceManagementRes : TransformResponseBase
    {
        [DataMember]
        public List<SearchBalanceAudit> BalanceAudit { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
    }
}
