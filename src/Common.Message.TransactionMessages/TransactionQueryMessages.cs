/*
 * Update-fees request and response: the request carries a full Fees record, and the response
 * returns the resulting FeesId as a long.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class UpdateFeesReq : TransformRequestBase
    {
        [DataMember]
        public Common.DbPropertyLayer.Fees Fees { get; set; }
    }

    [DataContract]
    public class UpdateFeesRes : TransformResponseBase
    {
        [DataMember]
        public long FeesId { get; set; }
    }
}
