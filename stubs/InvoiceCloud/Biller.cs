// Stands in for the Invoice Cloud platform: a biller (a merchant that collects bills) as it registered on the platform.
using Newtonsoft.Json.Linq;

namespace Stubs.InvoiceCloud
{
    public class Biller
    {
        public string MerchantId { get; set; }
        public string Name { get; set; }
        public string FlowMask { get; set; }
        public long AccountFieldId { get; set; }
        public string Version { get; set; }
        public decimal CreditLimit { get; set; }

        /// <summary>The biller's services (Id, ParentId, Name, Amount, CashOut, Fileds), as registered.</summary>
        public JArray Services { get; set; } = new JArray();

        /// <summary>The payment methods the biller accepts (Id, Method), as registered.</summary>
        public JArray Payments { get; set; } = new JArray();
    }
}
