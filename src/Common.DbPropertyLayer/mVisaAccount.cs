/*
 * Holds one mVisa account id with its merchant account id, range and sequence numbers, bank,
 * optional merchant and terminal links, a temporary flag and a last update time.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class mVisaAccount
    {
        public virtual long Id { get; set; }
        public virtual string AccountId { get; set; }
        public virtual string MerchantAccountId { get; set; }
        public virtual bool IsMerchant { get; set; }
        public virtual int mVisaRange { get; set; }
        public virtual int mVisaSequence { get; set; }
        public virtual long BankId { get; set; }
        /// <summary>
        /// MerchantRefId and TerminalNodeId are nullable, so an account can exist with neither
        /// link.
        /// </summary>
        public virtual int? MerchantRefId { get; set; }
        public virtual int? TerminalNodeId { get; set; }
        /// <summary>
        /// IsTemp is a plain bool and reads false until it is set.
        /// </summary>
        public virtual bool IsTemp { get; set; }
        public virtual DateTime? LastUpdateDateTime { get; set; }
    }
}
