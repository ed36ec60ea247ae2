/*
 * Two message contracts: a response that adds an optional transaction-limit status to
 * ResponseBase, and a request that names a transaction to void by its id, network reference and
 * terminal.
 */
namespace Common.Message.Framework.core
{
    using global::Framework.Definitions;
    using System.Runtime.Serialization;
    using Common.Constants;

    [DataContract]
    public class CheckTransactionLimitRes : ResponseBase
    {
        [DataMember]
        public TransactionLimitStatus? TransactionLimitStatusResult { get; set; }
    }

    public class VoidAuthTransactionBaseReq : RequestBase
    {
        [DataMember]
        public long TransactionId { get; set; }
        [DataMember]
        public string NetworkReference { get; set; }
        [DataMember]
        public decimal TerminalId { get; set; }
    }
}
