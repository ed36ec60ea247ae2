/*
 * Request that updates a merchant already registered with PWMS. MID names the merchant as it
 * stands, and NewMID carries a replacement identifier. The other fields mirror
 * RegisterMerchantReq's location, wallet terminal and status values, adding ParentMsisdn and an
 * IsLocalUpdate flag. None of the numbers are nullable, so any the caller leaves unset go out as 0
 * or false.
 */
namespace Common.Message.IntegrationMessages.PWMS
{
    public class UpdateMerchantReq : PWMSIntegrationRequestBase
    {
        public string MID { get; set; }
        public string NewMID { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string MerchantCategoryCode { get; set; }
        public decimal CoordinatesLongitude { get; set; }
        public decimal CoordinatesLatitude { get; set; }
        public long TerminalIDForWallet { get; set; }
        public string ParentMsisdn { get; set; }
        public bool IsLocalUpdate { get; set; }
        public bool Suspend { get; set; }
        public bool IsMerchantActive { get; set; }
        public int TerminalStatus { get; set; }
        public int MerchantType { get; set; }
        public int ParentMerchantType { get; set; }
    }
}
