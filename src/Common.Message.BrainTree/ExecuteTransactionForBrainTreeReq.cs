/*
 * Braintree payment request carrying an amount and a payment method nonce.
 */
using Framework.Definitions.BrainTree;
using System.Runtime.Serialization;

namespace Common.Message.BrainTree
{
    [DataContract]
    public class ExecuteTransactionForBrainTreeReq : BrainTreeRequestBase
    {
        /// <summary>
        /// Marked required, while EmitDefaultValue false omits a default value, so a zero Amount is
        /// not written.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public decimal Amount { get; set; }
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string PaymentMethodNonce { get; set; }
    }
}
