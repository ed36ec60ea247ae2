/*
 * Returns one list of SearchTransactionRoute rows, plus a TotalCount held apart from the list's
 * length.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.TransactionRouteMessages
{
    [DataContract]
    public class SearchTransactionRouteRes : TransformResponseBase
    {
        [DataMember]
        public List<SearchTransactionRoute> Routes { get; set; }

        [DataMember]
        public int TotalCount { get; set; }
    }
}
