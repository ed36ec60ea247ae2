/*
 * Holds an AccountId, a MerchantAccountId and an IsMerchant flag, keyed by a 64-bit Id.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class MasterVisaAccount
    {
        public virtual Int64 Id { get; set; }
        public virtual string AccountId { get; set; }
        public virtual string MerchantAccountId { get; set; }
        public virtual bool IsMerchant { get; set; }
    }
}
