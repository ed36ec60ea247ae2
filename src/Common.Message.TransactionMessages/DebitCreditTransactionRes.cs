/*
 * Returns a long transaction id for the debit or credit request; everything else comes from the
 * base type.
 */
using System.Runtime.Serialization;
using Framework.Definitions.Transform;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class DebitCreditTransactionRes : TransformResponseBase
    {
        [DataMember]
        public long TransactionId { set; get; }
    }
}
