/*
 * Extends TerminalMerchant with a single IsPayLink flag.
 */
namespace Common.DbPropertyLayer
{
    public class TerminalMerchantDetails: TerminalMerchant
    {
        public virtual bool IsPayLink { get; set; }
    }
}
