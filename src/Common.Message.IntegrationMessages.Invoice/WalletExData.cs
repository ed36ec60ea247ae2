/*
 * One wallet entry: a WalletType string and its decimal Amount.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class WalletExData
    {
        public string WalletType { get; set; }
        public decimal Amount { get; set; }
    }
}
