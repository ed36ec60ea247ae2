namespace Common.Message.IntegrationMessages.MPGS
{
    public class Order
    {
        public string amount { get; set; }
        public string currency { get; set; }
        public string subMerchant { get; set; }
    }
}
