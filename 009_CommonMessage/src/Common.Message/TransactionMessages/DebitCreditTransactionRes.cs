using System.Runtime.Serialization;
using Framework.Definitions.Transform;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class DebitCreditTransactionRes : TransformResponseBase
    {
        public long TransactionId { set; get; }
    }
}
