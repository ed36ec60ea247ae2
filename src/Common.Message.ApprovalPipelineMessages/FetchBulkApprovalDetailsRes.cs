/*
 * Response returning a list of BulkApprovalDetails entities, the only member it adds to
 * TransformResponseBase.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.ApprovalPipelineMessages
{
    public class FetchBulkApprovalDetailsRes : TransformResponseBase
    {
        [DataMember]
        public List<BulkApprovalDetails> BulkApprovalDetails { get; set; } 
    }
}
