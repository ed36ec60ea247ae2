/*
 * Links a merchant to an optional terminal node and an optional merchant branch, with IsPrimary
 * marking the primary link.
 */
namespace Common.DbPropertyLayer
{
    public class TerminalMerchant
    {
        public virtual long Id { get; set; }
        public virtual int MerchantRefId { get; set; }
        public virtual int? NodeId { get; set; }
        public virtual long? MerchantBranchId { get; set; }
        public virtual bool IsPrimary { get; set; }
    }
}
