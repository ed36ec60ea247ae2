/*
 * Links a merchant, through the non-nullable int MerchantRefId, to a flag and an optional long
 * account id that has no navigation property in this class.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public partial class MerchantAccount
    {
        public long Id { get; set; }
        public int MerchantRefId { get; set; }
        public bool IsClick2Pay { get; set; }
        public Nullable<long> Click2PayAccountId { get; set; }
    
        public virtual Merchant Merchant { get; set; }
    }
}
