/*
 * Per-bank fee summary that pairs each fee kind (activation, maintenance, DigQR, mini POS,
 * e-commerce, Paylink, merchant app, mobile SDK, aggregator) with a Count property. SMSFees and
 * SystemMaintenanceFee have no count. None of its properties are virtual.
 */
namespace Common.DbPropertyLayer
{
    public class SubscriptionFees
    {
        public string BankCode { get; set; }
        public string BankName { get; set; }
        public decimal ActivationFees { get; set; }
        /// <summary>
        /// Every Count is a decimal, not an int, so it can hold a fractional value such as 2.5 as
        /// well as a whole count.
        /// </summary>
        public decimal ActivationFeesCount { get; set; }
        public decimal MaintenanceFees { get; set; }
        public decimal MaintenanceFeesCount { get; set; }
        public decimal DigQRFees { get; set; }
        public decimal DigQRFeesCount { get; set; }
        public decimal MiniPOSFees { get; set; }
        public decimal MiniPOSFeesCount { get; set; }
        public decimal ECommerceFees { get; set; }
        public decimal ECommerceFeesCount { get; set; }
        public decimal PaylinkFees { get; set; }
        public decimal PaylinkFeesCount { get; set; }
        public decimal MerchantAppFees { get; set; }
        public decimal MerchantAppFeesCount { get; set; }
        public decimal MobileSDKFees { get; set; }
        public decimal MobileSDKFeesCount { get; set; }
        public decimal AggregatorFees { get; set; }
        public decimal AggregatorFeesCount { get; set; }
        public decimal SMSFees { get; set; }
        public decimal SystemMaintenanceFee { get; set; }
    }
}
