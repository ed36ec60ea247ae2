/*
 * Holds one mVisa account id for a bank, with a range, a sequence and flags for merchant or
 * temporary use. It links to a merchant or terminal and to sets of merchants and terminals.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class mVisaAccount
    {
        public mVisaAccount()
        {
            // Both sets start empty so links can be added at once.
            this.Merchants = new HashSet<Merchant>();
            this.Terminals = new HashSet<Terminal>();
        }
    
        public long Id { get; set; }
        public string AccountId { get; set; }
        public string MerchantAccountId { get; set; }
        public bool IsMerchant { get; set; }
        /// <summary>
        /// Plain ints, so both are 0 on a new account until set.
        /// </summary>
        public int mVisaRange { get; set; }
        public int mVisaSequence { get; set; }
        public long BankId { get; set; }
        public Nullable<int> MerchantRefId { get; set; }
        public Nullable<int> TerminalNodeId { get; set; }
        public System.DateTime LastUpdateDateTime { get; set; }
        public bool IsTemp { get; set; }
    
        public virtual Bank Bank { get; set; }
        /// <summary>
        /// Collections and single references to Merchant and Terminal sit side by side, so they are
        /// separate links; the single ones are the ones next to MerchantRefId and TerminalNodeId.
        /// </summary>
        public virtual ICollection<Merchant> Merchants { get; set; }
        public virtual Merchant Merchant { get; set; }
        public virtual Terminal Terminal { get; set; }
        public virtual ICollection<Terminal> Terminals { get; set; }
    }
}
