/*
 * Stores an aggregator's contract terms, fees, settlement bank details and type, and the merchants
 * attached to it.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class AggregatorAccount
    {
        /// <summary>
        /// Starts Merchants as an empty HashSet so callers can add merchants at once without a null
        /// check; the same instance added twice is kept once.
        /// </summary>
        public AggregatorAccount()
        {
            Merchants = new HashSet<Merchant>();
        }

        public long Id { get; set; }
        public string ContractRefNum { get; set; }
        public DateTime? ContractDate { get; set; }
        public string Currency { get; set; }
        public decimal? MerchantServiceFee { get; set; }
        public decimal? TransactionFeePOS { get; set; }
        public decimal? TransactionFeeECommerce { get; set; }
        public int? SettDuration { get; set; }
        public string SettBankAccName { get; set; }
        public string SettBankAccNumber { get; set; }
        public string SettBankSwiftCode { get; set; }
        public string SettCurrency { get; set; }
        public string SettCountry { get; set; }
        /// <summary>
        /// Nullable, so an account may have no AggregatorType.
        /// </summary>
        public long? AggregatorTypeId { get; set; }

        public virtual ICollection<Merchant> Merchants { get; set; }
        public virtual AggregatorType AggregatorType { get; set; }
    }
}
