/*
 * Reply to a refund, returning ExternalTxnId and the receiver's account name, number and scheme as
 * strings. It also carries DecimalFraction, an int that reads 0 when unset.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class RefundTransactionRes : TransformResponseBase
    {

        #region Constructors
        public RefundTransactionRes()
        {

        }
        #endregion

        #region Properties
        [DataMember]
        public string ExternalTxnId { get; set; }

        [DataMember]
        public string ReceiverAccountName { get; set; }

        [DataMember]
        public string ReceiverAccountNumber { get; set; }

        [DataMember]
        public string ReceiverScheme { get; set; }

        [DataMember]
        public int DecimalFraction { get; set; }

        #endregion
    }
}
