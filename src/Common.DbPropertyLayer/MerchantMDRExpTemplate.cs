/*
 * Template for merchant MDR exceptions, tied to a merchant settlement, a channel and a terminal
 * type. Six boolean flags name rule kinds, and RuleOrder is a single string that this class does
 * not parse.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class MerchantMDRExpTemplate
    {
        public virtual long Id { get; set; }
        public virtual int MerchantSettlementId { get; set; }
        public virtual int ChanelId { get; set; }
        public virtual bool IsBinRule { get; set; }
        public virtual bool IsSeasonalRule { get; set; }
        public virtual bool IsAmountRule { get; set; }
        public virtual bool IsInstallment { get; set; }
        public virtual bool IsMIDRule { get; set; }
        public virtual bool IsMCCRule { get; set; }
        public virtual string RuleOrder { get; set; }
        public virtual Int32 TerminalTypeId { get; set; }
    }
}
