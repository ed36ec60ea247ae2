/*
 * Reply holding a TransactionReceipt plus display data: the transaction type name, message format
 * text, the refund button value and the decimal fraction count.
 */
using Framework.Definitions.Transform;
using System;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class FetchTransactionReceiptRes : TransformResponseBase
    {
        [DataMember]
        public TransactionReceipt Receipt { get; set; }

        [DataMember]
        public Int32 RefundButton { get; set; }

        [DataMember]
        public string TransactionTypeName { get; set; }

        [DataMember]
        public string MessageFormat { get; set; }

        /// <summary>
        /// Nullable, so the reply can leave the remaining refund amount out, which a plain decimal
        /// could not tell apart from zero.
        /// </summary>
        [DataMember]
        public decimal? RemainingRefundAmount { get; set; }

        [DataMember]
        public int DecimalFraction { get; set; }
    }
}
