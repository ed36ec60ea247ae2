/*
 * Requests a single transaction route by its 64-bit Id; an unset Id is 0.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.TransactionRouteMessages
{
    [DataContract]
    public class FetchTransactionRouteReq : TransformRequestBase
    {
        [DataMember]
        public long Id { get; set; }
    }
}
