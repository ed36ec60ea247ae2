/*
 * Response message for P2MRefundmVisa that adds one string, ExternalTxnId, to
 * TransformResponseBase.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;
using Common.DbPropertyLayer;

namespace Common.Message.SOLVETROMessages
{
    [DataContract]
    public class P2MRefundmVisaRes : TransformResponseBase
    {
        [DataMember]
        public string ExternalTxnId { get; set; }
    }
}
