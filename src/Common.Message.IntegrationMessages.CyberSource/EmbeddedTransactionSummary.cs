/*
 * Wraps the transaction summaries returned by a CyberSource search.
 */
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.CyberSource
{
    [DataContract]
    public class EmbeddedTransactionSummary
    {
        /// <summary>
        /// Because EmitDefaultValue is false, a null list is left out of the serialized output.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public System.Collections.Generic.List<TransactionSummary> transactionSummaries { get; set; }
    }
}
