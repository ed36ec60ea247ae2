/*
 * Returns a single long TicketId in addition to the base response fields.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class ValidateBulkDisputeRes : TransformResponseBase
    {
        [DataMember]
        public long TicketId { get; set; }
    }
}
