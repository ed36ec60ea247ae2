/*
 * Holds an account's user name, password and URL for an optional merchant reference, with
 * soft-delete and sub-merchant flags; MPGSAccountVM adds the host reference, bank id and host
 * name.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class MPGSAccount
    {
        public virtual Int64 Id { get; set; }
        public virtual string UserName { get; set; }
        public virtual string Password { get; set; }
        public virtual string URL { get; set; }
        public virtual string MerchantName { get; set; }
        public virtual Int32? MerchantRefId { get; set; }
        public virtual bool IsDeleted { get; set; }
        public virtual Int64 BankHostId { get; set; }
        public virtual bool? IsSubMerchant { get; set; }

    }
    /// <summary>
    /// Inherits every MPGSAccount field, so it can be used wherever an MPGSAccount is expected.
    /// </summary>
    public class MPGSAccountVM : MPGSAccount
    {
        public virtual Int32 HostRefId { get; set; }
        public virtual Int64 BankId { get; set; }
        public virtual string HostName { get; set; }

    }
}
