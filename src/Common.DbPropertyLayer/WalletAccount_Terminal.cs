/*
 * Extends WalletAccount with terminal fields: a decimal TerminalId, NodeId, MerchantRefId, Name
 * and TotalCount, an mVisaAccountId, an optional DeployDate, and an optional mVisaMerchantTerminal
 * flag.
 */
using System;
using Common.Enum;

namespace Common.DbPropertyLayer
{
    public class WalletAccount_Terminal : WalletAccount
    {
        public virtual decimal TerminalId { get; set; }
        public virtual Int32 NodeId { get; set; }
        public virtual Int32 MerchantRefId { get; set; }
        public virtual String Name { get; set; }
        public virtual Int32 TotalCount { get; set; }
        public virtual String mVisaAccountId { get; set; }
        public virtual Nullable<DateTime> DeployDate { get; set; }
        public virtual Nullable<bool> mVisaMerchantTerminal { get; set; }

    }
}
