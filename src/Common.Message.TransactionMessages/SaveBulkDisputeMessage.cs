/*
 * Request to save a bulk dispute, identified by its master id, with a reply that adds no members
 * of its own.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class SaveBulkDisputeReq: TransformRequestBase
    {
        [DataMember]
        public long BulkDisputeMasterId { get; set; }
      
    }

    [DataContract]
    public class SaveBulkDisputeRes : TransformResponseBase
    {
        
    }
}
