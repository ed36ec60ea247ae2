/*
 * Returns the single TransactionRoute found for a fetch; the member is a reference and can be
 * null.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.TransactionRouteMessages
{
    [DataContract]
    public class FetchTransactionRouteRes : TransformResponseBase
    {
        [DataMember]
        public TransactionRoute Route { get; set; }
    }
}
