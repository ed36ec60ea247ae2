/*
 * Represents one settlement transaction line for a merchant. It carries the gross amount, fee and
 * tip, the MDR result with its rate, method and flat part, and net amounts for the merchant and
 * the aggregator, plus settlement flags. Most money fields are nullable decimals, while NetAmount
 * and NetAmountAgg are not and read 0 on a new object.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class MerchantSettlementTransactionSVA
    {
        public virtual long ID { get; set; }

        public virtual DateTime? Date { get; set; }

        public virtual decimal? Amount { get; set; }

        public virtual int TxnTypeId { get; set; }

        public virtual int? MerchantRefId { get; set; }

        public virtual decimal TerminalId { get; set; }

        public virtual int? HostRefId { get; set; }

        public virtual decimal? MerchantId { get; set; }

        public virtual int? AggregatorId { get; set; }

        public virtual decimal? FeeAmount { get; set; }

        public virtual decimal? TipAmount { get; set; }

        public virtual decimal? MDRCalculatedValue { get; set; }

        public virtual decimal? MDRCalculatedRate { get; set; }

        public virtual string MDRCalculationMethod { get; set; }

        public virtual decimal? MDRCalculationFlat { get; set; }

        /// <summary>
        /// AcqFees is a nullable int, unlike the decimal money fields, so it holds whole values
        /// only.
        /// </summary>
        public virtual int? AcqFees { get; set; }

        public virtual string TransactionType { get; set; }

        public virtual decimal? TotalTransactionAmount { get; set; }

        public virtual long OriginalMerchantRefId { get; set; }
        public virtual long? OriginalTxnId { get; set; }
        public virtual bool IsSettledByAggregator { get; set; }
        public virtual long AMSTransactionId { get; set; }
        /// <summary>
        /// NetAmount and NetAmountAgg cannot hold null, so "not computed" and zero look the same.
        /// </summary>
        public virtual decimal NetAmount { get; set; }
        public virtual decimal NetAmountAgg { get; set; }
        public virtual bool IsSettled { get; set; }
        public virtual int? CurrencyID { get; set; }
    }
}
