/*
 * Holds one merchant's settlement setup, such as the bank account, currency, country and duration.
 * It owns the merchants, rate rows and exception templates that point to it.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class MerchantSettlement
    {
        public MerchantSettlement()
        {
            // All three sets start empty, so a new settlement can take children at once.
            this.Merchants = new HashSet<Merchant>();
            this.MerchantMDRs = new HashSet<MerchantMDR>();
            this.MerchantMDRExpTemplates = new HashSet<MerchantMDRExpTemplate>();
        }
    
        public int Id { get; set; }
        /// <summary>
        /// Nullable, as is SettlementAccountType below; the string fields need no wrapper to hold
        /// null.
        /// </summary>
        public Nullable<int> SettDuration { get; set; }
        public string SettBankAccName { get; set; }
        public string SettBankAccNumber { get; set; }
        public string SettBankSwiftCode { get; set; }
        public string SettCurrency { get; set; }
        public string SettCountry { get; set; }
        public Nullable<int> SettlementAccountType { get; set; }
    
        public virtual ICollection<Merchant> Merchants { get; set; }
        public virtual ICollection<MerchantMDR> MerchantMDRs { get; set; }
        public virtual ICollection<MerchantMDRExpTemplate> MerchantMDRExpTemplates { get; set; }
    }
}
