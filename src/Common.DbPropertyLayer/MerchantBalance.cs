/*
 * Holds one merchant balance row with string merchant ids and name, an SVA flag, nullable balance
 * figures and limit, a row TotalCount and a currency string. amsBalance is a long, while the other
 * amounts are decimals.
 */
namespace Common.DbPropertyLayer
{
    public class MerchantBalance
    {

        public virtual int MerchantRefId { get; set; }
        public virtual string MerchantId { get; set; }
        public virtual string AcquirerId { get; set; }
        public virtual string MerchantName { get; set; }
        public virtual bool IsSVAAccount { get; set; }
        public long? amsBalance { get; set; }
        public decimal? shadowBalance { get; set; }
        public decimal? MaxBalanceLimit { get; set; }
        public decimal? BookedBalance { get; set; }
        public int TotalCount { get; set; }
        public string Currency { get; set; }
    }
}
