/*
 * Describes one branch of a merchant by code, name and address, with insertion, update and
 * deletion dates, an IsDeleted flag and an optional city. Its TerminalMerchants collection is
 * created empty by the constructor.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    using System.Collections.Generic;
    
    public partial class MerchantBranch
    {
        public MerchantBranch()
        {
            this.TerminalMerchants = new HashSet<TerminalMerchant>();
        }
    
        public long Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public System.DateTime InsertionDate { get; set; }
        public Nullable<System.DateTime> UpdateDate { get; set; }
        /// <summary>
        /// MerchantRefId is int? here, unlike the non-nullable MerchantRefId on MerchantAccount and
        /// MerchantActivationAudit, so a branch can be stored with no Merchant set.
        /// </summary>
        public Nullable<int> MerchantRefId { get; set; }
        public bool IsDeleted { get; set; }
        public Nullable<bool> CanRefund { get; set; }
        public Nullable<System.DateTime> DeletionDate { get; set; }
        public Nullable<long> StateCityId { get; set; }
    
        public virtual Merchant Merchant { get; set; }
        public virtual StateCity StateCity { get; set; }
        public virtual ICollection<TerminalMerchant> TerminalMerchants { get; set; }
    }
}
