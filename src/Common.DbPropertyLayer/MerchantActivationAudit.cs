using System;

namespace Common.DbPropertyLayer
{
    /// <summary>
    ///  To log all the enable/disable activities
    /// </summary>
    public class MerchantActivationAudit
    {
        /// <summary>
        /// There is no Id property; a row holds only the merchant, its new state and when it
        /// changed.
        /// </summary>
        public virtual int MerchantRefId { get; set; }
        public virtual bool IsActive { get; set; }
        public virtual DateTime AuditDate { get; set; }
    }
}
