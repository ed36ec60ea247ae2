/*
 * Identifies one bulk dispute master record by a non-nullable id that defaults to 0.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class StopSaveBulkDisputeReq : TransformRequestBase
    {

        [DataMember]
        public long BulkDisputeMasterId { get; set; }
    }
}
