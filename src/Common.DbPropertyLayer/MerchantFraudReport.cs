/*
 * One merchant row for a fraud report. It holds the action type, identity and location, category,
 * contact details, refund and currency settings, transaction limits, channel flags and ids, MDR
 * flags, audit fields, terminal and branch counts, and aggregator data. Limits are nullable, so an
 * unset limit stays null rather than zero, while each bool flag reads false until it is set.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class MerchantFraudReport
    {
        //header
        public virtual int ActionType { get; set; }
        /// <summary>
        /// MerchantId, ParentMerchantID and AcquiringMerchantID are strings, unlike the decimal
        /// MerchantId in CustomMerchant.
        /// </summary>
        public virtual string MerchantId { get; set; }
        public virtual string ParentMerchantID { get; set; }
        public virtual string AcquiringMerchantID { get; set; }
        public virtual string MerchantName { get; set; }
        public virtual string MerchantCity { get; set; }
        public virtual string Address1 { get; set; }
        public virtual string Address2 { get; set; }
        public virtual string MerchantCategoryCode { get; set; }
        public virtual string MerchantCategoryName { get; set; }
        /// <summary>
        /// Latitude and Longitude are strings and need parsing before any numeric use.
        /// </summary>
        public virtual string Latitude { get; set; }
        public virtual string Longitude { get; set; }
        public virtual string CommercialRegistrationNumber { get; set; }
        public virtual string ContactNumber { get; set; }
        public virtual bool CanRefund { get; set; }
        public virtual string BACC { get; set; }
        public virtual string Currency { get; set; }
        public virtual bool IsSVA { get; set; }
        /// <summary>
        /// The amount limits and the daily count are nullable, so a merchant with no limit set
        /// holds null.
        /// </summary>
        public virtual decimal? MinTransactionAmount { get; set; }
        public virtual decimal? MaxTransactionAmount { get; set; }
        public virtual decimal? MonthlyLimitAmount { get; set; }
        public virtual decimal? DailyLimitAmount { get; set; }
        public virtual int? MaxTransactionCountPerDay { get; set; }
        public virtual bool TahweelEnabled { get; set; }
        public virtual bool mVisaEnabled { get; set; }
        public virtual bool MeezaEnabled { get; set; }
        public virtual bool PayLinkEnabled { get; set; }
        public virtual bool InvoiceCloud { get; set; }
        public virtual string EmailAddress { get; set; }
        public virtual string TahweelId { get; set; }
        public virtual string mVisaId { get; set; }
        public virtual string TahweelMobileNumber { get; set; }
        /// <summary>
        /// MDRExceptional and MDREnabled are separate flags and can be set independently.
        /// </summary>
        public virtual bool MDRExceptional { get; set; }
        public virtual bool MDREnabled { get; set; }
        public virtual DateTime? CreationDate { get; set; }
        public virtual string CreationUser { get; set; }
        public virtual string ApprovedBy { get; set; }
        public virtual DateTime? LastModificationDate { get; set; }
        /// <summary>
        /// NumberOfTerminals and NumberOfBranches are non-nullable ints and read 0 until they are
        /// set.
        /// </summary>
        public virtual int NumberOfTerminals { get; set; }
        public virtual int NumberOfBranches { get; set; }
        public virtual bool IsAggregator { get; set; }
        /// <summary>
        /// AggregatorId is nullable and separate from the IsAggregator flag, so a merchant with no
        /// aggregator holds null.
        /// </summary>
        public virtual int? AggregatorId { get; set; }
    }
}
