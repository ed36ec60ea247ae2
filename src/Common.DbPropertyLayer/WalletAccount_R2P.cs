/*
 * Holds only a MobileNumber string, so leading zeros are kept.
 */
namespace Common.DbPropertyLayer
{
    public class WalletAccountR2P 
    {
        public virtual string MobileNumber { get; set; }
    }
}
