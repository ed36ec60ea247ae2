/*
 * Records an IsActive value for one merchant with an optional AuditDate. Several rows can point at
 * the same merchant, and that merchant's MerchantActivationAudits collection holds them.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public partial class MerchantActivationAudit
    {
        public long Id { get; set; }
        public int MerchantRefId { get; set; }
        public bool IsActive { get; set; }
        public Nullable<System.DateTime> AuditDate { get; set; }
    
        public virtual Merchant Merchant { get; set; }
    }
}
