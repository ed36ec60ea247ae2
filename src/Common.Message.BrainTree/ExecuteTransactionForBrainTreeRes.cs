/*
 * Braintree transaction result holding the transaction id, the Braintree status and the payment
 * details, all as strings.
 */
using Framework.Definitions.BrainTree;
using System.Runtime.Serialization;

namespace Common.Message.BrainTree
{
    [DataContract]
    public class ExecuteTransactionForBrainTreeRes : BrainTreeResponseBase
    {
        [DataMember]
        public string TransactionId { get; set; }
        [DataMember]
        public string BrainTreeStatus { get; set; }
        [DataMember]
        public string PaymentInformation { get; set; }
    }
}
