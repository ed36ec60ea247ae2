/*
 * Holds a long Id with a sub-merchant ID and name as strings.
 */
namespace Common.DbPropertyLayer
{
    public class TouchPointAccount
    {
        public virtual long Id { get; set; }
        public virtual string SubMerchantId { get; set; }
        public virtual string SubMerchantName { get; set; }
    }
}
