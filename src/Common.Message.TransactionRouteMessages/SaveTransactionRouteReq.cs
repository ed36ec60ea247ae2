/*
 * Carries one complete TransactionRoute record, nested as a single member, to be stored.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.TransactionRouteMessages
{
    [DataContract]
    public class SaveTransactionRouteReq : TransformRequestBase
    {
        [DataMember]
        public TransactionRoute Route { get; set; }
    }
}
