/*
 * Plain wrapper holding a list of per-sub-merchant entries. Each entry has merchant and terminal
 * keys, an external order id, and decimal amounts for the order, delivery, commission and logistic
 * fees.
 */
using System.Collections.Generic;

namespace Common.Message.CubeMessages
{
    public class MomoPaySubMerchantsData
    {
        public List<MomoPaySubMerchantData> SubMerchantsData { get; set; }
    }

    public class MomoPaySubMerchantData
    {       
        public string MerchantId { get; set; }
        public string TerminalId { get; set; }
        public decimal Amount { get; set; }
        public decimal DeliveryAmount { get; set; }
        public string ExternalOrderId { get; set; }
        public decimal CommissionAmount { get; set; }
        public decimal LogisticFees { get; set; }
    }
}
