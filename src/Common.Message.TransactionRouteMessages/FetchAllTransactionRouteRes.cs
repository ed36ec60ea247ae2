/*
 * Returns all transaction routes as a list of TransactionRoute records, serialized through its
 * single DataMember.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.TransactionRouteMessages
{
    [DataContract]
    public class FetchAllTransactionRouteRes : TransformResponseBase
    {
        [DataMember]
        public List<TransactionRoute> Routes { get; set; }
    }
}
