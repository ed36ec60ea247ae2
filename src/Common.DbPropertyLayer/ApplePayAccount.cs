/*
 * Holds an account's long Id and its internal merchant identifier string.
 */
namespace Common.DbPropertyLayer
{
    public class ApplePayAccount
    {
        public virtual long Id { get; set; }
        public virtual string InternalMerchantIdentifier { get; set; }
    }
}
