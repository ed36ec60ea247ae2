// Stands in for the PWMS wallet host: the answer to RegisterMerchant (the program's RegisterMerchantRes).
namespace Stubs.Pwms.Messages
{
    public class RegisterMerchantRes : PwmsResponseBase
    {
        public string MerchantIdTahweel { get; set; }
    }
}
