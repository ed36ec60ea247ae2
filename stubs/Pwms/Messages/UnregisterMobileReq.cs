// Stands in for the PWMS wallet host: the UnregisterMobile request, as the program's UnRegisterMobileReq sends it.
namespace Stubs.Pwms.Messages
{
    public class UnregisterMobileReq : PwmsRequestBase
    {
        public int TahweelSchemeID { get; set; }
        public string TahweelBankId { get; set; }
        public string MobileNumber { get; set; }
        public long CubeBankId { get; set; }
    }
}
