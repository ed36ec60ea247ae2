/*
 * Holds the AMA merchant id, user, password, access code and secret hash key for an optional
 * merchant reference and a BankHostId, with a soft-delete flag; MiGSAccountVM adds the host
 * reference, bank id and host name.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class MiGSAccount
    {
        public virtual Int64 Id { get; set; }
        public virtual string AMAMerchantId { get; set; }
        public virtual string AMAUser { get; set; }
        public virtual string AMAPassword { get; set; }
        public virtual string AMAAccessCode { get; set; }
        public virtual string AMASecretHashKey { get; set; }
        public virtual Int32? MerchantRefId { get; set; }
        public virtual bool IsDeleted { get; set; }
        public virtual Int64 BankHostId { get; set; }
    }
    public class MiGSAccountVM : MiGSAccount
    {
        public virtual Int32 HostRefId { get; set; }
        public virtual Int64 BankId { get; set; }
        public virtual string HostName { get; set; }

    }
}
