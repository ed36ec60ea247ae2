/*
 * Four records: the keys and options of a CyberSource account, a view model that adds host and
 * bank details to it by inheritance, a log of emails sent per transaction, and a secure hash tied
 * to a merchant and terminal node.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class CyberSourceAccount
    {
        public virtual long Id { get; set; }
        public virtual string SecretKey { get; set; }
        public virtual string KeyId { get; set; }
        public virtual string MerchantId { get; set; }
        public virtual string APIKey { get; set; }
        public virtual string APIKeyIdentifier { get; set; }
        public virtual string OrgUnitId { get; set; }
        public virtual string FingerPrintOrgId { get; set; }
        public virtual string SamsungPayServiceId { get; set; }
        /// <summary>
        /// Is3ds2, IsIgnoreDM and IsCallDMwithTxn are plain bools and read false until they are
        /// set.
        /// </summary>
        public virtual bool Is3ds2 { get; set; }
        public virtual bool IsIgnoreDM { get; set; }
        public virtual bool IsCallDMwithTxn { get; set; }
        public virtual bool IsDeleted { get; set; }
        /// <summary>
        /// BankHostId is non-nullable while MerchantRefId is nullable, so every account has a host
        /// id but may have no merchant.
        /// </summary>
        public virtual long BankHostId { get; set; }
        public virtual int? MerchantRefId { get; set; }
        public virtual bool IsSubMerchant { get; set; }
        public virtual string AggregatorId { get; set; }
        public virtual string ThirdPartyCertificationNumber { get; set; }

      
    }

    /// <summary>
    /// Inherits every account column and adds host and bank fields, so it can be passed wherever a
    /// CyberSourceAccount is expected.
    /// </summary>
    public class CyberSourceAccountVM : CyberSourceAccount
    {
        /// <summary>
        /// HostRefId is an int, while the inherited BankHostId is a long.
        /// </summary>
        public virtual int HostRefId { get; set; }
        public virtual long BankId { get; set; }
        public virtual string HostName { get; set; }
    }

    public class SendEmailLogs
    {
        public virtual long Id { get; set; }
        public virtual string Email { get; set; }
        public virtual long TxnId { get; set; }
        /// <summary>
        /// RequestDateTime is nullable, so an entry can be recorded without a time.
        /// </summary>
        public virtual DateTime? RequestDateTime { get; set; }
    }

    public class AnonymousSecureHash
    {
        /// <summary>
        /// MerchantRefID and TerminalNodeId are non-nullable ints, so an unset record reads 0 for
        /// both.
        /// </summary>
        public virtual int MerchantRefID { get; set; }
        public virtual int TerminalNodeId { get; set; }
        public virtual string SecureHash { get; set; }
    }
}
