/*
 * Gives a decimal TotalAmount and a list of WalletExData entries, each a wallet type with an
 * amount.
 */
using System.Collections.Generic;

namespace Common.Message.IntegrationMessages.Invoice
{
    public class GetServiceProvidersWalletsExRes : InvoiceIntegrationResponseBase
    {
        public decimal TotalAmount { get; set; }
        public List<WalletExData> WalletDetails { get; set; }
    }
}
