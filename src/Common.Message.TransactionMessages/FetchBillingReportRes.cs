/*
 * Returns a billing report: per-type transaction totals, subscription fee rows, generated file
 * contents and names, a VAT percentage, a PDF as raw bytes, and a DecimalFraction value.
 */
using Framework.Definitions.Transform;
using System.Collections.Generic;
using Common.Message.TransactionMessages.TransactionModels;
using Common.DbPropertyLayer;
using System.Runtime.Serialization;
namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class FetchBillingReportRes : TransformResponseBase
    {
        /// <summary>
        /// This property has no [DataMember], so the data contract does not serialize the total and
        /// it exists only on the local instance.
        /// </summary>
        public decimal TotalFeeAmount { get; set; }

        [DataMember]
        public List<TransactionTotalAmountModel> TotalTransactionAmountList { get; set; }

        [DataMember]
        public List<SubscriptionFees> TotalSubscriptionFeesAmountList { get; set; }

        [DataMember]
        public string TransactionFile { get; set; }

        [DataMember]
        public string TransactionFileName { get; set; }

        [DataMember]
        public string TransactionPDFFileName { get; set; }

        [DataMember]
        public string SubscriptionFile { get; set; }

        [DataMember]
        public string SubscriptionFileName { get; set; }

        [DataMember]
        public string GenerateFilePath { get; set; }


        [DataMember]
        public decimal VATPercentage { get; set; }

        /// <summary>
        /// The byte array is sent inline in the message, so a large PDF directly enlarges the
        /// serialized payload.
        /// </summary>
        [DataMember]
        public byte[] TransactionPDFFile { get; set; }

        [DataMember]
        public int DecimalFraction { get; set; }
    }
}
